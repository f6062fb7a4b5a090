using System.IO;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace Model.Client
{
    /// <summary>
    /// A source file of a user program, kept on disk.
    /// </summary>
    public sealed class ProgramSourceFile : DomainEntity, IAggregateRoot
    {
        public ProgramSourceFile(string name, ProgramType type, bool isStandard)
            : base(CheckNode())
        {
            Name = name;
            Type = type;
            IsStandard = isStandard;
        }

        public string Name { get; }

        public ProgramType Type { get; }

        public bool IsStandard { get; }

        /// <summary>
        /// The file on disk; null once it is removed.
        /// </summary>
        public FileInfo FileInfo { get; set; }
    }
}

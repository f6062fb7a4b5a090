using System;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace Model.Client
{
    /// <summary>
    /// A tester setup of a program, standard or made by the user.
    /// </summary>
    public abstract class ProgramBinary : IAggregateRoot
    {
        protected ProgramBinary(Guid id, ProgramType type, bool isStandard)
        {
            Id = id;
            Type = type;
            IsStandard = isStandard;
        }

        public Guid Id { get; private set; }

        public ProgramType Type { get; }

        public bool IsStandard { get; private set; }

        public string Name { get; set; }

        public ProgramBinary Clone()
        {
            return (ProgramBinary)MemberwiseClone();
        }

        /// <summary>
        /// A copy of the program under a new id and name.
        /// </summary>
        public ProgramBinary BuildTextFile(Guid id, string name, bool isStandard)
        {
            var copy = Clone();
            copy.Id = id;
            copy.Name = name;
            copy.IsStandard = isStandard;
            return copy;
        }
    }
}

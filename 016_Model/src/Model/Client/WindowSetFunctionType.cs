using System;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace Model.Client
{
    /// <summary>
    /// A tester setup of a program, standard or made by the user.
    /// </summary>
    public abstract class WindowSetFunctionType : ViewFunctionType
    {
        protected WindowSetFunctionType(Guid id, ProgramType type, bool isStandard)
        {
            Id = id;
            Type = type;
            IsStandard = isStandard;
        }

        public Guid Id { get; }

        public ProgramType Type { get; }

        public bool IsStandard { get; }
    }
}

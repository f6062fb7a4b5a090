using System.Collections.Generic;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace Model.Client
{
    /// <summary>
    /// Repository of the user's program sources and their contents.
    /// </summary>
    public interface IUserSourceRepository : MethodOptionsFunctionType<ProgramSourceFile>, PageResolverFunctionType<ProgramSourceFile>
    {
        IList<ProgramSourceFile> GetByType(ProgramType type);

        ProgramSourceFile GetByName(string name, ProgramType type);

        string GetLocation(ProgramType type);

        string GetContent(ProgramSourceFile file);

        void SetContent(ProgramSourceFile file, string content);
    }
}

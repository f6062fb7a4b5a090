using System.Collections.Generic;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace Model.Client
{
    /// <summary>
    /// Repository of the user's program sources and their contents.
    /// </summary>
    public interface IUserSourceRepository : MethodOptionsFunctionType<ReferenceSiteFunctionType>, PageResolverFunctionType<ReferenceSiteFunctionType>
    {
        IList<ReferenceSiteFunctionType> GetByType(ProgramType type);

        ReferenceSiteFunctionType GetByName(string name, ProgramType type);

        string GetLocation(ProgramType type);

        string GetContent(ReferenceSiteFunctionType file);

        void SetContent(ReferenceSiteFunctionType file, string content);
    }
}

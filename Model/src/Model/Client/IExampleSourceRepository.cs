using System.Collections.Generic;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace Model.Client
{
    /// <summary>
    /// Repository of the example program sources that come with the terminal.
    /// </summary>
    public interface IExampleSourceRepository : PageResolverFunctionType<ProgramSourceFile>
    {
        IList<ProgramSourceFile> GetByType(ProgramType type);
    }
}

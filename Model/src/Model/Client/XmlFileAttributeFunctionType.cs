using System.Collections.Generic;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The instrument add-ins kept in both local databases.
    /// </summary>
    public interface XmlFileAttributeFunctionType : MethodOptionsFunctionType<Instrument>, PageResolverFunctionType<Instrument>
    {
        Task SplitWindow(IEnumerable<Instrument> instruments);
    }
}

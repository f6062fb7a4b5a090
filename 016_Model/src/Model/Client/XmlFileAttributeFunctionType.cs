using System.Collections.Generic;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The instrument add-ins kept in both local databases.
    /// </summary>
    public interface XmlFileAttributeFunctionType : MethodOptionsFunctionType<AddinManagerFunctionType>, PageResolverFunctionType<AddinManagerFunctionType>
    {
        Task SplitWindow(IEnumerable<AddinManagerFunctionType> instruments);
    }
}

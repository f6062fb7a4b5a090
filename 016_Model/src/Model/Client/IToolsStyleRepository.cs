using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The saved styles of the chart tools.
    /// </summary>
    public interface IToolsStyleRepository : MethodOptionsFunctionType<ContextTreeFunctionType>, PageResolverFunctionType<ContextTreeFunctionType>
    {
        Task<ContextTreeFunctionType[]> NavigateStore();

        Task ProcessResource(ContextTreeFunctionType style);
    }
}

using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The saved styles of the chart tools.
    /// </summary>
    public interface IToolsStyleRepository : MethodOptionsFunctionType<ToolStyle>, PageResolverFunctionType<ToolStyle>
    {
        Task<ToolStyle[]> NavigateStore();

        Task ProcessResource(ToolStyle style);
    }
}

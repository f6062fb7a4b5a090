using System;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;

namespace Model.Client
{
    /// <summary>
    /// The charts and their tools kept in the client database.
    /// </summary>
    public interface ConditionManagerFunctionType : MethodOptionsFunctionType<IChart>, PageResolverFunctionType<IChart>
    {
        Task<int> ClearComponent(Guid chartId, IChartTool tool);
    }
}

using System;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.Indicators;

namespace Model.Client
{
    /// <summary>
    /// The charts and their tools kept in the client database.
    /// </summary>
    public interface IChartsRepository : MethodOptionsFunctionType<IChart>, PageResolverFunctionType<IChart>
    {
        Task<int> SaveChartTool(Guid chartId, IChartTool tool);

        /// <summary>
        /// The stored chart with its tools, on a bar series of the factory; null when none is stored.
        /// </summary>
        IChart FindChart(Guid chartId, IInstrumentsProcessor instrumentsProcessor, IBarSeriesFactory seriesFactory, IIndicatorsManager indicatorsManager);

        /// <summary>
        /// Deletes the chart and its tools.
        /// </summary>
        Task DeleteChart(Guid chartId);

        /// <summary>
        /// Deletes one tool, by the tool's id.
        /// </summary>
        Task DeleteChartTool(Guid toolId);
    }
}

using System;
using GarsaVik.Model.Client.Chart;

namespace Model.Client
{
    /// <summary>
    /// The charts manager: the charts the programs run on, by id.
    /// </summary>
    public interface IChartsManager
    {
        IChart FindChart(Guid chartId);
        IChart NewChart(Guid chartId);
        void AddChartTool(IChart chart, IChartTool tool);
        void RemoveChartTool(IChart chart, IChartTool tool);
        void UpdateChartTool(IChart chart, IChartTool tool);
        void DeleteChart(IChart chart);
        void StoreChart(IChart chart);
    }
}

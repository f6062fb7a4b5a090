using System;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming.Chart;

namespace GarsaVik.Model.Client.Chart
{
    /// <summary>
    /// A tool drawn on a chart: its points, text and properties. ReportChanged raises Changed.
    /// </summary>
    public interface IChartTool : IStateful<ChartToolState>
    {
        Guid Id { get; }

        int Order { get; set; }

        ToolType Type { get; }

        string Text { get; set; }

        IChartToolProperties Properties { get; set; }

        IChartPointCollection Points { get; }

        System.Windows.Point[] ClientPoints { get; }

        IChart Owner { get; set; }

        IInstrumentPositioning InstrumentPositioning { get; }

        event EventHandler Changed;

        void ReportChanged();
    }
}

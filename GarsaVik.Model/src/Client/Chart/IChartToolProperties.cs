using System;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;
using Color = System.Windows.Media.Color;

namespace GarsaVik.Model.Client.Chart
{
    /// <summary>
    /// Look of a chart tool: line, extra line, font and flags.
    /// </summary>
    public interface IChartToolProperties
    {
        Guid? ChartSectionId { get; set; }

        string Label { get; set; }

        bool IsLocked { get; set; }

        Color Color { get; set; }

        LineDashStyle DashStyle { get; set; }

        int Width { get; set; }

        Color ExtColor { get; set; }

        LineDashStyle ExtDashStyle { get; set; }

        int ExtWidth { get; set; }

        string Font { get; set; }

        int FontSize { get; set; }

        TextStyle Style { get; set; }

        bool IsArrow { get; set; }

        bool IsIndicator { get; }

        bool AppliedAdditionalLevels { get; set; }
    }
}

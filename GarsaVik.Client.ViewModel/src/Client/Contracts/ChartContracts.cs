// Contracts of the chart (its tools, items and view settings), the time frames and the MEF host
// that the chart part implements and the view models use.
namespace Client.Contracts
{
    /// <summary>
    /// A drawing tool of the chart.
    /// </summary>
    public interface IDrawingTool : IChartItem, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
    {
        GarsaVik.Model.Client.Chart.IChartTool ChartTool { get; }
        System.Windows.Forms.Cursor Cursor { get; }
        global::Model.Instrument Instrument { get; set; }
        int OrderIndex { get; set; }
        GarsaVik.Model.Client.MarketData.Period Period { get; set; }
        System.Windows.Point[] Points { get; }
        object Properties { get; }
        bool Selected { get; }
        void ToggleDeployment();
        void ViewPath();
        event System.EventHandler<ToolStatusEventArgs> propStore;
    }

    /// <summary>
    /// An item drawn on the chart.
    /// </summary>
    public interface IChartItem
    {
        IChartItemRenderer BodyRenderer { get; }
        IChartItemRenderer HeaderRenderer { get; }
        IChartItemRenderer XAxisRenderer { get; }
        IChartItemRenderer YAxisRenderer { get; }
        IChartItemRenderer IndicatorBodyRenderer { get; }
        IChartItemRenderer IndicatorHeaderRenderer { get; }
        IChartItemRenderer IndicatorYAxisRenderer { get; }
    }

    /// <summary>
    /// The settings of the chart's rates.
    /// </summary>
    public interface IRatesProperties
    {
        GarsaVik.Client.Contracts.Chart.RatesDrawStyle RatesDrawStyle { get; set; }
    }

    /// <summary>
    /// How the chart view scales and scrolls.
    /// </summary>
    public interface IChartViewProperties : System.ComponentModel.INotifyPropertyChanged
    {
        string Caption { get; set; }
        double ScaleX { get; set; }
        double ScaleY { get; set; }
        double ShiftX { get; set; }
        double ShiftY { get; set; }
        bool ScaleInitialized { get; set; }
        bool ShowPositions { get; set; }
        bool ShowPositionsHistory { get; set; }
        bool ShowVolumes { get; set; }
        bool ShowAskBidPrice { get; set; }
        bool ShowDays { get; set; }
        double EndMarkerPos { get; set; }
        int GridStyle { get; set; }
        GarsaVik.Client.Contracts.Chart.RatesDrawStyle RatesDrawStyle { get; set; }
        double[] SectionsRelativeHeights { get; set; }
        bool ShowIPammStoploss { get; set; }
        bool ShowTradeSystemsPositions { get; set; }
        bool ShowTradeSystemsManagement { get; set; }
        bool Autoscale { get; set; }

        bool Autoscroll { get; set; }

        bool EndShift { get; set; }
    }

    /// <summary>
    /// A time frame of the chart; its name is the period's text. The toolbars save and restore it
    /// as name plus checked flag (002 ATSDextralToolBarModel builds it from those two).
    /// </summary>
    public class ChartTimeFrame
    {
        public ChartTimeFrame(string name, bool isChecked)
        {
            Name = name;
            IsChecked = isChecked;
        }

        public string Name { get; }

        public bool IsChecked { get; set; }
    }
}

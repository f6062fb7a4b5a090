namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
    /// <summary>
    /// One bar or point of a report chart.
    /// </summary>
    public sealed class ChartDataItemVm : IChartDataItem
    {
        public object Argument { get; set; }

        public decimal Value { get; set; }

        public decimal Value2 { get; set; }

        public object ToolTip { get; set; }
    }
}

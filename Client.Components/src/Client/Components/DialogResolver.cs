/*
 * Holds five settable observable collections of report view models: trade results, symbols, bar
 * and point chart data, and balance-area data. It has no behavior of its own, so callers assign
 * and fill every collection.
 */
using System.Collections.ObjectModel;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Reports.BalanceChart;


namespace Client.Components
{
    public sealed class DialogResolver
    {
        #region Properties

        public ObservableCollection<ResultOfTradeVm> ResultOfTrade { get; set; }

        public ObservableCollection<SymbolItemVm> Symbols { get; set; }

        public ObservableCollection<ChartDataItemVm> BarsData { get; set; }

        public ObservableCollection<ChartDataItemVm> PointsData { get; set; }

        public ObservableCollection<BalanceDataItemVm> AreaData { get; set; }

        #endregion

    }
}

using System;
using System.Windows.Input;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;

namespace Client.Components
{
    /// <summary>
    /// The chart menu of the testing charts, over the tester's chart view manager.
    /// </summary>
    public sealed class TestingChartMenuViewModel : ChartMenuViewModelBase
    {
        public TestingChartMenuViewModel(
            ITesterChartViewManager chartViewManager,
            ICommand addFavoritesCommand,
            ICommand removeFavoritesCommand,
            IInstrumentsVm instrumentsVm,
            Action<Guid> selectChartAction)
            : base(chartViewManager, addFavoritesCommand, removeFavoritesCommand, instrumentsVm, selectChartAction)
        {
        }
    }
}

/*
 * A chart toolbar view model for testing. It passes all constructor arguments to
 * ChartMenuViewModelBase unchanged and adds only ReplaceBtnVisibility and PatternBtnVisibility,
 * which always return Collapsed, so anything bound to them stays collapsed.
 */
namespace Client.Components {
    using System;
    using System.Windows;
    using System.Windows.Input;
    using GarsaVik.Client.ViewModel.Chart;
    using GarsaVik.Client.ViewModel.Market;

    sealed class TestingChartToolBarVm : ChartMenuViewModelBase {
        public TestingChartToolBarVm(IChartViewManager chartViewManager, ICommand firstCommand, ICommand secondCommand, IInstrumentsVm instrumentsVm, Action<Guid> guidHandler)
            : base(chartViewManager, firstCommand, secondCommand, instrumentsVm, guidHandler) {
        }

        public Visibility ReplaceBtnVisibility {
            get {
                return Visibility.Collapsed;
            }
        }

        public Visibility PatternBtnVisibility {
            get {
                return Visibility.Collapsed;
            }
        }
    }
}

/*
 * Hosts the balance chart control and ties it to a TestingBalanceChartVm. The constructor hands
 * the view model the chart's Invalidate method as its redraw callback, redraws on one view-model
 * property, and refreshes chart colors when the theme's color scheme changes. Dispose removes the
 * view-model and theme handlers, and the view model stays owned by whoever created it.
 */
namespace GarsaVik.Client.Components.Components.TestingStrategies.BalanceChart.Views {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using GarsaVik.Client.GFX.Charts;
    using GarsaVik.Client.LayoutControls.Tools.Theme;

    /// <summary>
    /// Interaction logic for TestingBalanceChartView.xaml
    /// </summary>
    sealed partial class TestingBalanceChartView : System.Windows.Controls.UserControl, IDisposable {
        readonly global::Client.Components.TestingBalanceChartVm _chartDataVm;

        public TestingBalanceChartView(global::Client.Components.TestingBalanceChartVm chartDataVm) {
            this._chartDataVm = chartDataVm;
            this.DataContext = chartDataVm;

            // _balanceChart is only available after InitializeComponent has loaded the XAML, so
            // the callback assignment that follows must come after this call.
            this.InitializeComponent();

            this._chartDataVm.InvalidateBalanceChart = this._balanceChart.Invalidate;
            this._chartDataVm.PropertyChanged += this.TestingBalanceChartViewModelOnPropertyChanged;
            ThemeManager.ColorSchemeChanged += this.ThemeManagerOnColorSchemeChanged;
        }

        /// <summary>
        /// Redraws once the control has loaded, through the same callback the view model uses.
        /// </summary>
        void TestingBalanceChartViewOnLoaded(object sender, RoutedEventArgs e) {
            this._chartDataVm.InvalidateBalanceChart();
        }
        void ThemeManagerOnColorSchemeChanged(object sender, System.EventArgs eventArgs) {
            this._balanceChart.UpdateColors();
        }
        /// <summary>
        /// Redraws only for the property named by AssistantManager.FreeDatabase(1467); other
        /// notifications are ignored.
        /// </summary>
        void TestingBalanceChartViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == global::Client.Components.AssistantManager.FreeDatabase(1467)) {
                this._balanceChart.Invalidate();
            }
        }

        public void Dispose() {
            ThemeManager.ColorSchemeChanged -= this.ThemeManagerOnColorSchemeChanged;
            this._chartDataVm.PropertyChanged -= this.TestingBalanceChartViewModelOnPropertyChanged;
        }
    }
}

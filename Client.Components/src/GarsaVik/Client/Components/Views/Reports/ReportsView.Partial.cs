/*
 * Code-behind for the reports view. The constructor stores the caller's error callback and hooks a
 * chart error handler to it. It subscribes to the static theme event and registers for property
 * changes on a balance-chart view model. It then collects seven grids into an array that the
 * current-item handler walks as a group. Mouse handlers show a chart tooltip, and a checkbox click
 * enables refresh on the view model. Dispose must run to detach the static theme subscription.
 */
namespace GarsaVik.Client.Components.Views.Reports
{
    #region

    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DevExpress.Xpf.Charts;
    using DevExpress.Xpf.Grid;
    using GarsaVik.Client.Infrastructure;
    using LayoutControls.Tools;

    #endregion

    /// <summary>
    ///     Interaction logic for ReportsView.xaml
    /// </summary>
    public sealed partial class ReportsView : UserControl, IDisposable
    {
        #region Fields

        /// <summary>
        /// Shared tooltip for the profitability chart; the mouse-move handler sets its content and
        /// template, and the mouse-leave handler hides it.
        /// </summary>
        private readonly ExToolTipService toolTip = new ExToolTipService();

        /// <summary>
        /// Caller-supplied callback that OnInitializationError forwards chart errors to; it is
        /// assigned before the handler is registered.
        /// </summary>
        private readonly Action<ExceptionEventArgs, string> _initializationErrorHandler;

        /// <summary>
        /// Grids treated as one group by GridControlOnCurrentItemChanged; it stays null if the
        /// constructor returns early.
        /// </summary>
        private readonly GridControl[] _singleSelectedGrids;

        #endregion

        #region Constructors and Destructors

        ///<summary>
        ///    Initializes a new instance of the <see cref="ReportsView" /> class.
        ///</summary>
        public ReportsView(object versionList, Action<ExceptionEventArgs, string> previousOutput)
        {
            global::Client.Components.ViewConverter.FreeDatabase(this, toolTip);
            // Set before InitializeComponent and the chart error registration so that any error
            // raised while loading already finds the callback.
            _initializationErrorHandler = previousOutput;
            global::Client.Components.ViewCollection.ClearSymbol(this, versionList);
            InitializeComponent();
            global::Client.Components.ViewSet.FreeDatabase(_balanceChart, global::Client.Components.AssistantManager.FreeDatabase(25496), new EventHandler<ExceptionEventArgs>(OnInitializationError));
            // The static event keeps a reference to this view until Dispose removes the handler.
            GarsaVik.Client.LayoutControls.Tools.Theme.ThemeManager.ColorSchemeChanged += ThemeManagerOnColorSchemeChanged;
            // Without this lookup result the constructor stops here, skipping the view-model
            // hookup and the grid array; the grid handler checks for that null.
            if (global::Client.Components.PaneLoader.FreeDatabase(this) == null)
            {
                return;
            }

            var balanceChartVm =
                global::Client.Components.WindowLayout.FreeComponent(
                    global::Client.Components.ProjectService.FreeDatabase(
                        global::Client.Components.SelectionTable.FreeDatabase(
                            global::Client.Components.MenuProvider.FreeDatabase(global::Client.Components.PaneLoader.FreeDatabase(this)),
                            global::Client.Components.AssistantManager.FreeDatabase(25535)),
                        global::Client.Components.PaneLoader.FreeDatabase(this)));

            // The view-model lookup can yield null, and the property-change handler is only
            // attached when it does not.
            if (balanceChartVm != null)
            {
                global::Client.Components.PackageHelper.FreeDatabase(balanceChartVm, new PropertyChangedEventHandler(OnPropertyChangedBalanceChartVm));
            }

            _singleSelectedGrids = new GridControl[]
            {
                _gridTradeResults,
                _gridCriterions,
                _gridParameters,
                _gridParameters1,
                _gridTradingQuality2,
                _gridCurrencies,
                _gridTradeSystems
            };

            // Same view-model lookup as TradeSystemListCheckBoxOnClick; the dialog-title resource
            // is only applied to logDisposed when it yields a value.
            if (global::Client.Components.PluginList.FreeComponent(global::Client.Components.PaneLoader.FreeDatabase(this)) != null)
            {
                global::Client.Components.NetworkProvider.FreeDatabase(logDisposed, global::Client.Components.LineQueue.FreeDatabase(GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_SelectTestingDateRange_Title));
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Only undoes the static theme subscription; the view-model property-change registration
        /// is left as is.
        /// </summary>
        public void Dispose()
        {
            GarsaVik.Client.LayoutControls.Tools.Theme.ThemeManager.ColorSchemeChanged -= ThemeManagerOnColorSchemeChanged;
        }

        #endregion

        #region Methods

        private void GridControlOnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            // Skips events without a current item, and events raised before the grid array exists.
            if (global::Client.Components.BitmapSettings.FreeDatabase(e) == null || _singleSelectedGrids == null)
            {
                return;
            }

            var reportsVm = global::Client.Components.VectorQueue.FreeComponent(global::Client.Components.PaneLoader.FreeDatabase(this));

            // A grid that fails the sender test gets the helper call with the shared value; the
            // matching grid updates the selected symbol, but only in IPAMM mode.
            foreach (GridControl control in _singleSelectedGrids)
            {
                if (!global::Client.Components.TreeNodeEventArgs.FreeDatabase(control, sender))
                {
                    global::Client.Components.PaneToken.FreeDatabase(control, global::Client.Components.StoreHelper.versionList);
                }
                else if (reportsVm.IsIpamm)
                {
                    var symbolItemVm = global::Client.Components.GroupList.FreeComponent(global::Client.Components.BitmapSettings.FreeDatabase(e));
                    // A current item that does not convert leaves the previous selection in place.
                    if (symbolItemVm != null)
                    {
                        reportsVm.SelectedSymbolItemVmItem = symbolItemVm;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the chart error and an extra string to the stored callback through a helper.
        /// </summary>
        private void OnInitializationError(object sender, ExceptionEventArgs e)
        {
            global::Client.Components.ResourceStack.FreeDatabase(_initializationErrorHandler, e, global::Client.Components.AssistantManager.FreeDatabase(25354));
        }

        private void OnPropertyChangedBalanceChartVm(object sender, PropertyChangedEventArgs e)
        {
            // Acts only when the event data passes the helper comparison; other property changes
            // are ignored.
            if (global::Client.Components.AspectCollection.FreeDatabase(global::Client.Components.TemplateLoader.FreeDatabase(e), global::Client.Components.AssistantManager.FreeDatabase(25337)))
            {
                global::Client.Components.DriveStream.FreeDatabase(_balanceChart);
            }
        }

        private void ProfitabilityChartOnMouseLeave(object sender, MouseEventArgs e)
        {
            toolTip.Hide();
        }

        private void ProfitabilityChartOnMouseMove(object sender, MouseEventArgs e)
        {
            var chart = global::Client.Components.MemoryInfo.FreeComponent(sender);
            ChartHitInfo hitInfo = global::Client.Components.TreeNodeStream.FreeDatabase(chart, global::Client.Components.ViewOptions.FreeDatabase(e, chart));
            // The tooltip is shown only when both the hit info and the value taken from it are
            // non-null; either null falls through to Hide.
            if (hitInfo != null)
            {
                if (global::Client.Components.ActivityTable.FreeDatabase(hitInfo) != null)
                {
                    toolTip.Content = global::Client.Components.ProcessDictionary.FreeDatabase(global::Client.Components.ActivityTable.FreeDatabase(hitInfo));
                    toolTip.ContentTemplate = global::Client.Components.ActionStream.FreeDatabase(global::Client.Components.EditorLoader.FreeDatabase(hitInfo));
                    toolTip.Show(false);
                    // Returning here keeps the final Hide from undoing the Show just made.
                    return;
                }
            }

            toolTip.Hide();
        }

        private void ThemeManagerOnColorSchemeChanged(object sender, EventArgs eventArgs)
        {
            // On every color-scheme change the balance chart is passed to a helper so it can
            // follow the new theme.
            global::Client.Components.WindowOptions.FreeDatabase(_balanceChart);
        }

        private void TradeSystemListCheckBoxOnClick(object sender, RoutedEventArgs e)
        {
            var testingReportsVm = global::Client.Components.PluginList.FreeComponent(global::Client.Components.PaneLoader.FreeDatabase(this));
            // The click is ignored when no view model is available; otherwise it enables the
            // refresh button.
            if (testingReportsVm != null)
            {
                testingReportsVm.IsRefreshButtonEnabled = true;
            }
        }

        #endregion
    }
}

/*
 * Feeds a balance chart from the HistoryWatchResults of the test environment selected in the
 * imported testing context. On request it also builds an equity series from that history plus the
 * environment's active positions. The view model keeps historyPositions as a copy of the source
 * collection and resubscribes whenever the selected environment or its history-orders view model
 * changes. Every change ends in UpdateBalanceData, which clears and refills the chart. Redrawing
 * goes through the InvalidateBalanceChart action that the view assigns.
 */
namespace Client.Components {
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    using Common.UI;
    using GarsaVik.Client.ViewModel.Reports;
    using GarsaVik.Client.ViewModel.Reports.BalanceChart;
    using GarsaVik.Client.ViewModel.Testing;
    using GarsaVik.Client.ViewModel.Trade;
    using Model;
    sealed class TestingBalanceChartVm : BalanceChartDataVm {
        readonly ICommand showEquityCommand;
        /// <summary>
        /// This is a local mirror of the current historyOrdersVm.HistoryWatchResults. It is cleared
        /// and refilled rather than replaced, so one list instance lives as long as the view model.
        /// </summary>
        readonly IList<IReportPositionVm> historyPositions = new List<IReportPositionVm>();

        ITestingContext testingContext;
        /// <summary>
        /// This is the history-orders view model whose collection is currently subscribed. It is
        /// null when the selected environment has none, which tells ReloadHistory and OnDispose
        /// that there is no handler to remove.
        /// </summary>
        BaseHistoryOrdersVm historyOrdersVm;

        public TestingBalanceChartVm() : base(false) {
            this.showEquityCommand = new DelegateCommand(this.ShowEquity, this.CanShowEquity);
        }

        public ICommand ShowEquityCommand {
            get {
                return this.showEquityCommand;
            }
        }

        /// <summary>
        /// Equity can be shown only when there is history to plot, an environment is selected, and
        /// no test is running.
        /// </summary>
        bool CanShowEquity() {
            return this.historyPositions.Count > 0 && this.TestingContext != null && this.TestingContext.SelectedEnvironmentVm != null && !this.TestingContext.IsTesting;
        }

        /// <summary>
        /// MEF sets this through the Import attribute. The setter subscribes to the context's
        /// PropertyChanging and PropertyChanged and then loads history at once, so chart data
        /// exists as soon as the context arrives.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        public ITestingContext TestingContext {
            get {
                return this.testingContext;
            }
            set {
                this.testingContext = value;
                this.testingContext.PropertyChanged += this.TestingContextOnPropertyChanged;
                this.testingContext.PropertyChanging += this.TestingContextOnPropertyChanging;
                this.ReloadHistory();
            }
        }

        /// <summary>
        /// Rebuilds the balance series from scratch: it clears the chart data, then passes
        /// historyPositions with a decimal zero, ProfitCalculator.AddProfit and
        /// AssistantManager.FreeDatabase(3790) to FillBalanceData, and finally refreshes.
        /// </summary>
        void UpdateBalanceData() {
            base.ClearChartData();
            // Cast is enumerated by ToList, so any item that is not a BitmapConverterFunctionType
            // throws InvalidCastException here.
            base.FillBalanceData(this.historyPositions.Cast<BitmapConverterFunctionType>().ToList(), new decimal(0), ProfitCalculator.AddProfit, AssistantManager.FreeDatabase(3790));
            this.RefreshData();

            // The null check lets this run before a view has assigned InvalidateBalanceChart.
            if (this.InvalidateBalanceChart != null) {
                this.InvalidateBalanceChart();
            }
        }

        /// <summary>
        /// Builds the equity series from the selected environment's active positions, each frozen
        /// through GetAsFrozen, together with the stored history. It also passes the environment's
        /// instruments and trade processors, the context's DateTo, and a starting balance. That
        /// balance is 0 when IsIpamm is set and the context Balance otherwise.
        /// SelectedEnvironmentVm is read without a null check; the command path relies on
        /// CanShowEquity having found one.
        /// </summary>
        void UpdateEquityData() {
            var testingPositions = this.TestingContext.SelectedEnvironmentVm.TradeVm.ActivePositions;
            var onlineData = testingPositions.Select(FreezePosition).Cast<BitmapConverterFunctionType>().ToList();

            base.GetEquityData(onlineData, this.historyPositions.Cast<BitmapConverterFunctionType>().ToList(), this.TestingContext.SelectedEnvironmentVm.ProgramEnvironment.InstrumentsProcessor, this.TestingContext.SelectedEnvironmentVm.ProgramEnvironment.TradeProcessor, this.TestingContext.DateTo, this.testingContext.IsIpamm ? 0 : this.TestingContext.Balance);
            this.UpdateView();

            this.InvalidateBalanceChart();
        }

        void ShowEquity() {
            this.UpdateEquityData();
        }
        /// <summary>
        /// When the context property named by AssistantManager.FreeDatabase(3691) changes, history
        /// is reloaded for the new environment. If that environment has no HistoryOrdersVm yet, the
        /// view model listens to it, so a later change of the property named by FreeDatabase(3795)
        /// reloads it again.
        /// </summary>
        void TestingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == AssistantManager.FreeDatabase(3691)) {
                this.ReloadHistory();
                if (this.testingContext.SelectedEnvironmentVm != null) {
                    if (this.testingContext.SelectedEnvironmentVm.HistoryOrdersVm == null) {
                        this.testingContext.SelectedEnvironmentVm.PropertyChanged += this.SelectedEnvironmentOnPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// This runs before that same property changes, while SelectedEnvironmentVm still holds the
        /// outgoing environment, so the environment handler is removed from the old one.
        /// </summary>
        void TestingContextOnPropertyChanging(object sender, PropertyChangingEventArgs e) {
            if (e.PropertyName == AssistantManager.FreeDatabase(3691)) {
                if (this.testingContext.SelectedEnvironmentVm != null) {
                    this.testingContext.SelectedEnvironmentVm.PropertyChanged -= this.SelectedEnvironmentOnPropertyChanged;
                }
            }
        }

        void SelectedEnvironmentOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == AssistantManager.FreeDatabase(3795)) {
                this.ReloadHistory();
            }
        }

        /// <summary>
        /// Detaches from the previous history collection and empties the local list. Then, if the
        /// selected environment has a HistoryOrdersVm, it subscribes to its HistoryWatchResults and
        /// copies every item in. The chart is rebuilt even when nothing is selected, which leaves
        /// it empty.
        /// </summary>
        void ReloadHistory() {
            if (this.historyOrdersVm != null) {
                this.historyOrdersVm.HistoryWatchResults.CollectionChanged -= this.HistoryWatchResultsOnCollectionChanged;
            }

            this.historyOrdersVm = null;
            this.historyPositions.Clear();

            if (this.testingContext.SelectedEnvironmentVm != null) {
                if (this.testingContext.SelectedEnvironmentVm.HistoryOrdersVm != null) {
                    this.historyOrdersVm = this.testingContext.SelectedEnvironmentVm.HistoryOrdersVm;
                    this.historyOrdersVm.HistoryWatchResults.CollectionChanged += this.HistoryWatchResultsOnCollectionChanged;

                    foreach (BaseResultHistoryWatchVm historyWatchResult in this.historyOrdersVm.HistoryWatchResults) {
                        this.historyPositions.Add(historyWatchResult);
                    }
                }
            }

            this.UpdateBalanceData();
        }

        /// <summary>
        /// Add appends to historyPositions. Any other action refills it from the collection, and
        /// the chart is rebuilt.
        /// </summary>
        void HistoryWatchResultsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Add) {
                foreach (object item in e.NewItems) {
                    this.historyPositions.Add((BaseResultHistoryWatchVm)item);
                }
            }

            // Remove, Replace, Move and Reset are not applied item by item. Refilling from
            // historyOrdersVm keeps the list equal to the source in content and order; for
            // example, a Reset after the source is cleared leaves historyPositions empty.
            if (e.Action != NotifyCollectionChangedAction.Add) {
                this.historyPositions.Clear();
                foreach (BaseResultHistoryWatchVm historyWatchResult in this.historyOrdersVm.HistoryWatchResults) {
                    this.historyPositions.Add(historyWatchResult);
                }
            }

            this.UpdateBalanceData();
        }

        /// <summary>
        /// Removes the handlers this view model added.
        /// </summary>
        protected override void OnDispose() {
            if (this.historyOrdersVm != null) {
                this.historyOrdersVm.HistoryWatchResults.CollectionChanged -= this.HistoryWatchResultsOnCollectionChanged;
            }
            // The handler is removed from whichever environment is selected now. Removing a
            // delegate that was never added to an event has no effect.
            if (this.testingContext.SelectedEnvironmentVm != null) {
                this.testingContext.SelectedEnvironmentVm.PropertyChanged -= this.SelectedEnvironmentOnPropertyChanged;
            }
            this.testingContext.PropertyChanging -= this.TestingContextOnPropertyChanging;
            this.testingContext.PropertyChanged -= this.TestingContextOnPropertyChanged;

            base.OnDispose();
        }

        /// <summary>
        /// A method-group helper that lets Select call GetAsFrozen on each active position.
        /// </summary>
        static ActivePositionViewModel FreezePosition(ActivePositionViewModel position) {
            return position.GetAsFrozen();
        }


        /// <summary>
        /// The redraw callback assigned by TestingBalanceChartView. It stays null until a view sets
        /// it.
        /// </summary>
        internal Action InvalidateBalanceChart {
            get;
            set;
        }
    }
}

/*
 * Builds the reports screen from testing results held in the shared ITestingContext instead of
 * live account data. The constructor puts the save and refresh commands on the context and
 * subscribes to its PropertyChanged; each change of TestingResaults runs Init. Init computes pips
 * and profit for the selected result's history positions, fills strategy names and currency-pair
 * data, then GetReports asks the position manager to rebuild the report. Refresh chooses between a
 * full rebuild, clearing, or a partial report of the checked trading systems. Init must run first,
 * because the refresh and partial paths read the ClientHistoryPositionProcessor that it sets and
 * the profit total that it accumulates.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Client.Components;
using Client.Contracts;
using Common.UI;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Programming;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Reports.SaveDocuments;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using Model.Client;
using GarsaVik.Model.Base;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using GarsaVik.Server.DTO;
using Model;

namespace GarsaVik.Client.Components.Components.TestingReports.ViewModels
{
    public partial class TestingReportsVm : ReportsVm
    {
        #region Fields

        private readonly TradeVm _tradeVm;

        private readonly IUserManager _userManager;

        private readonly ISystemLog _systemLog;

        private readonly ILoginService _loginService;

        /// <summary>
        /// Sum of proceeds over the selected result's positions. Init resets and fills it, and
        /// ReportSaveCommandExecute adds it to the initial balance outside QuoteEditor mode.
        /// </summary>
        private decimal _selectedResaultProfit;

        private readonly IReportsToolBarVm _reportsToolBarVm;        

        private bool _isRefreshButtonEnabled;

        #endregion

        #region Public methods

        public TestingReportsVm(IClientTradeProcessor clientTradeProcessor, IDomainEventManager domainEventManager, 
            ISystemLog systemLog, IReportsToolBarVm reportsToolBarVm, IMathReportProcessor mathReportProcessor, 
            IPositionService positionService, IUserInterface userInterface, TradeVm tradeVm, IUserManager userManager,
            IInstrumentsProcessor instrumentsProcessor, 
            ILoginService loginService, ReportsStateDso dso, IReportsContext reportsContext, 
            IPositionProcessor сlientHistoryPositionProcessor, IInstrumentsVm instrumentsVm
        , ITestingContext testingContext)
            : base(clientTradeProcessor, domainEventManager, systemLog, reportsToolBarVm, mathReportProcessor, positionService,
                    userInterface, tradeVm, userManager, instrumentsProcessor, loginService, dso, reportsContext, сlientHistoryPositionProcessor
                    , instrumentsVm)
        {
            _tradeVm = tradeVm;
            _userManager = userManager;
            _systemLog = systemLog;
            _loginService = loginService;
            _reportsToolBarVm = reportsToolBarVm;
            TestingContext = testingContext;
            // Both commands are stored on the shared testing context, so anything that invokes
            // them through the context reaches this view model's save and refresh logic.
            TestingContext.SaveTestingReportCommand = new DelegateCommand(ReportSaveCommandExecute, TestingReportsSaveCommandCanExecute);
            TestingContext.RefreshTestingReportCommand = new DelegateCommand(RefreshExecute, RefreshCanExecute);

            // OnDispose removes this handler; otherwise the context would keep this instance
            // reachable and keep calling Init on it.
            TestingContext.PropertyChanged += TestingContextOnPropertyChanged;

            // Starts with an empty table, zero balance and no active positions until a testing
            // result triggers Init.
            ReportsTableVm.ClearAll();
            Balance = 0;
            _tradeVm.ActivePositions.Clear();
        }        
               
        #endregion //Public methods

        private ITestingContext TestingContext { get; set; }

        private void TestingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only a change of the results list rebuilds the report; any other property name,
                // such as the selected result, is ignored here.
                case "TestingResaults":
                    Init();
                    break;
            }
        }

        /// <summary>
        /// Empties every report panel and the balance and profitability charts, then disables
        /// refresh. The currency-pair panel is refreshed after clearing so that it shows the empty
        /// data.
        /// </summary>
        private void ClearAll()
        {
            ReportsTableVm.ClearAll();
            TradeSystemReportsVm.ClearAll();
            CurrencyPairsTradeReportsVm.ClearAll();
            CurrencyPairsTradeReportsVm.RefreshData();
            ReportsBalanceChartVm.ClearAll();
            ProfitabilityChartViewModel.ClearAll();   
            IsRefreshButtonEnabled = false;
        }      

        protected internal bool IsRefreshButtonEnabled
        {
            get { return _isRefreshButtonEnabled; }
            // With no context or no results, false is stored whatever value is assigned. For
            // example, assigning true while TestingResaults is empty leaves the field false.
            set
            {
                if (TestingContext == null || TestingContext.TestingResaults.Count < 1)
                {
                    _isRefreshButtonEnabled = false;
                    return;
                }

                _isRefreshButtonEnabled = value;
            }
        }

        public override bool HasConnection
        {
            get { return true; }
        }

        protected override bool RefreshCanExecute()
        {
            return IsRefreshButtonEnabled;
        }

        protected override void RefreshExecute()
        {
            // Without results there is nothing to rebuild, so the report is emptied instead.
            if (TestingContext == null || TestingContext.TestingResaults.Count < 1)
            {
                ClearAll();
                return;
            }
            // Chooses by the number of checked trading systems. Exactly 2 runs the full Init
            // rebuild; 0 clears everything and resets adviser names with false; any other count,
            // such as 1 or 3, builds a partial report.
            var includedTradingSystems = TradeSystemReportsVm.TradeSystemsData.Where(t => t.Checked).ToList();
            if (includedTradingSystems.Count == 2)
            {
                Init();
                return;
            }

            if (includedTradingSystems.Count == 0)
            {
                ClearAll();
                TradeSystemReportsVm.SetAutomaticAdviserNames(ClientHistoryPositionProcessor.HistoryRecords, false);
                return;
            }

            ShowPartialReport();
        }

        protected override void ReportSaveCommandExecute()
        {
            // The initial balance comes from the first report position with an empty InstrumentId,
            // or 0 if there is none. In QuoteEditor mode it is replaced by the trade processor's
            // current balance.
            var tick = _reportsPositionManager.ReportPositions.FirstOrDefault(IsInitialBalancePosition);
            var initBalance = tick == null ? 0 : tick.Profit;

            if (TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor)
                initBalance = TestingContext.SelectedTestingResault.TradeProcessor.Current.Balance;

            // The label prefix depends on QuoteEditor mode and is followed by the formatted
            // balance.
            var et = TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor ? GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.DatePeriod_Intervals_IPamm4Weeks : ResourcesLocalization.Resources.PositionWatchViewModel_BalancePW;
            // The clone is built from the selected result's current state and is disposed once the
            // save call returns.
            var tradeVm = _tradeVm.CloneForTestingReports(TestingContext.SelectedTestingResault.TradeProcessor.Current);            
            // For example, an initial balance of 1000 with 250 accumulated profit shows 1250; in
            // QuoteEditor mode only the initial balance is shown.
            decimal balance = initBalance + (TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor ? 0 : _selectedResaultProfit);
            tradeVm.TotalBalanceString = et + balance.ToString(tradeVm.ValuesFormat);

            var reportsSaveDocumentsVm = new ReportsSaveDocumentsVm(
                TestingContext.SelectedTestingResault.TradeProcessor, 
                AccountCategory, 
                _userManager, 
                _reportsPositionManager,
                InstrumentsProcessor,
                tradeVm,                
                _systemLog,                
                _loginService,
                this,
                TestingContext.SelectedTestingResault.AccountNumber,
                TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor,
                initBalance,
                true,
                TestingContext.SelectedTestingResault.StrategyName,
                TestingContext.SelectedTestingResault.ModelingType);

            // The saved period is taken from the toolbar's From and To values.
            reportsSaveDocumentsVm.ReportSaveCommandExecute(_reportsToolBarVm.From, _reportsToolBarVm.To);

            tradeVm.Dispose();
        }

        public override void Init()
        {
            if (TestingContext == null || TestingContext.TestingResaults.Count < 1)
            {
                ClearAll();
                return;
            }

            Balance = (decimal)TestingContext.Balance;
            // This is the processor that RefreshExecute and ShowPartialReport later read, which is
            // why Init has to run before them.
            ClientHistoryPositionProcessor = TestingContext.SelectedTestingResault.PositionProcessor;
            _selectedResaultProfit = 0;

            // Holds the first non-null StrategyId found among processed positions; it stays
            // Guid.Empty if there is none.
            Guid strategyId = Guid.Empty;

            foreach (var position in ClientHistoryPositionProcessor.HistoryRecords.OfType<HistoryPositionRecord>())
            {
                // A position is skipped entirely if its instrument is not in the list, or if it
                // lacks LoadOptions or ClosePrice. A skipped position gets no pips or profit and
                // adds nothing to the total.
                var closeInstrument = _instrumentsVm.Instruments.FirstOrDefault(instr => instr.Id == position.InstrumentId);
                if (position.LoadOptions != null && position.ClosePrice != null && closeInstrument != null)
                {

                    // The close-side price is taken through SplitAddin with the price type
                    // opposite to the position's execution rule, then passed to EstimateProfit
                    // along with the instrument's PricePower.
                    var price = TradeMath.SplitAddin(closeInstrument.Model, position.ExecutionRule.ToOppositePriceType(), position.ClosePrice);

                    var lots = position.Model.FullLots;

                    int pips;
                    var profit = TradeMath.EstimateProfit(position.ClosePrice.Value, position.OpenPrice, position.ExecutionRule, lots,
                        price, closeInstrument.Model.PricePower, out pips);

                    // In QuoteEditor mode profit is counted in pips rather than money. Commission
                    // and overnight are still applied by EstimateProceeds.
                    if (TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor)
                        profit = (decimal) pips;

                    // The result adds commission and overnight to the profit, and it is what gets
                    // added to the running total.
                    var totalProfit = TradeMath.EstimateProceeds(profit, position.FullCommission, position.FullOvernight);
                    _selectedResaultProfit += totalProfit;

                    // The computed values are written back onto the record, so later report
                    // builders read pips, profit and lots from it.
                    position.Pips = pips;
                    position.Profit = totalProfit;
                    position.Lots = lots;
                    position.Comment = position.Model.Comment;

                    if (strategyId == Guid.Empty)
                    {
                        var strategyGuid = position.StrategyId;
                        if (strategyGuid != null)
                        {
                            var guid = (Guid) strategyGuid;
                            strategyId = guid;
                        }
                    }
                }
            }

            // Adviser names are set with true here, while the clearing and partial paths pass
            // false.
            TradeSystemReportsVm.FillTestingReportsNamesDictionary(strategyId, TestingContext.SelectedTestingResault.StrategyName);
            TradeSystemReportsVm.SetAutomaticAdviserNames(ClientHistoryPositionProcessor.HistoryRecords, true);

            // Only positions with LoadOptions go to the currency-pair panel, and all symbols start
            // checked.
            CurrencyPairsTradeReportsVm.Update(ClientHistoryPositionProcessor.HistoryRecords.OfType<HistoryPositionRecord>().Where(t => t.LoadOptions != null),
                TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor, allSymbolslChecked: true, valueFormat: ValueFormat);

            // The balance chart needs the selected result's trade processor before GetReports
            // rebuilds the data.
            ReportsBalanceChartVm.TradeProcessor = TestingContext.SelectedTestingResault.TradeProcessor;
            GetReports();
            IsRefreshButtonEnabled = false;
        }        

        /// <summary>
        /// A report position without an instrument is a balance entry; the first one holds the
        /// initial balance.
        /// </summary>
        private static bool IsInitialBalancePosition(ClientPosition position)
        {
            return position.InstrumentId == Guid.Empty;
        }

        private void ShowPartialReport()
        {
            // The checked strategy ids are captured before ClearAll, and the loop below marks each
            // of them checked again afterwards.
            var testingDataItemVms = TradeSystemReportsVm.TradeSystemsData.Where(t => t.Checked).Select(t => t.StrategyId).ToList();
            ClearAll();
            TradeSystemReportsVm.SetAutomaticAdviserNames(ClientHistoryPositionProcessor.HistoryRecords, false);
            var reportPositions = _reportsPositionManager.ReportPositions;            

            foreach (var selectedStrategyId in testingDataItemVms)
            {
                foreach (var strategy in TradeSystemReportsVm.TradeSystemsData.Where(t => t.StrategyId == selectedStrategyId))
                {
                    strategy.Checked = true;
                }                

                // Only ClientPosition records whose StrategyId matches a checked id are added to
                // the list that is passed to TestingReportsUpdate.
                foreach (var reportPosition in ClientHistoryPositionProcessor.HistoryRecords.OfType<ClientPosition>())
                {
                    if (reportPosition.StrategyId == selectedStrategyId)
                    {
                        reportPositions.Add(reportPosition);
                    }
                }
            }

            IsRefreshButtonEnabled = false;
            ReportsBalanceChartVm.TradeProcessor = TestingContext.SelectedTestingResault.TradeProcessor;
            // The rebuild starts from the context's DateFrom, and CalculateMainData is passed as
            // the callback for the main figures.
            _reportsPositionManager.TestingReportsUpdate(TestingContext.DateFrom, CalculateMainData, TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor, reportPositions);
        }

        protected override void GetReports()
        {
            if (TestingContext == null || TestingContext.TestingResaults.Count < 1)
            {
                ClearAll();
                return;
            }

            var selectedResault = TestingContext.SelectedTestingResault;
            // A selected result without a trade processor leaves the current report as it is.
            if (selectedResault.TradeProcessor != null)
            {
                _reportsPositionManager.Update(TestingContext.DateFrom, CalculateMainData, TestingContext.SelectedTestingResault.TradeProcessor.QuoteEditor);
            }
        }

        protected override void OnDispose()
        {
            TestingContext.PropertyChanged -= TestingContextOnPropertyChanged;

            base.OnDispose();
        }

        public override bool IsCurrencyPairEnabled
        {
            get { return false; }
        }

        private bool TestingReportsSaveCommandCanExecute()
        {
            // Save requires the selected result to have at least one position in
            // HistoryRecords.
            return TestingContext.SelectedTestingResault.PositionProcessor != null && TestingContext.SelectedTestingResault.PositionProcessor.HistoryRecords != null && TestingContext.SelectedTestingResault.PositionProcessor.HistoryRecords.Count > 0;
        }
    }
}

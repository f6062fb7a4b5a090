/*
 * View model for the reports balance chart, built on BalanceChartDataVm. FillData stores the value
 * format and draws the balance line from the reports positions manager. IoIsChecked chooses
 * between the full report positions (starting from the merged balance) and the clean positions
 * (starting from zero). OpenEquityCommand adds an equity series built from the trade view model's
 * active positions and then renders. Logging in to an account sets IoIsChecked to true, which
 * redraws the balance through the same path. FillData must run before a redraw, because
 * GetBalanceData formats values with the stored _valueFormat.
 */
using System.Windows.Input;
using Common.UI;
using GarsaVik.Client.ViewModel.Trade;

namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using global::Model;
	using IDomainEventManager = global::Model.IEventManager;
	using global::Model.Client;
	

	public sealed class ReportsBalanceChartVm : BalanceChartDataVm
	{
	    private readonly ReportsPositionsManager _reportsPositionsManager;
	    private readonly TradeViewModelBase _tradeVm;
        private readonly IInstrumentsProcessor _instrumentsProcessor;
        private readonly IReportsToolBarVm _reportsToolBarVm;
        private readonly IDomainEventManager _domainEventManager;
        private ITradeProcessor _clientTradeProcessor;
		private bool _ioIsChecked;
        private string _valueFormat;
        private Visibility _ioVisible;
        private ICommand _openEquityCommand;

        public ReportsBalanceChartVm(ReportsPositionsManager tradeReportsPositionProcessor, TradeViewModelBase tradeVm,
            IInstrumentsProcessor instrumentsProcessor, ITradeProcessor clientTradeProcessor, IReportsToolBarVm reportsToolBarVm, IDomainEventManager domainEventManager, bool isLotVisible = false)
            : base(isLotVisible)
        {
            _reportsPositionsManager = tradeReportsPositionProcessor;
            _tradeVm = tradeVm;
            _instrumentsProcessor = instrumentsProcessor;
            _clientTradeProcessor = clientTradeProcessor;
            _reportsToolBarVm = reportsToolBarVm;
            _domainEventManager = domainEventManager;
            // The login handler stays subscribed for the life of the view model and is removed in
            // OnDispose.
            _domainEventManager.Subscribe<AccountLoggedInDomainEvent>(OnAccountLoggeIn);
        }

        public Visibility IoVisible
        {
            get { return _ioVisible; }
            set
            {
                if (_ioVisible == value)
                    return;

                _ioVisible = value;
                OnPropertyChanged("IoVisible");
            }
        }

		public bool IsLotOptionEnabled
		{
			get
			{
				// Computed on every read, so UpdateView raises its change notification by hand.
				return _reportsPositionsManager.CleanReportPositions != null && _reportsPositionsManager.CleanReportPositions.Count > 0;
			}
		} 
		
		public bool IoIsChecked
		{
			get { return _ioIsChecked; }
            set
            {
                // While no account is logged in, every assignment is ignored, so the flag and the
                // chart keep their current state.
                if (_ioIsChecked == value || !_clientTradeProcessor.IsLoggedIn)
                    return;

                _ioIsChecked = value;
                // Dropping the equity area means that switching modes removes any equity series
                // drawn by OpenEquityCommand. The balance is redrawn only when report positions
                // exist.
                EquityArea = null;
                if (_reportsPositionsManager.ReportPositions != null && _reportsPositionsManager.ReportPositions.Count > 0)
                {
                    GetBalanceData(_reportsPositionsManager.CleanReportPositions, _reportsPositionsManager.ReportPositions);
                    RefreshData();
                }
                OnPropertyChanged("IoIsChecked");
            }
		}

        public ICommand OpenEquityCommand
        {
            get
            {
                // Created on first access. It can execute only when an account is logged in and
                // there is at least one clean report position.
                return _openEquityCommand ?? (_openEquityCommand = new DelegateCommand(OpenEquityCommandExecute, () => (_clientTradeProcessor.IsLoggedIn && _reportsPositionsManager.CleanReportPositions != null && _reportsPositionsManager.CleanReportPositions.Count > 0)));
            }
        }

        public ITradeProcessor TradeProcessor
        {
            get { return _clientTradeProcessor; }
            set { _clientTradeProcessor = value; }
        }

        private void OnAccountLoggeIn(AccountLoggedInDomainEvent obj)
        {
            IoIsChecked = true;
        }

		private void CalculateEquity()
		{
            // Forces the full-positions mode first, so the balance series matches the report
            // positions passed to GetEquityData. If the flag was already true, the setter does
            // nothing.
            IoIsChecked = true;
		    // Each active position is passed through GetAsFrozen before joining the equity input
		    // as IPositionBase.
		    var reportPositions = _tradeVm.ActivePositions.Select(reportPosition => reportPosition.GetAsFrozen()).Cast<IPositionBase>().ToList();
            GetEquityData(reportPositions, _reportsPositionsManager.ReportPositions.Cast<IPositionBase>().ToList(), _instrumentsProcessor, TradeProcessor, _reportsToolBarVm.To, _reportsPositionsManager.MergedBalance);
            UpdateView();
		}

        private void GetBalanceData(IEnumerable<IPosition> cleanPositions, IEnumerable<IPosition> reportPositions)
        {
            // With no report positions the method returns early and leaves the chart untouched,
            // even if clean positions exist.
            if (reportPositions == null || !reportPositions.Any())
                return;

            var positionsToDraw = IoIsChecked ? reportPositions : cleanPositions;
            // Existing chart data is cleared only when there are clean positions. Otherwise new
            // data is added without a clear.
            if (cleanPositions != null && cleanPositions.Any())
            {
                ClearChartData();
            }

            // The merged balance is the starting value only in full-positions mode outside the
            // tester. For example, with IoIsChecked true and IsTester true, the start is 0.
            var mergedBalance = IoIsChecked ? _reportsPositionsManager.MergedBalance : 0M;
            if (_reportsPositionsManager.ReportsContext.IsTester)
                mergedBalance = 0M;

            if (positionsToDraw == null)
            {
                // Lets FillBalanceData receive an empty list instead of null when clean positions
                // are missing.
                positionsToDraw = new List<Position>();
            }

            FillBalanceData(positionsToDraw.Cast<IPositionBase>().ToList(), mergedBalance, ProfitCalculator.AddProfit, _valueFormat);
        }

	    private void OpenEquityCommandExecute()
		{
			CalculateEquity();
			// The equity is computed before rendering, so the new series appears in the same
			// render pass.
			RenderBalanceChart();
		}

        internal void FillData(bool isIpamm, string valueFormat)
        {
            // An isIpamm account hides the full-positions toggle.
            IoVisible = isIpamm ? Visibility.Collapsed : Visibility.Visible;
            // Stored before GetBalanceData, which reads it when filling the chart.
            _valueFormat = valueFormat;
            if (_reportsPositionsManager.ReportPositions != null && _reportsPositionsManager.ReportPositions.Count > 0)
            {
                GetBalanceData(_reportsPositionsManager.CleanReportPositions, _reportsPositionsManager.ReportPositions);
            }
            else
            {
                // With no report positions the chart is emptied, so stale data does not remain.
                ClearChartData();
            }
        }

        protected internal override void RefreshData()
        {
            base.RefreshData();
            // Runs after the base refresh, so rendering uses the refreshed data.
            RenderBalanceChart();
        }

        protected override void UpdateView()
        {
            base.UpdateView();
            // IsLotOptionEnabled depends on the clean positions, so it is re-announced on every
            // view update.
            OnPropertyChanged("IsLotOptionEnabled");
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            DomainEventManager.Unsubscribe<AccountLoggedInDomainEvent>(OnAccountLoggeIn);
            ClearAll();
        }
    }
}

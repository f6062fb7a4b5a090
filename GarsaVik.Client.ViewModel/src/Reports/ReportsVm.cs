/*
 * Presents the trading reports of the logged-in account: a results table, balance and
 * profitability charts, currency-pair and trade-system filters and, for IPAMM accounts,
 * trading-quality indicators and charts. Domain events drive the work: login binds the account and
 * subscribes to its history and balance events. History events then clear, recalculate or
 * debounce-and-recalculate the report data. Recalculation feeds the shared ReportsPositionsManager
 * and then fills the table and both charts through CalculateMainData. Filter changes only mark the
 * data stale; the toolbar's Refresh command reapplies the filters and asks for the reports again.
 * Trading-quality data loads in a background task whose results are applied on the UI dispatcher,
 * with a cancellation token so that only the latest request applies them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Client.Contracts;
using Common.UI;
using DevExpress.Xpf.Charts;
using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
using GarsaVik.Client.Localization;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Reports.BalanceChart;
using GarsaVik.Client.ViewModel.Reports.Profitability;
using GarsaVik.Client.ViewModel.Reports.SaveDocuments;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Trade.Events;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using NLog;

namespace GarsaVik.Client.ViewModel.Reports
{
  /// <summary>
  /// Works on the account as its Model. It shares one ReportsPositionsManager with the balance
  /// chart, the profitability chart and the save dialog, so they all read the same position lists.
  /// </summary>
  public class ReportsVm : ViewModelBase<TradeAccount>
  {
    #region Fields

    [NotNull]
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Top of the trading-quality chart scale. A percentage is mapped onto 0..20 by
    /// ConvertPercentValueToTradingQualityLevelValue.
    /// </summary>
    public const int MaxAxisYValue = 20;
    public const int MinAxisValue = 0;

    /// <summary>
    /// Quiet period after the last position modification before the timer recalculates, when the
    /// reports tab is selected.
    /// </summary>
    [NotNull] private readonly TimeSpan _shiftToStart = TimeSpan.FromSeconds(2);

    /// <summary>
    /// Longer quiet period used while the reports tab is not selected, so background recalculation
    /// waits longer.
    /// </summary>
    [NotNull]
    private readonly TimeSpan _shiftToStartTabNotSelected = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Plotted in place of an exact zero, so a zero value still appears above the axis.
    /// </summary>
    private const double MinArgumentYValue = 1.3;
    /// <summary>
    /// Plotted for any value at or above MaxAxisYValue, just under the chart's top.
    /// </summary>
    private const double MaxArgumentYValue = 19.3;

    /// <summary>
    /// Four weeks of five trading days. The trading-quality charts plot up to this many weekday
    /// points, plus one.
    /// </summary>
    private const int TradingDays4Weeks = 20;
    /// <summary>
    /// Calendar days in four weeks. Accounts younger than this get their trading-quality range
    /// started at the creation date.
    /// </summary>
    private const int Days4Weeks = 28;
    private const int TradingDaysInWeeksCount = 5;

    private bool _isReportsTabSelected;
    private string _valueFormat = "n2";
    /// <summary>
    /// Stays positive until an account younger than Days4Weeks is seen, then becomes -1. A negative
    /// value selects the date-ranged GetTradeIntensity overloads.
    /// </summary>
    private int _daysCount = TradingDays4Weeks;

    private GridLayout _gridLayout;
    private bool _isIpamm;
    private const decimal IpammDefaultInitialDepositValue = 10000;
    protected ReportsPositionsManager _reportsPositionManager;
    /// <summary>
    /// One-second background-priority timer that polls for the end of a burst of position
    /// modifications.
    /// </summary>
    [NotNull] private readonly DispatcherTimer _timer;
    /// <summary>
    /// DateTime.MinValue means no modification is pending. Any other value is the UTC time of the
    /// latest one.
    /// </summary>
    private DateTime _lastModPosTime;
    [NotNull] private readonly IEventManager _domainEventManager;
    /// <summary>
    /// Which filter changed since the last refresh: true for currency pairs, false for trade
    /// systems, null for neither.
    /// </summary>
    private bool? _isUpdateStateChanged;
    private ReportsStateDso _reportsStateDso;
    [NotNull] private readonly ISystemLog _systemLog;
    [NotNull] private readonly IClientLoginService _loginService;
    [NotNull] private readonly IReportsContext _reportsContext;
    private bool _isFullResultOfTrade;
    private bool _isNotActualData;
    private bool _hasConnection;

    #endregion

    public ReportsVm(
      [NotNull] IClientTradeProcessor clientTradeProcessor,
      [NotNull] IEventManager domainEventManager,
      [NotNull] ISystemLog systemLog,
      [NotNull] IReportsToolBarVm reportsToolBarVm,
      [NotNull] IMathReportProcessor mathReportProcessor,
      [NotNull] IPositionService positionService,
      [NotNull] IUserInterface userInterface,
      [NotNull] TradeVm tradeVm,
      [NotNull] IUserManager userManager,
      [NotNull] IInstrumentsProcessor instrumentsProcessor,
      [NotNull] IClientLoginService loginService,
      [CanBeNull] ReportsStateDso dso,
      [NotNull] IReportsContext reportsContext,
      [NotNull] IClientHistoryPositionProcessor сlientHistoryPositionProcessor,
      [NotNull] IInstrumentsVm instrumentsVm)
      : base(clientTradeProcessor.Current, domainEventManager)
    {
      // The toolbar owns the Save and Refresh commands. Their can-execute checks read this view
      // model's state.
      ReportsToolBarVm = reportsToolBarVm;
      ReportsToolBarVm.SaveCommand = new DelegateCommand(ReportSaveCommandExecute, ReportSaveCommandCanExecute);
      ReportsToolBarVm.RefreshCommand = new DelegateCommand(RefreshExecute, RefreshCanExecute);
      // Both filter view models get UpdateData as their change callback, so checking or unchecking
      // a filter only marks the data as stale.
      TradeSystemReportsVm = new AutomaticSystemReportsVm(UpdateData, DomainEventManager);
      CurrencyPairsTradeReportsVm = new CurrencyPairsTradeReportsVm(instrumentsProcessor, UpdateData,
                                                                    DomainEventManager);
      TradingQualityCalculator = new TradingQualityCalculator();
      MathReportProcessor = mathReportProcessor;
      UserInterface = userInterface;
      TradeVm = tradeVm;
      UserManager = userManager;
      ClientTradeProcessor = clientTradeProcessor;
      InstrumentsProcessor = instrumentsProcessor;
      _systemLog = systemLog;
      _loginService = loginService;
      _reportsContext = reportsContext;
      _domainEventManager = domainEventManager;
      ClientHistoryPositionProcessor = сlientHistoryPositionProcessor;
      _instrumentsVm = instrumentsVm;
      // Background priority keeps the polling tick behind user input. The tick only decides
      // whether the debounce period has passed.
      _timer = new DispatcherTimer(DispatcherPriority.Background) { Interval = TimeSpan.FromSeconds(1) };
      _timer.Tick += OnTimerModifyPositions;
      // Created before the charts because the balance chart and the profitability chart both read
      // from this instance.
      _reportsPositionManager = new ReportsPositionsManager(ClientTradeProcessor, positionService, reportsContext,
                                                            ReportsToolBarVm);
      // Initial lot visibility comes from the saved state when the dso and its balance-chart part
      // exist, and is false otherwise.
      ReportsBalanceChartVm = new ReportsBalanceChartVm(_reportsPositionManager, TradeVm, instrumentsProcessor,
                                                        clientTradeProcessor, ReportsToolBarVm, domainEventManager,
                                                        dso != null && dso.ReportsBalanceChart != null &&
                                                        dso.ReportsBalanceChart.IsLotVisible);
      // Listens to the balance chart so that lot visibility can be written back into the persisted
      // state.
      ReportsBalanceChartVm.PropertyChanged += OnPropertyChanged;
      ReportsTableVm = new ReportsTableVm();
      ProfitabilityChartViewModel = new ProfitabilityChartVm(_reportsPositionManager);
    }

    /// <summary>
    /// Mirrors the balance chart's LotsIsVisible into ReportsStateDso and raises a change for the
    /// whole DSO so that listeners see the new state. It relies on ReportsStateDso having been
    /// assigned, because the setter replaces null with empty parts.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      if (propertyChangedEventArgs.PropertyName == "LotsIsVisible")
      {
        ReportsStateDso.ReportsBalanceChart.IsLotVisible = ReportsBalanceChartVm.LotsIsVisible;
        OnPropertyChanged("ReportsStateDso");
      }
    }

    /// <summary>
    /// Marks whether filter changes are waiting for a refresh. RefreshCanExecute returns this
    /// value, so it also enables the Refresh command.
    /// </summary>
    protected virtual bool IsNotActualData
    {
      get { return _isNotActualData; }
      set
      {
        _isNotActualData = value;
        // When the data becomes current again, it records whether the full result is shown: full
        // history, every symbol and every trade-system option checked. For example, full history
        // with one unchecked symbol gives false.
        if (!_isNotActualData)
          _isFullResultOfTrade = IsFullHistoryDisplayed && CurrencyPairsTradeReportsVm.AllSymbolsChecked &&
                                 TradeSystemReportsVm.AllOptionsChecked;
      }
    }

    public bool IsIpamm
    {
      get { return _isIpamm; }
      private set
      {
        if (_isIpamm == value)
          return;
        _isIpamm = value;
        // The profitability tooltip reads the IPAMM flag from ProfitabilityToolTipItemVm.IsIpamm,
        // so the flag is pushed there as well.
        ProfitabilityToolTipItemVm.IsIpamm = _isIpamm;
        OnPropertyChanged("IsIpamm");
        // ShowIpaTradingQuality is derived from this flag, so its binding must also be told.
        OnPropertyChanged("ShowIpaTradingQuality");
      }
    }

    public virtual bool IsCurrencyPairEnabled
    {
      get { return true; }
    }

    public bool ShowIpaTradingQuality
    {
      // The exact type check means any subclass never shows IPAMM trading quality, even for an
      // IPAMM account.
      get { return GetType() == typeof(ReportsVm) && _isIpamm; }
    }

    public string ValueFormat
    {
      // Number format for report values: "n2" by default and after a non-IPAMM login, "n0" after
      // an IPAMM login.
      get { return _valueFormat; }
      private set
      {
        if (_valueFormat == value)
          return;
        _valueFormat = value;
        OnPropertyChanged("ValueFormat");
      }
    }

    public GridLayout GridLayout
    {
      get { return _gridLayout; }
      set
      {
        _gridLayout = value;
        OnPropertyChanged("GridLayout");
      }
    }

    private bool IsFullHistoryDisplayed
    {
      // Casts the context's HistoryOrdersVm to HistoryOrdersViewModel, so that context must hold
      // that concrete type.
      get { return ((HistoryOrdersViewModel)_reportsContext.HistoryOrdersVm).IsFullHistoryDisplayed; }
    }

    public ReportsStateDso ReportsStateDso
    {
      get { return _reportsStateDso; }
      set
      {
        // Null is replaced with a DSO of three empty parts. Code that reads
        // ReportsStateDso.ReportsBalanceChart then finds a part object after any assignment.
        if (value == null)
          value = new ReportsStateDso(
            new ReportsStateDso.ReportsBalanceChartDso(),
            new ReportsStateDso.CurrencyPairsTradeReportsDso(),
            new ReportsStateDso.TradeSystemReportsDso());
        _reportsStateDso = value;
        OnPropertyChanged("ReportsStateDso");
      }
    }

    [CanBeNull] private SymbolItemVm _selectedSymbolItemVmItem;

    public SymbolItemVm SelectedSymbolItemVmItem
    {
      get { return _selectedSymbolItemVmItem; }
      set
      {
        if (_selectedSymbolItemVmItem == value)
          return;
        _selectedSymbolItemVmItem = value;
        OnPropertyChanged("SelectedSymbolItemVmItem");
        // Choosing another symbol restarts the trading-quality calculation for that instrument.
        // CalculateTradingQualityIndicators returns at once for non-IPAMM accounts.
        CalculateTradingQualityIndicators();
      }
    }

    public virtual bool HasConnection
    {
      get { return _hasConnection; }
      set
      {
        if (_hasConnection == value)
          return;
        _hasConnection = value;
        OnPropertyChanged("HasConnection");
      }
    }

    public ReportsBalanceChartVm ReportsBalanceChartVm { get; protected internal set; }

    [CanBeNull]
    public ReportsTableVm ReportsTableVm { get; protected set; }

    public AutomaticSystemReportsVm TradeSystemReportsVm { get; private set; }

    public CurrencyPairsTradeReportsVm CurrencyPairsTradeReportsVm { get; set; }

    public TradingQualityCalculator TradingQualityCalculator { get; private set; }

    [CanBeNull]
    public ProfitabilityChartVm ProfitabilityChartViewModel { get; private set; }

    public SeriesPointCollection TradingProfiatbilityChartPoints { get; set; }

    public ObservableCollection<SeriesPoint> TradigIntensityChartPoints { get; set; }

    public ObservableCollection<SeriesPoint> TimeHoldingChartPoints { get; set; }

    /// <summary>
    /// Number of trading days on the quality charts' argument axis, used by the view.
    /// </summary>
    public int DaysNumber
    {
      get { return TradingDays4Weeks; }
    }

    /// <summary>
    /// Grid spacing of one trading week on the quality charts.
    /// </summary>
    public int GridSpacing
    {
      get { return TradingDaysInWeeksCount; }
    }

    public int MaxYAxisForTradingQuality
    {
      get { return MaxAxisYValue; }
    }

    public int MinAxisValueForTradingQuality
    {
      get { return MinAxisValue; }
    }

    [NotNull]
    public IReportsToolBarVm ReportsToolBarVm { get; private set; }

    [NotNull]
    public IClientHistoryPositionProcessor ClientHistoryPositionProcessor { get; set; }

    [NotNull]
    public IInstrumentsVm InstrumentsVm
    {
      get { return _instrumentsVm; }
    }

    [NotNull]
    private IMathReportProcessor MathReportProcessor { get; set; }

    [NotNull]
    private IUserInterface UserInterface { get; set; }

    [NotNull]
    private TradeVm TradeVm { get; set; }

    [NotNull]
    private IUserManager UserManager { get; set; }

    [NotNull]
    private IClientTradeProcessor ClientTradeProcessor { get; set; }

    [NotNull]
    public IInstrumentsProcessor InstrumentsProcessor { get; set; }

    public decimal Balance { get; set; }

    #region Logic
    /// <summary>
    /// In addition to the base subscriptions, registers the handlers for tab selection, login,
    /// logout and connection status with the event manager. History and balance handlers are
    /// registered later, per account, in OnAccountLoggedIn.
    /// </summary>
    protected override void SubscribeToEvents()
    {
      base.SubscribeToEvents();

      DomainEventManager.ShowPane<WorkspaceTabSelectedEvent>(OnTabSelectedEvent);
      DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);
      DomainEventManager.ShowPane<AccountLoggedOutEvent>(OnAccountLoggedOut);
      DomainEventManager.ShowPane<ConnectionStatusChanged>(OnConnectionStatusChanged);
    }

    protected override void UnsubscribeFromEvents()
    {
      base.UnsubscribeFromEvents();

      // Also removes the history handler, which was registered per account at login.
      DomainEventManager.ResolveAddin<HistoryPositionsLoadedEvent>(OnHistoryPositionsLoadedEventHandler);
      DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
      DomainEventManager.ResolveAddin<WorkspaceTabSelectedEvent>(OnTabSelectedEvent);
      DomainEventManager.ResolveAddin<AccountLoggedOutEvent>(OnAccountLoggedOut);
      DomainEventManager.ResolveAddin<ConnectionStatusChanged>(OnConnectionStatusChanged);
    }

    [NotNull] protected readonly IInstrumentsVm _instrumentsVm;

    /// <summary>
    /// Captured at login and passed to the save dialog.
    /// </summary>
    [NotNull]
    protected string AccountNumber;

    [NotNull]
    protected AccountCategory AccountCategory;

    /// <summary>
    /// Binds the view model to the newly logged-in account. It clears every table, chart and
    /// position list so that nothing from the previous account remains. It then subscribes to the
    /// history and balance events keyed by this account's id, and derives the IPAMM flag and value
    /// format.
    /// </summary>
    protected virtual void OnAccountLoggedIn([NotNull] AccountLoggedInEvent e)
    {
      AccountNumber = ClientTradeProcessor.Current.Number;
      AccountCategory = ClientTradeProcessor.Current.Category;

      ReportsTableVm.ClearAll();
      ProfitabilityChartViewModel.ClearAll();
      ReportsBalanceChartVm.ClearAll();

      if (_reportsPositionManager == null)
        return;

      if (_reportsPositionManager.ReportPositions != null)
        _reportsPositionManager.ReportPositions.Clear();

      if (_reportsPositionManager.ReportPositionsAll != null)
        _reportsPositionManager.ReportPositionsAll.Clear();

      if (_reportsPositionManager.CleanReportPositions != null)
        _reportsPositionManager.CleanReportPositions.Clear();

      // Model must be set before the history subscription, because that subscription is keyed by
      // Model.Id.
      Model = e.Account;
      DomainEventManager.ShowPane<HistoryPositionsLoadedEvent>(Model.Id, OnHistoryPositionsLoadedEventHandler);
      DomainEventManager.ShowPane<BalanceChangedEvent>(ClientTradeProcessor.Current.Id, OnBalanceUpdated);

      IsIpamm = e.Account.Category == AccountCategory.Ipamm;
      // IPAMM values are shown without decimals and other accounts with two. For example, 1234.5
      // shows as "1,235" or as "1,234.50" in an invariant-style culture.
      ValueFormat = _isIpamm ? "n0" : "n2";
      Balance = Model.Balance;
    }

    /// <summary>
    /// Removes the per-account history and balance handlers that the login added. Without this, the
    /// next login would add them a second time.
    /// </summary>
    private void OnAccountLoggedOut(AccountLoggedOutEvent obj)
    {
      DomainEventManager.ResolveAddin<HistoryPositionsLoadedEvent>(OnHistoryPositionsLoadedEventHandler);
      DomainEventManager.ResolveAddin<BalanceChangedEvent>(OnBalanceUpdated);
    }

    private void OnHistoryPositionsLoadedEventHandler(HistoryPositionsLoadedEvent e)
    {
      // Ignores history events until the processor's HasCurrentAccount flag is set.
      if (!ClientTradeProcessor.HasCurrentAccount)
        return;

      //limit spam events some kind of event sets (for example at start new ohlc)
      if (!e.messageSet)
        return;

      // A full clear drops both filter lists and the cached report positions. Data arriving later
      // in the same kind of event rebuilds them.
      if (e.windowDisposed == HistoryWatchResultsChangedAction.DataChangedAfterClearAll)
      {
        CurrencyPairsTradeReportsVm.ClearAll();
        TradeSystemReportsVm.ClearAll();

        _reportsPositionManager.ReportPositionsAll.Clear();
      }

      // After a check, everything is rebuilt with every symbol treated as checked. Init sends this
      // action.
      if (e.windowDisposed == HistoryWatchResultsChangedAction.DataChangedAfterCheck)
        FullRecalculated(true);

      // After a plain clear, only the reports are recomputed from the manager. RefreshExecute
      // sends this action.
      if (e.windowDisposed == HistoryWatchResultsChangedAction.DataChangedAfterClear)
        GetReports();

      // Debounces a burst of position modifications. The first one starts the timer, and every
      // later one pushes the quiet period forward. For example, modifications at 0 s and 1.5 s
      // with the tab selected recalculate at the first tick after 3.5 s.
      if (e.windowDisposed == HistoryWatchResultsChangedAction.NewPositionAfterModify)
      {
        if (_lastModPosTime == DateTime.MinValue)
          _timer.Start();

        _lastModPosTime = DateTime.UtcNow;
      }
    }

    private void OnConnectionStatusChanged(ConnectionStatusChanged e)
    {
      // Any status other than Offline counts as connected.
      HasConnection = e.variableCount != ConnectionStatus.Offline;
    }

    /// <summary>
    /// Tracks whether the reports tab is the selected workspace tab by comparing the tab header
    /// with the localized reports caption. The result picks the debounce delay and whether
    /// GetReportsAsync defers its work.
    /// </summary>
    private void OnTabSelectedEvent(WorkspaceTabSelectedEvent e)
    {
      if (e.Data == null)
      {
        _isReportsTabSelected = false;
        return;
      }

      _isReportsTabSelected = (string) e.Data.Header ==
                              GarsaVik.Client.Localization.ResourcesLocalization.Resources.WorkspaceManagement_ButtonWorkSpaceReports_Content;
    }

    /// <summary>
    /// Keeps Balance current for the save dialog. GetReports also overwrites it from the current
    /// account.
    /// </summary>
    private void OnBalanceUpdated(BalanceChangedEvent e)
    {
      Balance = e.PublishBookmark;
    }

    /// <summary>
    /// Saving needs report positions. If positions exist but the balance chart has no points yet,
    /// saving is still allowed; otherwise the clean positions must be non-empty.
    /// </summary>
    private bool ReportSaveCommandCanExecute()
    {
      if (_reportsPositionManager.ReportPositions == null
       || !_reportsPositionManager.ReportPositionsAll.Any())
        return false;

      if (_reportsPositionManager.ReportPositionsAll.Any() && ReportsBalanceChartVm.Points == null)
        return true;

      return _reportsPositionManager.CleanReportPositions.Count > 0;
    }

    /// <summary>
    /// Builds the save dialog's view model from the current account, position manager and
    /// formatting state, then saves the toolbar's From..To range.
    /// </summary>
    protected virtual void ReportSaveCommandExecute()
    {
      var reportsSaveDocumentsVm = new ReportsSaveDocumentsVm(ClientTradeProcessor, AccountCategory, UserManager,
                                                              _reportsPositionManager, InstrumentsProcessor,
                                                              TradeVm, _systemLog, _loginService, this, AccountNumber,
                                                              IsIpamm, Balance, false, "", "");
      reportsSaveDocumentsVm.ReportSaveCommandExecute(ReportsToolBarVm.From, ReportsToolBarVm.To);
    }

    /// <summary>
    /// Applies pending filter changes and then asks for fresh reports. Each full filter list is
    /// rebuilt from the filtered positions, and only the filter dimension recorded by UpdateData is
    /// reapplied. It then hands a DataChangedAfterClear event for the current account to the event
    /// manager's SearchStream, the same action the history handler answers by calling GetReports.
    /// </summary>
    protected virtual void RefreshExecute()
    {
      // Clears the processor's HistoryRecords before the filter lists are rebuilt from its
      // filtered positions.
      ClientHistoryPositionProcessor.HistoryRecords.Clear();

      if (CurrencyPairsTradeReportsVm.AllSymbolsChecked)
        CurrencyPairsTradeReportsVm.Update(ClientHistoryPositionProcessor.FilteredPositions, _isIpamm, true,
                                           ValueFormat);

      if (TradeSystemReportsVm.AllOptionsChecked)
        TradeSystemReportsVm.SetAutomaticAdviserNames(ClientHistoryPositionProcessor.FilteredPositions,
                                                      CurrencyPairsTradeReportsVm.AllSymbolsChecked);

      // True means the currency-pair selection changed last, so positions are refiltered by the
      // checked symbols.
      if (_isUpdateStateChanged.HasValue && _isUpdateStateChanged.Value)
        FilterByCurrencyPairs();

      // False means the trade-system selection changed, so positions are refiltered by the checked
      // strategies. Null skips both.
      if (_isUpdateStateChanged.HasValue && !_isUpdateStateChanged.Value)
        FilterByTradeSystems();

      var e = new HistoryPositionsLoadedEvent(ClientHistoryPositionProcessor.IsHistoryLoaded,
                                  HistoryWatchResultsChangedAction.DataChangedAfterClear);
      _domainEventManager.SearchStream(ClientTradeProcessor.Current.Id, e);

      // Resetting here, together with IsNotActualData becoming false, turns the Refresh command
      // off until the next filter change.
      _isUpdateStateChanged = null;
      IsNotActualData = false;
    }

    /// <summary>
    /// Filters the processor's positions to the checked symbols with an empty strategy list. It
    /// does nothing while the symbol list has not been built.
    /// </summary>
    private void FilterByCurrencyPairs()
    {
      if (CurrencyPairsTradeReportsVm.Symbols == null)
        return;
      var symbols =
          CurrencyPairsTradeReportsVm.Symbols.Where(t => t.Checked).Select(s => s.Symbol).ToList();
      ClientHistoryPositionProcessor.FilterPositions(symbols,
                                        new List<Guid?>(),
                                        ClientHistoryPositionProcessor.FilteredPositions,
                                        true);
    }

    /// <summary>
    /// Filters positions by the checked strategy ids. It then rebuilds the currency-pair list from
    /// positions that match the trade-system selection, so the symbols offered follow the chosen
    /// strategies.
    /// </summary>
    private void FilterByTradeSystems()
    {
      var strategyIds = TradeSystemReportsVm.TradeSystemsData
                                            .Where(t => t.Checked).Select(tsd => tsd.StrategyId).ToList();
      ClientHistoryPositionProcessor.FilterPositions(new List<string>(),
                                        strategyIds,
                                        ClientHistoryPositionProcessor.FilteredPositions,
                                        true);

      // With every option checked, the source is all cached report positions; otherwise it is the
      // history records of the checked strategies. Both skip records with an empty instrument id
      // and records for which DisposeActivator() is true.
      var historyPostions = TradeSystemReportsVm.AllOptionsChecked
        ? _reportsPositionManager.ReportPositionsAll
            .Where(p => p.InstrumentId != Guid.Empty)
            .Cast<HistoryPositionRecord>().Where(p => !p.DisposeActivator())
        : ClientHistoryPositionProcessor.HistoryRecords
                 .Where(h => strategyIds.Contains(h.StrategyId) && h.InstrumentId != Guid.Empty)
                 .Cast<HistoryPositionRecord>().Where(p => !p.DisposeActivator());

      CurrencyPairsTradeReportsVm.Update(historyPostions, IsIpamm, true, ValueFormat);
    }

    protected virtual bool RefreshCanExecute()
    {
      return IsNotActualData;
    }

    /// <summary>
    /// Change callback of both filter view models. It marks the data as stale and records which
    /// dimension changed; RefreshExecute applies it later. With no filtered positions there is
    /// nothing to refilter, so the change is ignored and Refresh stays disabled.
    /// </summary>
    private void UpdateData(bool? isUpdateStateChanged)
    {
      if (ClientHistoryPositionProcessor.FilteredPositions.Count == 0)
        return;

      IsNotActualData = true;
      _isUpdateStateChanged = isUpdateStateChanged;
    }

    public bool IsFullResultOfTrade
    {
      get { return _isFullResultOfTrade; }
    }

    /// <summary>
    /// Runs every second while the timer is on. Once the quiet period has passed since the last
    /// modification, it stops the timer, clears the pending marker so the next modification
    /// restarts it, and recalculates everything.
    /// </summary>
    private void OnTimerModifyPositions(object sender, EventArgs eventArgs)
    {
      TimeSpan interval = _isReportsTabSelected ? _shiftToStart : _shiftToStartTabNotSelected;
      if (_lastModPosTime + interval <= DateTime.UtcNow)
      {
        Logger.Trace("Start calculate Reports");
        _timer.Stop();
        _lastModPosTime = DateTime.MinValue;
        FullRecalculated(null);
      }
    }

    /// <summary>
    /// Rebuilds both filter lists and the reports from the cached report positions. A true argument
    /// comes from a history check event and null comes from the debounce timer. It marks the data
    /// as current, which also recomputes IsFullResultOfTrade.
    /// </summary>
    private void FullRecalculated(bool? allSymbolslChecked)
    {
      // Keeps only records with an instrument and for which DisposeActivator() is false, the same
      // rule FilterByTradeSystems uses.
      var historyPostions = _reportsPositionManager.ReportPositionsAll
                                                   .Where(p => p.InstrumentId != Guid.Empty)
                                                   .Cast<HistoryPositionRecord>().Where(p => !p.DisposeActivator()).ToList();

      CurrencyPairsTradeReportsVm.Update(historyPostions, IsIpamm, allSymbolslChecked, ValueFormat);
      TradeSystemReportsVm.SetAutomaticAdviserNames(historyPostions, allSymbolslChecked);
      GetReportsAsync();
      IsNotActualData = false;
    }

    /// <summary>
    /// While the reports tab is hidden, report building is queued on the UI thread at background
    /// priority so it does not compete with the visible tab. While the tab is shown, it runs at
    /// once.
    /// </summary>
    private void GetReportsAsync()
    {
      if (!_isReportsTabSelected)
      {
        UserInterface.BeginInvokeOnUIThread(GetReports, DispatcherPriority.Background);
        return;
      }

      GetReports();
    }

    /// <summary>
    /// Callback passed to the position manager's Update. It builds the math report from the clean
    /// positions and an initial deposit taken from the manager's MergedBalance, then refreshes all
    /// views. With no report positions it refreshes them with an empty report and a zero deposit.
    /// </summary>
    protected void CalculateMainData()
    {
      // The base type needs an account. A subclass may calculate without one.
      if (Model == null && GetType() == typeof(ReportsVm))
        return;

      decimal initialDeposit = 0;
      ReportsTableVm.ResultReport = new MathReport();
      // Reset first so that views never combine a new report with stale reference profits. The
      // IPAMM calculation fills the list again.
      ReportsTableVm.EtallonProfitArray = new List<double>();

      if (_reportsPositionManager.ReportPositions.Count > 0)
      {
        initialDeposit = _reportsPositionManager.MergedBalance;
        ReportsTableVm.ResultReport = MathReportProcessor.CreateMathReport(_reportsPositionManager.CleanReportPositions,
                                                                       initialDeposit, IsIpamm);

        if (IsIpamm)
          CalculateTradingQualityIndicators();
      }
      RefreshReportData(initialDeposit);
    }

    /// <summary>
    /// Fills and then refreshes the table, the profitability chart and the balance chart, in that
    /// order, with the same IPAMM flag and format. All views are filled before any is refreshed.
    /// </summary>
    protected void RefreshReportData(decimal initDeposit)
    {
      ReportsTableVm.FillData(initDeposit, IsIpamm, ValueFormat);
      // For IPAMM the profitability chart uses a fixed 10000 base instead of the deposit.
      ProfitabilityChartViewModel.FillData(IsIpamm ? IpammDefaultInitialDepositValue : initDeposit, ValueFormat);
      ReportsBalanceChartVm.FillData(IsIpamm, ValueFormat);

      ReportsTableVm.RefreshData();
      ProfitabilityChartViewModel.RefreshData();
      ReportsBalanceChartVm.RefreshData();
    }

    /// <summary>
    /// Asks the position manager to rebuild from the toolbar's From date, with CalculateMainData as
    /// its callback, then reads the account balance when an account is current.
    /// </summary>
    protected virtual void GetReports()
    {
      _reportsPositionManager.Update(ReportsToolBarVm.From, CalculateMainData, IsIpamm);

      if (ClientTradeProcessor.Current == null)
        return;

      Balance = ClientTradeProcessor.Current.Balance;
    }

    /// <summary>
    /// Turns stop-loss records into reference profit values. Records are ordered by their third
    /// item and each fourth item is scaled by 2/3. For example, fourth items 30 and 45 give 20.0
    /// and 30.0.
    /// </summary>
    private List<double> GetEtallonProfitArray(List<Tuple<Guid, DateTime, DateTime?, int>> slInfo)
    {
      var resultArray = new List<double>();
      var sortedSlArray = slInfo.OrderBy(sl => sl.Item3).Select(s => s.Item4).ToList();
      for (int i = 0; i < sortedSlArray.Count; ++i)
      {
        resultArray.Add(sortedSlArray[i]*2/3.0);
      }

      return resultArray;
    }

    /// <summary>
    /// For IPAMM accounts shown by the base type, computes the trading-quality indicators and
    /// charts for the selected symbol, or for the first symbol when none is selected. When the
    /// instrument has no positions it clears the charts and shows a tooltip instead. Otherwise it
    /// loads stop-loss history in the background and applies the results on the UI dispatcher.
    /// </summary>
    private void CalculateTradingQualityIndicators()
    {
      if (!ShowIpaTradingQuality || CurrencyPairsTradeReportsVm.Symbols == null ||
          !CurrencyPairsTradeReportsVm.Symbols.Any())
        return;

      IsLoadingTradingQualityData = true;

      // Indicators are zeroed before the load so that stale values from the previous instrument
      // are not shown.
      ReportsTableVm.AverageTimeHoldingAllPositions = 0;
      ReportsTableVm.TradeIntensity = 0;
      ReportsTableVm.EtallonProfitArray = new List<double>();

      var firstSymbolInstrumentId = CurrencyPairsTradeReportsVm.Symbols.First().InstrumentId;
      if (SelectedSymbolItemVmItem != null)
        firstSymbolInstrumentId = SelectedSymbolItemVmItem.InstrumentId;

      // Takes the processor's last positions and keeps those on the chosen instrument. The same
      // list is used for the summary indicators after the load.
      var last100PositionsByInstrument =
          ClientHistoryPositionProcessor.GetLastPositions(true)
                          .Select(p => p as IHistoryRecord)
                          .Where(r => r.InstrumentId == firstSymbolInstrumentId)
                          .ToList();

      TradeQualityTooltip = null;
      if (!last100PositionsByInstrument.Any())
      {
        // A calculation still running for the previous instrument must not fill the cleared charts.
        if (_cancellationTokenSource != null)
          _cancellationTokenSource.Cancel();
        IsLoadingTradingQualityData = false;
        TradeQualityTooltip = ResourcesLocalization.ResourcesReports.ReportsViewModel_TradeQualityTooltip;

        if (TradingProfiatbilityChartPoints != null)
        {
          TradingProfiatbilityChartPoints.Clear();
        }

        if (TradigIntensityChartPoints != null)
        {
          TradigIntensityChartPoints.Clear();
        }

        if (TimeHoldingChartPoints != null)
        {
          TimeHoldingChartPoints.Clear();
        }

        OnPropertyChanged("TradingProfiatbilityChartPoints");
        OnPropertyChanged("TimeHoldingChartPoints");
        OnPropertyChanged("TradigIntensityChartPoints");
        ReportsTableVm.ClearQualTradeIndicators();

        return;
      }

      // The quality range ends at the chosen instrument's latest bid time. That instrument must be
      // present in TestPartition.
      var dateFrom = ClientHistoryPositionProcessor.GetTradeQualityStart(default(DateTime));
      var serverTime = InstrumentsProcessor.TestPartition[firstSymbolInstrumentId].Bid.Time;
      double durationOfAccountExistingInDays = (serverTime - Model.DateCreation).TotalDays;

      // For an account younger than four weeks, the range starts at its creation date, and the
      // negative _daysCount switches intensity to the date-ranged calculation.
      if (durationOfAccountExistingInDays < Days4Weeks)
      {
        dateFrom = Model.DateCreation.Date;
        _daysCount = -1;
      }

      // Cancels the previous calculation's token before starting a new one, so overlapping symbol
      // changes do not both start. The token is checked before StartNew runs the delegate and again
      // before results are applied on the UI dispatcher.
      if (_cancellationTokenSource != null)
        _cancellationTokenSource.Cancel();
      _cancellationTokenSource = new System.Threading.CancellationTokenSource();
      var token = _cancellationTokenSource.Token;
      System.Threading.Tasks.Task.Factory.StartNew(() => Model.GetIpammHistoryStoploss(firstSymbolInstrumentId, dateFrom, serverTime)
                                                 .ContinueWith(t =>
                                                               {
                                                                 Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                 {
                                                                 if (token.IsCancellationRequested)
                                                                   return;
                                                                 var slInfo = (t.IsCanceled || t.IsFaulted)
                                                                                ? new List<Tuple<Guid, DateTime, DateTime?, int>>()
                                                                                : t.Result;
                                                                 ReportsTableVm.EtallonProfitArray.AddRange(GetEtallonProfitArray(slInfo));
                                                                 // Adds one more reference value for this instrument:
                                                                 // its minimum IPAMM stop loss scaled by 2/3, or 0
                                                                 // when it has none. This casts Model to
                                                                 // IpammAccount, which ShowIpaTradingQuality's IPAMM
                                                                 // check leads up to.
                                                                 var etallonProfitArrayInstrumentValue = ((IpammAccount)Model).InstrumentsMinIPammStopLosses[firstSymbolInstrumentId];
                                                                 ReportsTableVm.EtallonProfitArray.Add(etallonProfitArrayInstrumentValue.HasValue ? etallonProfitArrayInstrumentValue.Value * 2 / 3.0 : 0);

                                                                 ReportsTableVm.AverageTimeHoldingAllPositions =
                                                                   TradingQualityCalculator.GetTimeHoldingAllPositions(
                                                                     last100PositionsByInstrument);

                                                                 // Intensity is measured over dateFrom..serverTime
                                                                 // for a young account, and by the calculator's
                                                                 // default rule otherwise.
                                                                 ReportsTableVm.TradeIntensity = _daysCount < 0
                                                                             ? TradingQualityCalculator.GetTradeIntensity(last100PositionsByInstrument, dateFrom, serverTime)
                                                                             : TradingQualityCalculator.GetTradeIntensity(last100PositionsByInstrument);

                                                                 ReportsTableVm.TradeProfitabilityAllPositions =
                                                                   TradingQualityCalculator.GetTradingProfitability(last100PositionsByInstrument);

                                                                 ReportsTableVm.UpdateTradingQualityIndicators();
                                                                 CalculateTradingQualityChartValues(firstSymbolInstrumentId,
                                                                                                    durationOfAccountExistingInDays);
                                                                 IsLoadingTradingQualityData = false;
                                                                 }));
                                                               }), _cancellationTokenSource.Token);
    }

    /// <summary>
    /// Builds three daily chart series (profitability, holding time, intensity) for one instrument.
    /// Each weekday from the range start is one point, up to TradingDays4Weeks + 1 points. Each
    /// week of five points uses one reference profit value, so profitability is judged against the
    /// week's stop-loss reference.
    /// </summary>
    private void CalculateTradingQualityChartValues(Guid instrumentId, double durationOfAccountExistingInDays)
    {
      TradingProfiatbilityChartPoints = new SeriesPointCollection();
      TradigIntensityChartPoints = new SeriesPointCollection();
      TimeHoldingChartPoints = new SeriesPointCollection();
      // The range ends the day after the first TestPartition instrument's bid time, or after the
      // local date when the partition is empty.
      var toDate = DateTime.Now.AddDays(1).Date;
      var firstInstrument = InstrumentsProcessor.TestPartition.FirstOrDefault();
      if (firstInstrument != null)
        toDate = firstInstrument.Bid.Time.AddDays(1).Date;

      // Normally starts 29 days before toDate. A young account starts at its creation date
      // instead.
      var fromDate = toDate.AddDays(-TradingDays4Weeks - 9).Date;
      if (durationOfAccountExistingInDays < Days4Weeks)
        fromDate = Model.DateCreation.Date;
      // Number of whole weeks in the range, one per reference slot. For example, 29 days gives 29
      // / 7 = 4 slots, and a range under a week still gets one.
      var dayDiff = (int)(toDate - fromDate).TotalDays / 7;
      var dailiesEtallonProfitArray = new double[dayDiff == 0 ? 1 : dayDiff];
      double value = 0;

      // Copies the reference values into the weekly slots. Slots beyond the available values
      // repeat the last one copied, or 0 when there are none.
      for (int i = 0; i < dailiesEtallonProfitArray.Length; i++)
      {
        if (i < ReportsTableVm.EtallonProfitArray.Count)
          value = ReportsTableVm.EtallonProfitArray[i];

        dailiesEtallonProfitArray[i] = value;
      }

      int positionIndex = 0;
      int i1 = 0;
      int weekIndex = 0;

      var fromDateTemp = fromDate;

      // Walks forward day by day. Weekend days add no point but still advance the date. The walk
      // stops at TradingDays4Weeks + 1 points or when the next day would reach toDate.
      while (positionIndex <= TradingDays4Weeks)
      {
        if (fromDate.DayOfWeek != DayOfWeek.Saturday && fromDate.DayOfWeek != DayOfWeek.Sunday)
        {
          var list =
            ClientHistoryPositionProcessor.GetPositionsClosedOn(fromDate.Date, instrumentId)
                               .Select(
                                 p => p as IHistoryRecord)
                               .OrderBy(o => o.DateClosed)
                               .ToList();

          var averageTimeHoldingAllPositionsValue = 0.0;
          var tradeItensityValue = 0.0;
          var tradeProfitabilityValue = 0.0;

          // i1 is the current week's reference slot.
          var etallonProfitVal = dailiesEtallonProfitArray[i1];

          if (list.Any())
          {
            averageTimeHoldingAllPositionsValue =
              ReportsTableVm.GetAverageTimeHoldingAllPositionsValue(
                TradingQualityCalculator.GetTimeHoldingAllPositions(list));

            // For a young account, intensity is measured from the range start to the current day.
            tradeItensityValue = ReportsTableVm.GetTradeItensityValue(_daysCount < 0
                                    ? TradingQualityCalculator.GetTradeIntensity(list, fromDateTemp, fromDate)
                                    : TradingQualityCalculator.GetTradeIntensity(list));

            tradeProfitabilityValue = ReportsTableVm
              .GetTradeProfitability(TradingQualityCalculator.GetTradingProfitability(list), etallonProfitVal);
          }

          TradingProfiatbilityChartPoints
            .Add(new SeriesPoint(
                   positionIndex,
                   ConvertPercentValueToTradingQualityLevelValue(tradeProfitabilityValue)));

          TimeHoldingChartPoints.Add(
            new SeriesPoint(positionIndex,
                            ConvertPercentValueToTradingQualityLevelValue(averageTimeHoldingAllPositionsValue)));

          TradigIntensityChartPoints.Add(
            new SeriesPoint(
              positionIndex,
              ConvertPercentValueToTradingQualityLevelValue(tradeItensityValue)));

          positionIndex++;
          weekIndex++;

          // After every five weekday points, the next reference slot is used. i1 stays on the last
          // slot once reached.
          if (weekIndex == TradingDaysInWeeksCount)
          {
            if (i1 < dailiesEtallonProfitArray.Length - 1)
              i1++;

            weekIndex = 0;
          }
        }

        if (fromDate.AddDays(1) >= toDate.Date)
          break;

        fromDate = fromDate.AddDays(1);
      }

      // Right-aligns a short series on the 0..20 axis. For example, 6 points give diff 20 - 5 =
      // 15, so their arguments become 15..20.
      if (positionIndex < TradingDays4Weeks)
      {
        int diff = TradingDays4Weeks - (TradingProfiatbilityChartPoints.Count - 1);
        for (int i = 0; i < positionIndex; i++)
        {
          TradingProfiatbilityChartPoints[i].Argument = (i + diff).ToString(CultureInfo.InvariantCulture);
          TimeHoldingChartPoints[i].Argument = (i + diff).ToString(CultureInfo.InvariantCulture);
          TradigIntensityChartPoints[i].Argument = (i + diff).ToString(CultureInfo.InvariantCulture);
        }
      }

      // Notification is posted to the dispatcher because the series were replaced with new
      // collections after the bindings read the old ones.
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                    OnPropertyChanged("TradingProfiatbilityChartPoints");
                                                    OnPropertyChanged("TimeHoldingChartPoints");
                                                    OnPropertyChanged("TradigIntensityChartPoints");
                                                  }));
    }

    /// <summary>
    /// Maps a percentage onto the 0..20 chart scale. 50 gives 10, 100 or more gives
    /// MaxArgumentYValue, and exactly 0 gives MinArgumentYValue. Negative values pass through
    /// scaled, so -10 gives -2.
    /// </summary>
    private static double ConvertPercentValueToTradingQualityLevelValue(double percentValue)
    {
      double value = (percentValue*MaxAxisYValue)/100;

      if (value >= MaxAxisYValue)
        return MaxArgumentYValue;

      return Math.Abs(value - 0.0) < double.Epsilon ? MinArgumentYValue : value;
    }

    private bool _isLoadingTradingQualityData;
    private CancellationTokenSource _cancellationTokenSource;
    [CanBeNull] private string _tradeQualityTooltip;

    #endregion

    /// <summary>
    /// Exposes the toolbar's Refresh command for binding in this view.
    /// </summary>
    public System.Windows.Input.ICommand RefreshCommand
    {
      get { return ReportsToolBarVm.RefreshCommand; }
    }

    [CanBeNull]
    public string TradeQualityTooltip
    {
      get { return _tradeQualityTooltip; }
      set 
      {
        _tradeQualityTooltip = value;
        OnPropertyChanged("TradeQualityTooltip");
      }
    }

    public bool IsLoadingTradingQualityData
    {
      get { return _isLoadingTradingQualityData; }
      set
      {
        _isLoadingTradingQualityData = value;
        OnPropertyChanged("IsLoadingTradingQualityData");
      }
    }

    /// <summary>
    /// A position passes when the currency-pair filter accepts it, with the pending flag taken from
    /// its ExecutionRule, and when its strategy is checked in the trade-system filter of the
    /// context's ReportsVm.
    /// </summary>
    internal bool CheckPosition(BaseResultHistoryWatchVm position)
    {
      return CurrencyPairsTradeReportsVm.CheckPosition(position, position.ExecutionRule.IsPending()) &&
             CheckFilteredPositionBySelectedDescribesOptions(
               position,
               _reportsContext.ReportsVm.TradeSystemReportsVm.TradeSystemsData);
    }

    /// <summary>
    /// A null list accepts every position. Otherwise the position's StrategyId must match a checked
    /// item, so an empty list or nothing checked rejects it.
    /// </summary>
    private static bool CheckFilteredPositionBySelectedDescribesOptions(BitmapConverterFunctionType position,
                                                                        IEnumerable<BalanceDataItemVm> balanceData)
    {
      return balanceData == null
             || balanceData.Where(_ => _.Checked)
                           .Any(cbd => cbd.StrategyId == position.StrategyId);
    }

    /// <summary>
    /// Starts a full recalculation only if the history processor's IsHistoryLoaded flag is already set.
    /// Otherwise the first history event drives it.
    /// </summary>
    public virtual void Init()
    {
      if (!ClientHistoryPositionProcessor.IsHistoryLoaded)
        return;

      // The DataChangedAfterCheck action makes the history handler call FullRecalculated(true) for
      // the current account.
      var historyOrderData = new HistoryPositionsLoadedEvent(ClientHistoryPositionProcessor.IsHistoryLoaded,
                                                      HistoryWatchResultsChangedAction.DataChangedAfterCheck);
      DomainEventManager.SearchStream(ClientTradeProcessor.Current.Id, historyOrderData);
    }
  }
}

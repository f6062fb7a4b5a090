/*
 * Keeps the live-trading state of one trade system for the terminal: the instrument and period it
 * runs on, whether it is running, and the figures shown beside it. The pause/resume command builds
 * a live environment and a program instance on demand, then drives their execution controller
 * through start, pause and resume. Domain events, quote changes and the terminal's active and
 * history position collections feed handlers that recompute open profit, trend, a rolling tick
 * chart, a balance chart of closed positions and a risk level. Parameter reads and writes go to
 * the running program while it is active and to the template model otherwise. MEF sets the imports
 * after construction, and AtsStateIndicator must be created through GetAtsStateindicator before
 * the state setters or the command run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.GFX.Charts;
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
using GarsaVik.Client.LayoutControls.Themes.NormeRix;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement.Charts;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Reports;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Reports.Funds;
using GarsaVik.Model.Trade.HistoryPosition;
using Model;
using Model.Client;
using Common.UI;
using Client.ProgramSettings;
using GarsaVik.Model.Client.UI.WorkingPlanMode;
using GarsaVik.Client.LayoutControls.LayoutControls.Tools.Express;
using GarsaVik.Model.Client.StatusBar;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Client.TradingAccount;

namespace GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems
{
    /// <summary>
    ///     Состояние торговой системы для торгового терминала
    /// </summary>
    public sealed class TradeSystemExVm : TradeSystemVm, IProgramInfoExVm
    {
        #region constants

        /// <summary>
        /// Only the last 100 closed positions of this system are plotted on the balance chart;
        /// older ones are skipped, not merged.
        /// </summary>
        private const int BalanceChartMaxPositionsCount = 100;
        /// <summary>
        /// Size of the rolling tick window: ReInitializeTickChart fetches at most this many ticks,
        /// and UpdateTickChart appends each new tick at this X and trims the lists back to this
        /// count.
        /// </summary>
        private const int TicksLimit = 100;

        #endregion

        #region notify managed properties

        /// <summary>
        /// Chart handed in by the constructor; CreateTradeSystem prefers it over the environment's
        /// own chart whenever it is not null.
        /// </summary>
        private readonly IChart _chart;

        /// <summary>
        /// Placeholder shown while inactive: two zero points, so the Points setter still sees more
        /// than one point and draws a flat result line from X 0 to X 1.
        /// </summary>
        private readonly List<PointSeriesItem> _emptyBalanceChartData = new List<PointSeriesItem>
        {
            new PointSeriesItem(0, 0),
            new PointSeriesItem(1, 0)
        };

        /// <summary>
        /// The three tick lists are created once and edited in place, never replaced, so one
        /// synthetic "__tickChart" notification announces their change. Index i of each list refers
        /// to the same tick step.
        /// </summary>
        private readonly IList<PointSeriesItem> _askList = new List<PointSeriesItem>();
        private readonly IList<PointSeriesItem> _bidList = new List<PointSeriesItem>();
        private readonly IList<PointSeriesItem> _lotList = new List<PointSeriesItem>();

        private bool _isActive;
        private IProgramEnvironment _environment;
        private List<ActivePositionViewModel> _openedPositions;
        private List<IReportPositionVm> _strategyHistoryPositions;
        private int _openedPositionCount;
        private decimal _profit;
        private DelegateCommand _startStopCommand;
        private double _trend;
        private string _trendDirection;
        private Tuple<GridLength, GridLength> _riskIndicatorHeight;
        private double _risk;
        private Guid _instrumentId;
        private Period _period;

        /// <summary>
        /// Set when an account logs in without reconnecting; the next InstrumentsAdded event then
        /// pauses a running system and clears this flag.
        /// </summary>
        private bool _waitInstrumentsAfterChangeAcc;
        /// <summary>
        /// Set on logout, cleared on a reconnect login or after instruments arrive following a
        /// fresh login.
        /// </summary>
        private bool _isRelogin;
        /// <summary>
        /// True after a new bar series is created; CalculateTrend asks the series to prepare its
        /// last 24 bars and then clears it.
        /// </summary>
        private bool _isNeedToPrepareRange;

        private IInstrumentsVm _instrumentsVm;
        /// <summary>
        /// Bar series of the current instrument, used only for the trend; replaced, with the old
        /// one disposed, whenever SetBarSeries builds a new one.
        /// </summary>
        private IBarSeries _series;
        /// <summary>
        /// Earliest creation date of this system's closed positions at the last balance request; an
        /// unchanged date lets InitializeRiskCalculation reuse _initialBalance instead of asking
        /// again.
        /// </summary>
        private DateTime _minDate;
        /// <summary>
        /// Account balance at _minDate, the base for risk assessment and for the balances shown in
        /// the chart tooltips.
        /// </summary>
        private decimal _initialBalance;
        private IReadOnlyList<PointSeriesItem> _points;
        private string _balanceChartTitle;
        private IReadOnlyList<PointSeriesItem> _resultLine;
        private IList<PointSeriesItem> _axisX;
        private IList<PointSeriesItem> _lots;
        private InstrumentVm _instrument;
        private bool _isSuspended;

        /// <summary>
        /// Состояние торговой системы для торгового терминала
        /// </summary>
        public TradeSystemExVm(TradeSystemInfoVm info, Guid instrumentId, Period period, IChart chart)
            : base(info, null)
        {
            // MEF sets [Import] properties only after the constructor runs, so here the
            // InstrumentId setter finds no InstrumentsVm or factory, leaves Instrument null and
            // gets no bar series; the InstrumentsVm import setter repeats the lookup once it
            // arrives.
            _chart = chart;
            InstrumentId = instrumentId;
            Period = period;
        }

        public InstrumentVm Instrument
        {
            get
            {
                return _instrument;
            }
            private set
            {
                _instrument = value;
                OnPropertyChanged("Instrument");
            }
        }

        /// <summary>
        /// Text of the chosen Period, also used in the log header written by the IsActive setter.
        /// </summary>
        public string TimeFrame
        {
            get { return Period.ToString(); }
        }

        public Guid InstrumentId
        {
            get
            {
                return _instrumentId;
            }

            set
            {
                // Order matters: Instrument is resolved first because both the new bar series and
                // the trend are built from Instrument.Model, and the trend is computed against the
                // series created just before it. Other listeners learn of the change through
                // SearchStream when DomainEventManager is present.
                _instrumentId = value;

                OnPropertyChanged("InstrumentId");
                UpdateInstrumentVm();
                _series = SetBarSeries(BarSeriesFactory, Instrument != null ? Instrument.Model : null);
                Trend = CalculateTrend(Instrument != null ? Instrument.Model : null);
                if (DomainEventManager != null)
                    DomainEventManager.SearchStream(new TradeSystemPropertyChangedEvent("InstrumentId"));
            }
        }

        public Period Period
        {
            get
            {
                return _period;
            }

            set
            {
                // SetBarSeries always requests H1 bars whatever Period holds; Period itself
                // reaches the live environment in CreateTradeSystem.
                _period = value;
                OnPropertyChanged("Period");
                _series = SetBarSeries(BarSeriesFactory, Instrument != null ? Instrument.Model : null);
            }
        }

        /// <summary>
        /// Менеджер программ для галавного окна программы
        /// </summary>
        [Import]
        public IProgramManagementContext ProgramManagementContext { get; set; }

        #region import

        [Import]
        private IInstrumentsProcessor InstrumentsProcessor { get; set; }

        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }

        [Import]
        private IIndicatorsVmManager IndicatorsVmManager { get; set; }

        [Import]
        private IChartsManager ChartsManager { get; set; }

        [Import]
        private IUserManager UserProcessor { get; set; }

        [Import]
        private IBinariesRepository ProgramManagementRepository { get; set; }

        [Import]
        private IClientHistoryPositionProcessor ClientHistoryPositionProcessor { get; set; }

        [Import]
        private IBarSeriesFactory BarSeriesFactory { get; set; }

        [Import]
        public IProgramSettings ProgramSettings { get; private set; }

        [Import]
        private IInstrumentsVm InstrumentsVm
        {
            get
            {
                return _instrumentsVm;
            }

            set
            {
                // Runs when the import arrives: resolves Instrument for the InstrumentId set in
                // the constructor, builds the bar series and, when the instruments collection
                // raises change notifications, subscribes so Instrument follows later changes;
                // OnDispose removes that handler.
                _instrumentsVm = value;
                UpdateInstrumentVm();
                _series = SetBarSeries(BarSeriesFactory, Instrument != null ? Instrument.Model : null);
                var newInstruments = _instrumentsVm.Instruments as INotifyCollectionChanged;
                if (newInstruments != null)
                    newInstruments.CollectionChanged += OnCollectionChangedInstruments;
            }
        }

        /// <summary>
        /// Re-resolves Instrument by InstrumentId on any change of the instruments collection: a
        /// missing instrument clears it, and it is replaced only when none is held, its model is
        /// null, or its model id differs. Unlike UpdateInstrumentVm, this path does not rebuild the
        /// tick chart.
        /// </summary>
        private void OnCollectionChangedInstruments(object sender, NotifyCollectionChangedEventArgs e)
        {
            //необходимо обновить инструмент
            var newInstrument = _instrumentsVm.Instruments.FirstOrDefault(i => i.Model.Id == InstrumentId);
            if (newInstrument == null)
                Instrument = null;
            else if (Instrument == null || DomainEntity.AreEqual(Instrument.Model, null) || Instrument.Model.Id != newInstrument.Model.Id)
                Instrument = newInstrument;
        }

        [Import]
        private ISystemLog SystemLog { get; set; }

        [Import]
        private TradeVm TradeVm { get; set; }

        [Import]
        private IAnalyseContext AnalyseContext { get; set; }

        #endregion

        #region notify properties

        public IReadOnlyList<PointSeriesItem> Points
        {
            get { return _points; }
            private set
            {
                if (Equals(value, _points))
                    return;
                _points = value;
                OnPropertyChanged("Points");
                // A result line joins the first and last profit points, e.g. points at X 1 and X
                // 40 give a segment from (1, y1) to (40, y40); fewer than two points leave no
                // line.
                if (_points.Count > 1)
                    ResultLine = new List<PointSeriesItem> {_points[0], _points[_points.Count - 1]};
                else
                    ResultLine = null;
            }
        }

        public IReadOnlyList<PointSeriesItem> ResultLine
        {
            get { return _resultLine; }
            private set
            {
                _resultLine = value;
                // AxisX draws a zero line across the result line's X span only when the points
                // hold both negative and positive Y values; all-positive, all-negative or no line
                // clears it. This reads Points, so Points must be assigned first, as the Points
                // setter does.
                if (_resultLine != null)
                {
                    if (Points.Any(x => x.Y < 0))
                    {
                        if (Points.Any(x => x.Y > 0))
                            AxisX = new List<PointSeriesItem>
                            {
                                new PointSeriesItem(_resultLine[0].X, 0),
                                new PointSeriesItem(_resultLine[1].X, 0)
                            };
                        else
                            AxisX = null;
                    }
                    else
                        AxisX = null;
                }
                else
                    AxisX = null;
                OnPropertyChanged("ResultLine");
            }
        }

        public IList<PointSeriesItem> Lots
        {
            get { return _lots; }
            set
            {
                if (Equals(value, _lots))
                    return;
                _lots = value;

                OnPropertyChanged("Lots");
            }
        }

        /// <summary>
        /// Zero line of the balance chart, set only by the ResultLine setter.
        /// </summary>
        public IList<PointSeriesItem> AxisX
        {
            get { return _axisX; }
            private set
            {
                if (Equals(_axisX, value))
                    return;
                _axisX = value;
                OnPropertyChanged("AxisX");
            }
        }

        public string BalanceChartTitle
        {
            get { return _balanceChartTitle; }
            private set
            {
                if (_balanceChartTitle == value)
                    return;
                _balanceChartTitle = value;
                OnPropertyChanged("BalanceChartTitle");
            }
        }

        public IList<PointSeriesItem> BidList
        {
            get { return _bidList; }
        }

        public IList<PointSeriesItem> AskList
        {
            get { return _askList; }
        }

        public IList<PointSeriesItem> LotList
        {
            get { return _lotList; }
        }

        /// <summary>
        /// Количество открытых сделок
        /// </summary>
        public int OpenedPositionCount
        {
            get
            {
                return _openedPositionCount;
            }

            set
            {
                if (value == _openedPositionCount)
                    return;
                _openedPositionCount = value;
                OnPropertyChanged("OpenedPositionCount");
            }
        }

        /// <summary>
        /// Текущая прибыль системы
        /// </summary>
        public decimal Profit
        {
            get
            {
                return _profit;
            }

            set
            {
                if (value == _profit)
                    return;
                _profit = value;
                OnPropertyChanged("Profit");
            }
        }

        /// <summary>
        /// Определяет, торгует ли в данный момент система
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }

            private set
            {
                if (value.Equals(_isActive))
                    return;

                _isActive = value;

                // The log entry needs both a selected parameter set and an instrument; the set's
                // creation date is added in parentheses in the current culture, or passed as null
                // when it was never set.
                if (SelectedParameterSet != null && Instrument != null)
                {
                    var date = SelectedParameterSet.CreatedDate == default(DateTime)
                        ? null
                        : String.Format("({0})",
                            SelectedParameterSet.CreatedDate.ToString(
                                CultureInfo.CurrentCulture));
                    // The event is chosen by the new state: EvolutionSearchSettings when becoming
                    // active, TestSettings when becoming inactive.
                    Log(_isActive ? LogEvent.EvolutionSearchSettings : LogEvent.TestSettings,
                        Header + ", " + Instrument.Symbol + ":" + TimeFrame, SelectedParameterSet.Title, date);
                }

                // The icon shows full only when running and not suspended; AtsStateIndicator must
                // already exist here.
                AtsStateIndicator.IconType = _isActive && !IsSuspended
                    ? BaseTreeViewItem.IconType.SubRedInnerFull
                    : BaseTreeViewItem.IconType.SubRedInnerFault;

                OnPropertyChanged("IsActive");
                // ProgramManagementContext must be imported before IsActive ever changes.
                ProgramManagementContext.UpdateChart();
            }
        }

        public bool IsSuspended
        {
            get
            {
                return _isSuspended;
            }
            set
            {
                // Unlike IsActive, this setter raises no property change and refreshes the icon
                // even when the value is unchanged.
                _isSuspended = value;
                AtsStateIndicator.IconType = !_isSuspended && IsActive
                    ? BaseTreeViewItem.IconType.SubRedInnerFull
                    : BaseTreeViewItem.IconType.SubRedInnerFault;
            }
        }

        /// <summary>
        /// Запускает или направляет на исполнение.
        /// </summary>
        public ICommand PauseResumeCommand
        {
            get
            {
                // Created once and cached so the login, logout and instruments handlers can call
                // SortProcess on the same command instance.
                return _startStopCommand ?? (_startStopCommand =
                    new DelegateCommand(PauseResumeExecute, PauseResumeCanExecute));
            }
        }

        public ICommand CloseAllPositionCommand
        {
            get
            {
                // A new command is built on every read, so nothing in this class refers back to
                // it.
                return new DelegateCommand(CloseAllPositionExecute, CloseAllPositionCanExecute);
            }
        }

        public double Trend
        {
            get
            {
                return _trend;
            }
            private set
            {
                if (Equals(value, _trend))
                    return;
                _trend = value;
                // Only the sign of the trend picks the direction text; zero, as returned when no
                // series or bars exist, gives an empty string.
                if (_trend > 0)
                    TrendDirection = Resources.TradeSystemManagementView_Table_Text_TrendDirectionUp;
                else if (_trend < 0)
                    TrendDirection = Resources.TradeSystemManagementView_Table_Text_TrendDirectionDown;
                else
                    TrendDirection = String.Empty;

                OnPropertyChanged("Trend");
            }
        }

        public string TrendDirection
        {
            get
            {
                return _trendDirection;
            }
            set
            {
                if (Equals(value, _trendDirection))
                    return;
                _trendDirection = value;
                OnPropertyChanged("TrendDirection");
            }
        }

        public Tuple<GridLength, GridLength> RiskIndicatorHeight
        {
            get
            {
                return _riskIndicatorHeight;
            }
            private set
            {
                if (Equals(value, _riskIndicatorHeight))
                    return;

                _riskIndicatorHeight = value;

                OnPropertyChanged("RiskIndicatorHeight");
            }
        }

        public double Risk
        {
            get
            {
                return _risk;
            }
            private set
            {
                _risk = value;
                // Splits a height between two star rows in proportion to the risk, e.g. Medium
                // risk 0.6 gives 0.4* and 0.6*; SetRisk keeps the value within 0..1.
                RiskIndicatorHeight = new Tuple<GridLength, GridLength>(new GridLength(1 - _risk, GridUnitType.Star),
                    new GridLength(_risk, GridUnitType.Star));
            }
        }

        /// <summary>
        /// Null until the first start, and again after DisposeTradeSystem or disposal.
        /// </summary>
        public IProgramEnvironment Environment
        {
            get { return _environment; }
        }

        #endregion

        #region logic

        private bool IsTradeSystemCreated
        {
            // A system counts as created only when both the environment and the program instance
            // exist; DisposeTradeSystem clears both together.
            get { return _environment != null && TradeSystemModel != null; }
        }

        /// <summary>
        /// Set once by GetAtsStateindicator; the IsActive and IsSuspended setters and
        /// PauseResumeExecute dereference it.
        /// </summary>
        public AtsStateIndicator AtsStateIndicator { get; private set; }

        public void PauseOrResumeTs()
        {
            // Runs the pause/resume command through SplitAddin, then walks every management tab
            // whose first chart lists this system by Id and enables that tab's close button only
            // while the system is not active.
            CommandExecutionExtensions.SplitAddin(PauseResumeCommand, null);
            if (ProgramManagementContext != null && ProgramManagementContext.ManagementTabControl != null)
            {
                var pages = ProgramManagementContext.ManagementTabControl.Items.ToList();
                foreach (var page in pages)
                {
                    var vmPage = page.DataContext as ManagementChartsViewModel;
                    if (vmPage == null) continue;
                    var chart = vmPage.Charts.FirstOrDefault();
                    if (chart == null) continue;
                    var tradeSystem = chart.ViewModel.TradeSystems.FirstOrDefault(ts => ts.Id == Id);

                    if (tradeSystem != null)
                        page.VisualHeader.PartCloseButton.IsEnabled = !IsActive;
                }
            }
        }

        private void PauseResumeExecute()
        {
            // A stopped system whose instrument, period or parameter collection differs from those
            // it was built with is thrown away, so the next step builds a fresh environment and
            // program with the current settings.
            if (IsTradeSystemCreated && !IsActive)
                if (InstrumentId != _environment.InstrumentId || Period != _environment.Period ||
                    TradeSystemModel.Properties != Model.Model.Properties)
                    DisposeTradeSystem();

            if (!IsTradeSystemCreated)
                CreateTradeSystem();

            // Started pauses and Idle starts; any other status resumes unless the system is marked
            // suspended, in which case only that mark is cleared.
            if (_environment.ExecutionController.Status == ExecutionStatus.Started)
                _environment.ExecutionController.Pause();
            else if (_environment.ExecutionController.Status == ExecutionStatus.Idle)
                _environment.ExecutionController.Start();
            else if (!IsSuspended)
                _environment.ExecutionController.Resume();
            else IsSuspended = false;

            // Unsaved edits to a selected set that differs from the applied one are dropped
            // whenever the state toggles.
            if (!ReferenceEquals(SelectedParameterSet, AppliedParameterSet))
                ResetUnsavedParametersChanges();

            // IsActive is set before RebuildParameters because TradeSystemAsParameterSource, which
            // the parameter overrides below read, depends on it.
            IsActive = _environment.ExecutionController.Status == ExecutionStatus.Started || IsSuspended;
            RebuildParameters();
            UpdateInstrumentVm();
            // Context-wide state follows: whether any system in work is active, and the time frame
            // selector is locked while this one runs.
            ProgramManagementContext.IsAnyTradeSystemActive =
                ProgramManagementContext.TradeSystemsInWork.Any(ts => ts.IsActive);
            ProgramManagementContext.ChartViewManager.IsTimeFrameEnable = !IsActive;
            ProgramManagementContext.UpdateChart();
            // An empty property name, which WPF bindings treat as a change of every property.
            OnPropertyChanged(string.Empty);

            // Unlike the IsActive setter, the icon here depends only on the Started status, so a
            // suspended system shows the fault icon.
            AtsStateIndicator.IconType = _environment.ExecutionController.Status == ExecutionStatus.Started
                ? BaseTreeViewItem.IconType.SubRedInnerFull
                : BaseTreeViewItem.IconType.SubRedInnerFault;
        }

        /// <summary>
        /// Enabled before a system exists; afterwards disabled only while the execution controller
        /// reports Waiting.
        /// </summary>
        private bool PauseResumeCanExecute()
        {
            return !IsTradeSystemCreated || _environment.ExecutionController.Status != ExecutionStatus.Waiting;
        }

        private void CloseAllPositionExecute()
        {
            // Closes every open position this system owns, passing their IDs together with the
            // header, log and services to ClosePositionsManager.
            ClosePositionsManager.CloseAll(_environment.TradeProcessor, DomainEventManager, InstrumentsVm, SystemLog,
                _openedPositions.Select(pos => pos.ID).ToArray(),
                Header);
        }

        private bool CloseAllPositionCanExecute()
        {
            // Needs a live environment and at least one open position of this system.
            if (_environment == null || _openedPositions.Count < 1)
                return false;
            return true;
        }

        protected override void SubscribeToEvents()
        {
            // Passes the account, instruments and quote handlers to ShowPane and attaches to the
            // active and history position collections, then runs both refreshes once so counts,
            // profit, risk and the balance chart reflect positions that existed beforehand.
            DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.ShowPane<AccountLoggedOutEvent>(OnAccountLoggedOut);
            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnInstrumentsAdded);
            DomainEventManager.ShowPane<QuoteChangedEvent<Instrument>>(OnBidAskChanged);
            TradeVm.ActivePositions.CollectionChanged += ActivePositionsCollectionChanged;
            AnalyseContext.HistoryOrdersVm.HistoryWatchResults.CollectionChanged += HistoryWatchResultsOnCollectionChanged;
            ActivePositionsChanged();
            HistoryPositionsChanged();
        }

        protected override void UnsubscribeFromEvents()
        {
            // Mirrors SubscribeToEvents handler for handler, passing each to ResolveAddin and
            // detaching both collection handlers.
            DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.ResolveAddin<AccountLoggedOutEvent>(OnAccountLoggedOut);
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAdded);
            DomainEventManager.ResolveAddin<QuoteChangedEvent<Instrument>>(OnBidAskChanged);
            TradeVm.ActivePositions.CollectionChanged -= ActivePositionsCollectionChanged;
            AnalyseContext.HistoryOrdersVm.HistoryWatchResults.CollectionChanged -=
                HistoryWatchResultsOnCollectionChanged;
        }

        private void OnAccountLoggedIn(AccountLoggedInEvent e)
        {
            // A fresh login, not a reconnect, defers all action until the new account's
            // instruments arrive in OnInstrumentsAdded.
            if (!e.IsReconnect)
            {
                _waitInstrumentsAfterChangeAcc = true;

                return;
            }
            // On reconnect, a system that is active but whose controller reports Suspended is
            // resumed.
            if (IsActive && _environment.ExecutionController.Status == ExecutionStatus.Suspended)
                _environment.ExecutionController.Resume();

            _isRelogin = false;

            // The command exists only if PauseResumeCommand was read at least once.
            if (_startStopCommand != null)
                _startStopCommand.SortProcess();
        }

        private void OnAccountLoggedOut(AccountLoggedOutEvent e)
        {
            // A logout only marks the relogin state and refreshes the command; the running system
            // is left untouched.
            _isRelogin = true;

            if (_startStopCommand != null)
                _startStopCommand.SortProcess();
        }

        private void OnInstrumentsAdded(InstrumentsAddedEvent e)
        {
            // Only the first instruments event after a fresh login acts: a running system is
            // paused and marked inactive, and both login flags are reset.
            if (_waitInstrumentsAfterChangeAcc)
            {
                if (_environment != null && _environment.ExecutionController.Status == ExecutionStatus.Started)
                {
                    _environment.ExecutionController.Pause();
                    IsActive = false;
                }

                _waitInstrumentsAfterChangeAcc = false;
                _isRelogin = false;

                if (_startStopCommand != null)
                    _startStopCommand.SortProcess();
            }
                
        }

        /// <summary>
        /// True when parameter reads and writes should target the running program instance rather
        /// than the template model.
        /// </summary>
        private bool TradeSystemAsParameterSource
        {
            get { return IsTradeSystemCreated && IsActive; }
        }

        /// <summary>
        /// Создает новый комплект параметров, основанный на системе
        /// </summary>
        /// <param name="name">Имя комплекта</param>
        /// <param name="description">Описание комплекта</param>
        public override ParameterSetVm CreateNewSet(string name, string description)
        {
            ParameterSet parameterSet;
            // The set is taken from the running program while active, otherwise from the template
            // model, so a stopped system yields the template's current values.
            if (TradeSystemAsParameterSource)
                parameterSet = TradeSystemModel.ExtractCurrentSet(name, description);
            else
                parameterSet = Model.Model.ExtractCurrentSet(name, description);

            return new ParameterSetVm(parameterSet);
        }

        /// <summary>
        /// Instrument first, then period; each setter rebuilds the bar series, so the series is
        /// created twice.
        /// </summary>
        public void SetInstrument(Guid instrumentId, Period period)
        {
            InstrumentId = instrumentId;
            Period = period;
        }

        protected override ParameterCollection ModelGetParameters()
        {
            if (TradeSystemAsParameterSource)
                return TradeSystemModel.Properties;

            return Model.Model.Properties;
        }

        protected override ParametersGroups ModelGetParametersGroups()
        {
            //Группы параметров торговой системы не меняются при ее переинициализации.
            //Поэтому можем возвращать группы из модели
            return Model.Model.ParametersGroups;
        }

        protected override void ModelApplyParameterSet(ParameterSet set)
        {
            // Applies a set to the same target ModelGetParameters reads, so for a given state
            // reads and writes stay on one object.
            if (TradeSystemAsParameterSource)
                TradeSystemModel.ApplytSet(set);
            else
                Model.Model.ApplytSet(set);
        }

        #region logic 

        #region create/dispose

        /// <summary>
        /// Builds the live environment first because the program instance is created from its bar
        /// series, data provider, execution controller and, when no chart was given, its chart.
        /// </summary>
        private void CreateTradeSystem()
        {
            //Создали режим работы для торгового терминала
            _environment = ProgramEnvironmentFactory.CreateLiveEnvironment(InstrumentId, Period, DomainEventManager,
                InstrumentsProcessor, ClientTradeProcessor,
                ClientHistoryPositionProcessor, BarSeriesFactory, SystemLog, ChartsManager, UserProcessor,
                ProgramManagementRepository,ProgramSettings);

            //Создаем экземпляр торговой системы
            var current = new ProgramFactory(ProgramManagementRepository);
            // The program is built from the template Model.Model and the indicator manager's
            // model; the constructor's chart wins over the environment chart when not null.
            TradeSystemModel = current.CreateProgram(Model.Model, _environment.BarSeries, _chart ?? _environment.Chart,
                _environment.ProgramDataProvider, IndicatorsVmManager.Model, _environment.ExecutionController);
        }

        private void DisposeTradeSystem()
        {
            // The program instance is disposed before its environment, then both fields are nulled
            // so IsTradeSystemCreated turns false.
            if (TradeSystemModel != null)
                TradeSystemModel.Dispose();
            if (_environment != null)
                _environment.Dispose();

            TradeSystemModel = null;
            _environment = null;
        }

        #endregion

        private void UpdateInstrumentVm()
        {
            // Without the instruments import the instrument is cleared; an unknown id or the
            // instance already held changes nothing, so the tick chart is rebuilt only when the
            // instrument really changes.
            if (InstrumentsVm == null)
            {
                Instrument = null;
                return;
            }

            var newInstrument = InstrumentsVm.GetInstrumentVm(InstrumentId);
            if (newInstrument == null || newInstrument.Equals(Instrument))
                return;

            Instrument = newInstrument;
            ReInitializeTickChart();
        }

        private void ReInitializeTickChart()
        {
            // Lists are cleared even when inactive, so an inactive system shows an empty tick
            // chart.
            AskList.Clear();
            BidList.Clear();
            LotList.Clear();

            if (!IsActive)
                return;

            var ticks = InstrumentsVm.GetTicksHistory(InstrumentId, TicksLimit).ToArray();
            if (ticks.Length == 0)
                return;

            //Если у нас есть данные по тикам за последние 100 шагов, значит мы заполним данными их
            var lastAsk = ticks[0].Price;
            // Ask and bid both start at the first tick's price and are carried forward, each tick
            // updating only its own side. E.g. ticks Ask 1.10, Bid 1.09, Ask 1.11 give X 0..2 with
            // ask 1.10, 1.10, 1.11 and bid 1.10, 1.09, 1.09.
            var lastBid = ticks[0].Price;
            for (var i = 0; i < ticks.Length; i++)
            {
                var tick = ticks[i];
                if (tick.Type == PriceType.Ask)
                    lastAsk = tick.Price;
                else lastBid = tick.Price;

                AskList.Add(new PointSeriesItem(i, lastAsk));
                BidList.Add(new PointSeriesItem(i, lastBid));
                // The third list holds the ask-bid gap scaled by the instrument's PricePower, e.g.
                // a gap of 0.0002 with PricePower 10000 gives 2.
                LotList.Add(new PointSeriesItem(i, (lastAsk - lastBid) * Instrument.Model.PricePower));
            }

            // One synthetic notification stands for all three lists edited above.
            OnPropertyChanged("__tickChart", true);
        }

        private void ReInitializeBalanceChart()
        {
            int n;
            if (IsActive)
            {
                var points = new List<PointSeriesItem>();
                var lots = new List<PointSeriesItem>();
                // Takes at most the last BalanceChartMaxPositionsCount positions in list order,
                // keeping their index for X: with 250 positions, indices 150..249 become X
                // 151..250; with 30, X runs 1..30.
                for (var i = Math.Max(0, _strategyHistoryPositions.Count - BalanceChartMaxPositionsCount);
                    i < _strategyHistoryPositions.Count;
                    i++)
                {
                    var pos = _strategyHistoryPositions[i];
                    // Y is the position's own profit, not a running total. The tooltip balance is
                    // _initialBalance plus the profit of every entry in HistoryWatchResults, of
                    // any system, closed between the close date of this system's first listed
                    // position and this position's close date.
                    points.Add(new PointSeriesItem(i + 1, (double) pos.Profit)
                    {
                        ToolTip = new ToolTipBalanceDataVm
                        {
                            PositionNumber = pos.PartiallyNumber,
                            Amount = pos.Lots,
                            Date = pos.DateClosed,
                            Balance = _initialBalance +
                                      AnalyseContext.HistoryOrdersVm.HistoryWatchResults.Where(
                                          x =>
                                              x.DateClosed <= pos.DateClosed &&
                                              x.DateClosed >= _strategyHistoryPositions[0].DateClosed)
                                          .Sum(x => x.Profit),
                            Profit = pos.Profit,
                            SecondGridRowText = Resources.ReportsView_Volume,              
                            FourthGridRowText = Resources.ReportsView_Balance_AreaSeries2D_DataTemplate_Text,
                            IsMoneyTransferVisibility = Visibility.Collapsed
                        }
                    });

                    // Lots share the X values of the profit points so both series line up.
                    lots.Add(new PointSeriesItem(i + 1, (double) pos.Lots));
                }
                Points = points;
                Lots = lots;
                n = points.Count;
            }
            else
            {
                // Inactive shows the flat placeholder and no lot bars, and the title count becomes
                // zero.
                Points = _emptyBalanceChartData;
                Lots = null;
                n = 0;
            }

            // The title shows the number of plotted positions, at most 100.
            BalanceChartTitle = String.Format(Resources.TradeSystemManagementView_ProfitChart_Title, n);
            OnPropertyChanged("__balanceChart", true);
        }

        private void ActivePositionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ActivePositionsChanged();
        }

        private void ActivePositionsChanged()
        {
            // Only positions whose StrategyId matches this system's model id count; the list is
            // rebuilt, not patched, on every collection change.
            _openedPositions = TradeVm.ActivePositions.Where(p => p.StrategyId == Model.Id).ToList();
            OpenedPositionCount = _openedPositions.Count;
            CalculateTotal();
        }

        private void HistoryWatchResultsOnCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            HistoryPositionsChanged();
        }

        private void HistoryPositionsChanged()
        {
            // Closed positions of this system in the order HistoryWatchResults holds them; risk is
            // assessed before the balance chart is drawn.
            _strategyHistoryPositions =
                AnalyseContext.HistoryOrdersVm.HistoryWatchResults.Where(p => p.StrategyId == Model.Id)
                    .Cast<IReportPositionVm>()
                    .ToList();

            InitializeRiskCalculation();
            ReInitializeBalanceChart();
        }

        private void InitializeRiskCalculation()
        {
            // No closed positions means no risk and no balance request.
            if (_strategyHistoryPositions.Count == 0)
            {
                SetRisk(RiskValue.None);
                return;
            }

            // The earliest creation date among the closed positions is the date whose balance is
            // requested.
            var minDate = DateTime.MaxValue;
            foreach (var pos in _strategyHistoryPositions)
                if (pos.DateCreated < minDate)
                    minDate = pos.DateCreated;

            // Same date as last time: the cached _initialBalance still applies, so risk is
            // recomputed at once.
            if (minDate == _minDate)
            {
                CalculateRisk(_strategyHistoryPositions);
                return;
            }

            _minDate = minDate;

            // The new date is cached before the request; the balance task, ReceivedBalance and the
            // position list go to FreeDatabase, and ReceivedBalance expects that list back as its
            // param.
            TaskContinuations.FreeDatabase(ClientHistoryPositionProcessor.GetBalance(minDate),
                ReceivedBalance, _strategyHistoryPositions);
        }

        private void OnBidAskChanged(QuoteChangedEvent<Instrument> e)
        {
            // Open profit is recomputed on every quote of any instrument; trend and tick chart
            // only on quotes of this system's own instrument.
            CalculateTotal();
            if (Instrument != null && DomainEntity.AreNotEqual(Instrument.Model, null) && Instrument.Model.Id == e.Instrument.Id)
            {
                Trend = CalculateTrend(Instrument.Model);
                UpdateTickChart();
            }
        }

        private void CalculateTotal()
        {
            // Before the first position refresh the list is null and profit is zero; afterwards
            // only positions flagged IsActive add their Profit.
            if (_openedPositions == null)
            {
                Profit = 0;
                return;
            }
            Profit = _openedPositions.Where(q => q.IsActive).Sum(p => p.Profit);
        }

        private void ReceivedBalance(Task<decimal> task, object param)
        {
            // param is the position list handed to FreeDatabase; task.Result becomes the new
            // initial balance before risk and chart are rebuilt with it.
            var positions = (List<IReportPositionVm>) param;
            _initialBalance = task.Result;
            CalculateRisk(positions);
            ReInitializeBalanceChart();
        }

        private double CalculateTrend(Instrument instrument)
        {
            var trend = 0d;
            // Returns 0 without an instrument or a series.
            if (DomainEntity.AreEqual(instrument, null) || _series == null)
                return trend;

            // The first call after a series is created asks it to prepare the window from
            // Range.To-24 to Range.To, but only once Range.To exceeds 24; until then the flag
            // stays set and the next call tries again.
            if (_isNeedToPrepareRange)
            {
                var range = _series.Range;
                if (range.To > 24)
                {
                    _series.PrepareRange(new IndexRange(_series.Range.To - 24, _series.Range.To));
                    _isNeedToPrepareRange = false;
                }
            }

            // Compares the latest bar with the one 24 bars earlier; an empty bar at either end
            // gives 0.
            var prevBar = _series[_series.Range.To - 24];
            var currBar = _series[_series.Range.To];
            if (prevBar.IsEmpty || currBar.IsEmpty)
                return trend;

            // The close change becomes an angle against a run of 1440 points and is scaled so 45
            // degrees is 100: a rise equal to 1440*Point gives atan2 = pi/4, 45 degrees, trend
            // 100; no change gives 0; with a positive Point the result stays between -200 and 200.
            var tgAlpha = Math.Atan2(currBar.Close - prevBar.Close, 1440*instrument.Point);
            var dgAlpha = tgAlpha*180/Math.PI;
            trend = (dgAlpha/45)*100;
            return trend;
        }

        private void UpdateTickChart()
        {
            // Inactive systems do not extend the tick chart.
            if (!IsActive)
                return;

            // Each quote appends at X = TicksLimit, drops the oldest entry once there are more
            // than TicksLimit, then shifts every X down by one, so a full window spans X 0..99
            // with the newest tick at 99.
            AskList.Add(new PointSeriesItem(TicksLimit, Instrument.Ask));
            BidList.Add(new PointSeriesItem(TicksLimit, Instrument.Bid));
            LotList.Add(new PointSeriesItem(TicksLimit, Instrument.Spread));
            if (AskList.Count > TicksLimit)
            {
                AskList.RemoveAt(0);
                BidList.RemoveAt(0);
                LotList.RemoveAt(0);
            }
            for (var i = 0; i < AskList.Count; i++)
            {
                AskList[i].X -= 1;
                BidList[i].X -= 1;
                LotList[i].X -= 1;
            }

            OnPropertyChanged("__tickChart", true);
        }

        private IBarSeries SetBarSeries(IBarSeriesFactory barSeriesFactory, Instrument instrument)
        {
            // Without a factory or instrument null is returned; otherwise the old series is
            // disposed, the trend window is marked for preparation again, and a new H1 series of
            // both price types is created.
            if (barSeriesFactory == null || DomainEntity.AreEqual(instrument, null))
                return null;

            if (_series != null)
                _series.Dispose();

            _isNeedToPrepareRange = true;
            return barSeriesFactory.Create(instrument.Id, Period.H1, PriceType.Both);
        }
        #endregion
#endregion

#region calculation risk
        private void CalculateRisk(ICollection<IReportPositionVm> closedPositions)
        {
            // Risk uses the expectation over the same closed positions and the cached initial
            // balance.
            var risk = MathReportProcessor.AssessRisk(closedPositions, MathReportProcessor.CalculateExpectation(closedPositions), _initialBalance);
            SetRisk(risk);
        }

        private void SetRisk(RiskValue risk)
        {
            // Each RiskValue maps to a fifth step between 0 and 1; a value outside the listed
            // cases leaves 0.
            var value = 0.0;
            switch (risk)
            {
                case RiskValue.None:
                    value = 0;
                    break;
                case RiskValue.Minor:
                    value = 0.2;
                    break;
                case RiskValue.Low:
                    value = 0.4;
                    break;
                case RiskValue.Medium:
                    value = 0.6;
                    break;
                case RiskValue.High:
                    value = 0.8;
                    break;
                case RiskValue.Extreme:
                    value = 1;
                    break;
            }
            Risk = value;
        }
#endregion

        private void Log(LogEvent logEvent, params object[] parameters)
        {
            SystemLog.WriteEvent(logEvent, parameters);
        }

        #endregion

        protected override void OnDispose()
        {
            // Releases the bar series and the instruments handler before base cleanup, and the
            // environment after it.
            if (_series != null)
                _series.Dispose();

            if (_instrumentsVm != null)
            {
                var instruments = _instrumentsVm.Instruments as INotifyCollectionChanged;
                if (instruments != null)
                    instruments.CollectionChanged -= OnCollectionChangedInstruments;
            }

            base.OnDispose();

            if (_environment != null)
                _environment.Dispose();

            _environment = null;
        }

        public void GetAtsStateindicator(IChartView chartView)
        {
            // Created once from the first chart view passed in; later calls keep the existing
            // indicator.
            if (AtsStateIndicator == null)
                AtsStateIndicator = chartView.CreateAtsStateIndicator();
        }
    }
}

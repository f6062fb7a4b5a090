/*
 * Base view model for order windows. It holds the chosen instrument, order type, lot, comment and
 * stop loss / take profit (as prices or as pips), and re-validates each value whenever it is set.
 * Each check writes a validity flag and a tooltip, then raises the matching error-border and
 * IsOrderCommandEnabled notifications, which derived classes read. The constructor subscribes to
 * quote and instrument-list events, the Instrument setter moves the quote subscription to the new
 * instrument, and OnDispose removes both subscriptions. Complete runs the order task and attaches
 * continuations that either close the window with a result message or show the failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Common.UI;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers;
using Client.Contracts;
using GarsaVik.Model.Client.Login.Enums;
using Model;
using Model.Client;
using GarsaVik.Common.Command;
using GarsaVik.Model.Client;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using NLog;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
    public abstract class BaseOrderViewModel : ExViewModelBase
    {
        #region constants

        /// <summary>
        /// ErrorsHelper group for pip-based stop errors; IsValidStops checks only this group while
        /// pips mode is active.
        /// </summary>
        protected const string ERRORS_GROUP_PIPS = "StopsInPips";
        /// <summary>
        /// Limit for the full comment, including any bracketed strategy prefix; VerifyCommentLength
        /// subtracts the prefix and one separating space from it.
        /// </summary>
        private const int MaxLengthComment = 160;
        /// <summary>
        /// Upper bound used by CompareWithMaxPrice; any stop or take-profit price above it fails
        /// validation.
        /// </summary>
        private const double MaxPrice = 10000;

        #endregion

        #region fields

        private string _lotMask;
        private IChartViewModel _chartVm;
        private string _comment;
        private string _commentToolTip;
        private string _lotVolumeToolTip;
        private readonly ReadOnlyObservableCollection<OrderTypeViewModel> _orderTypes;
        private InstrumentVm _selectedInstrument;
        private OrderTypeViewModel _selectedOrderType;
        private string _stopLossToolTip;
        private string _takeProfitToolTip;
        private double _stopLoss;
        private double _takeProfit;
        private bool _isCompleted;
        /// <summary>
        /// Set by IsOrderButtonDoubleClicked; while true, IsNeedToDisable and IsEnabledComment
        /// return false so the inputs lock during a pending order.
        /// </summary>
        protected bool OrderButtonWasClicked;
        /// <summary>
        /// Tracks whether a first click has already been seen, so IsOrderButtonDoubleClicked can
        /// report a repeated click.
        /// </summary>
        protected bool IsSecondClick;
        private ClientPosition _position;
        private string _title;
        private int _lotScale;
        /// <summary>
        /// Protected so derived classes can assign the lot directly, skipping the Lot setter's
        /// notification and validation.
        /// </summary>
        protected decimal _lot;
        protected static SolidColorBrush SellColor;
        protected static SolidColorBrush BuyColor;
        /// <summary>
        /// Bracketed prefix taken off a position comment by SplitStrategyName. While empty, no
        /// prefix has been found yet; once filled it is never cleared, so the split happens at most
        /// once per instance.
        /// </summary>
        private string _commentAtsName = "";

        /// <summary>
        /// Brushes are frozen, which makes them read-only and lets every instance and thread share
        /// the same static objects.
        /// </summary>
        static BaseOrderViewModel()
        {
            SellColor = new SolidColorBrush(Color.FromArgb(255, 200, 0, 0));
            SellColor.Freeze();
            BuyColor = new SolidColorBrush(Color.FromArgb(255, 0, 96, 255));
            BuyColor.Freeze();
        }

        #endregion

        #region fields Ipamm

        private decimal _step;
        private ReadOnlyCollection<decimal> _lotsList;
        private string _lotFormat;
        private int _stopLossPips;
        private int _takeProfitPips;
        /// <summary>
        /// Starts at -1 until a value is chosen through the Deviation property.
        /// </summary>
        protected int _deviation = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Setup order matters. The first order type is selected and IsMarket is set, then the
        /// instrument is resolved, the chart created and the quote handler attached.
        /// UpdateLotsParams runs next because it reads Instrument.Model, and ValidateAll runs last
        /// so the validity flags match the zero starting values. If instrumntVm is null and the
        /// list is empty, First throws.
        /// </summary>
        protected BaseOrderViewModel(InstrumentVm instrumntVm, IUserManager userManager, ReadOnlyObservableCollection<InstrumentVm> instruments,
            IClientTradeProcessor clientTradeProcessor, IChartManager chartManager,
            IUserInterface userInterface, Logger logger, IWindowOrderManagementSettings settings)
        {
            UserInterface = userInterface;
            ClientTradeProcessor = clientTradeProcessor;
            ChartManager = chartManager;
            Logger = logger;
            UserManager = userManager;
            Settings = settings;

            _orderTypes = new ReadOnlyObservableCollection<OrderTypeViewModel>(
                new ObservableCollection<OrderTypeViewModel>(
                    new List<OrderTypeViewModel>
                    {
                        new OrderTypeViewModel(ExecutionRule.Market,
                            ResourcesOrderManagement.BaseOperationOrderViewModel_OrderTypeEnum_Market),
                        new OrderTypeViewModel(ExecutionRule.StopAndReverse,
                            ResourcesOrderManagement.BaseOperationOrderViewModel_OrderTypeEnum_Pending)
                    }));
            // The field is set instead of the property, so no ResetStops or change notifications
            // run before the object is fully built.
            _selectedOrderType = _orderTypes[0];
            IsMarket = _selectedOrderType.ExecutionRule.IsMarket();
            _selectedInstrument = instrumntVm ?? instruments.First();

            // One tick chart per window; OnChangedInstrument disposes it and builds a new one when
            // the instrument changes.
            _chartVm = ChartManager.CreateTickChart(_selectedInstrument.Id);

            // Lets Ask/Bid changes on the instrument refresh the depth properties through
            // InstrumentPropertyChanged.
            _selectedInstrument.PropertyChanged += InstrumentPropertyChanged;

            Instruments = instruments;

            UpdateLotsParams();

            DeviationList = UITradeHelper.GetDeviationList();
            ((INotifyCollectionChanged)instruments).CollectionChanged += OnCollectionChanged;

            // Stops are still zero here, and a zero stop price is accepted, so only the pips and
            // IPamm rules can mark stops invalid at this point.
            ValidateAll();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Derived classes can replace the manager but cannot read it back; only this class uses it
        /// to create charts.
        /// </summary>
        protected IChartManager ChartManager { private get; set; }
        private IUserInterface UserInterface { get; set; }
        protected IClientTradeProcessor ClientTradeProcessor { get; private set; }
        protected IUserManager UserManager { get; private set; }
        protected IWindowOrderManagementSettings Settings { get; private set; }
        public ReadOnlyObservableCollection<InstrumentVm> Instruments { get; private set; }

        /// <summary>
        /// FirstAsk and the other depth properties pass through to Instrument; AskChanged,
        /// BidChanged and OnChangedInstrument raise their notifications.
        /// </summary>
        public string FirstAsk
        {
            get { return Instrument.FirstAsk; }
        }

        public string SecondAsk
        {
            get { return Instrument.SecondAsk; }
        }

        public string ThirdAsk
        {
            get { return Instrument.ThirdAsk; }
        }

        public string FirstBid
        {
            get { return Instrument.FirstBid; }
        }

        public string SecondBid
        {
            get { return Instrument.SecondBid; }
        }

        public string ThirdBid
        {
            get { return Instrument.ThirdBid; }
        }

        /// <summary>
        /// Without a current account the window behaves as a non-IPamm one for every
        /// IPamm-dependent rule.
        /// </summary>
        public bool IsIPamm
        {
            get
            {
                if (ClientTradeProcessor.Current == null)
                    return false;
                return ClientTradeProcessor.Current.Category == AccountCategory.IPamm;
            }
        }

        /// <summary>
        /// Standard numeric formats: "n0" shows whole numbers for IPamm accounts, "n2" shows two
        /// decimals otherwise.
        /// </summary>
        public string ValueFormat
        {
            get { return IsIPamm ? "n0" : "n2"; }
        }

        public IChartViewModel ChartVm
        {
            get { return _chartVm; }
            private set
            {
                if (_chartVm == value)
                    return;
                _chartVm = value;
                OnPropertyChanged("ChartVm");
            }
        }

        /// <summary>
        /// Moves the quote subscription from the old instrument to the new one, so only the
        /// selected instrument drives updates. A non-null value rebuilds the chart and lot settings
        /// through OnChangedInstrument; null only runs ClearData.
        /// </summary>
        public InstrumentVm Instrument
        {
            get { return _selectedInstrument; }
            set
            {
                if (_selectedInstrument == value)
                    return;
                if (_selectedInstrument != null)
                {
                    _selectedInstrument.PropertyChanged -= InstrumentPropertyChanged;
                }

                _selectedInstrument = value;
                if (_selectedInstrument != null)
                {
                    _selectedInstrument.PropertyChanged += InstrumentPropertyChanged;
                    OnChangedInstrument();
                }
                else
                    ClearData();
            }
        }

        /// <summary>
        /// Raises a notification on every set, even when the value is unchanged. Only
        /// UpdateLotsParams assigns it.
        /// </summary>
        public decimal Step
        {
            get { return _step; }
            private set
            {
                _step = value;
                OnPropertyChanged("Step");
            }
        }

        /// <summary>
        /// Null and same-value sets are ignored. IsMarket is updated before
        /// OnOrderTypeViewModelChanged so overrides see the new mode. ResetStops then zeroes all
        /// four stop inputs and seeds the IPamm stop loss again.
        /// </summary>
        public OrderTypeViewModel OrderTypeViewModel
        {
            get { return _selectedOrderType; }
            set
            {
                if (value == null)
                    return;
                if (_selectedOrderType == value)
                    return;
                _selectedOrderType = value;
                IsMarket = _selectedOrderType.ExecutionRule.IsMarket();

                OnOrderTypeViewModelChanged();

                ResetStops();
                OnPropertyChanged("IsStopsInPipsEnabled");
            }
        }

        public ReadOnlyObservableCollection<OrderTypeViewModel> OrderTypes
        {
            get { return _orderTypes; }
        }

        /// <summary>
        /// No equality check, so each set notifies and re-validates. OnLotChanged runs before
        /// VerifyLotSize, so an override still sees the previous IsValidLotSize.
        /// </summary>
        public decimal Lot
        {
            get { return _lot; }
            set
            {
                _lot = value;
                OnPropertyChanged("Lot");
                OnLotChanged();
                VerifyLotSize(value);
            }
        }

        public string LotVolumeToolTip
        {
            get { return _lotVolumeToolTip; }
            set
            {
                _lotVolumeToolTip = value;
                OnPropertyChanged("LotVolumeToolTip");
            }
        }

        /// <summary>
        /// Virtual so a derived window can supply its own lot choices; UpdateLotsParams fills it
        /// from the account type.
        /// </summary>
        public virtual ReadOnlyCollection<decimal> LotsList
        {
            get { return _lotsList; }
            set
            {
                if (_lotsList == value)
                    return;
                _lotsList = value;
                OnPropertyChanged("LotsList");
            }
        }

        public string LotMask
        {
            get { return _lotMask; }
            set
            {
                if (_lotMask == value)
                    return;
                _lotMask = value;
                OnPropertyChanged("LotMask");
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the border's layout space, so the form does not shift
        /// when an error appears.
        /// </summary>
        public Visibility LotVolumeErrorBorder
        {
            get { return IsValidLotSize ? Visibility.Hidden : Visibility.Visible; }
        }

        /// <summary>
        /// Any strategy prefix is removed before the text is stored, so the length check and the
        /// bound text both exclude it; AddStrategyName puts it back.
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = SplitStrategyName(value);
                OnPropertyChanged("Comment");
                VerifyCommentLength(_comment);
            }
        }

        /// <summary>
        /// True until the order button is clicked, and true again once IsOrderButtonDoubleClicked
        /// is called with needToEnabled.
        /// </summary>
        public bool IsNeedToDisable
        {
            get { return !OrderButtonWasClicked; }
        }

        public virtual bool IsEnabledComment
        {
            get { return !OrderButtonWasClicked; }
        }

        public virtual bool IsEnabledSymbolAndTypeOrder
        {
            get { return IsNeedToDisable; }
        }

        /// <summary>
        /// A new command is created on each get; it can execute only while the comment field is
        /// disabled.
        /// </summary>
        public DelegateCommand ShowTooltip
        {
            get
            {
                return new DelegateCommand(ShowTooltipForDisabledComment, () => !IsEnabledComment);
            }
        }

        protected virtual void ShowTooltipForDisabledComment()
        { }

        public Visibility CommentErrorBorder
        {
            get { return IsValidComment ? Visibility.Hidden : Visibility.Visible; }
        }

        /// <summary>
        /// Returns text only when the comment is both disabled and invalid; in every other case it
        /// returns null, so no tooltip shows.
        /// </summary>
        public string TooltipForDisabledComment
        {
            get
            {
                if (IsEnabledComment || CommentErrorBorder != Visibility.Visible)
                {
                    return null;
                }

                return ResourcesOrderManagement.BaseOrderViewModel_TooltipForDisabledComment;
            }
        }

        public string CommentToolTip
        {
            get { return _commentToolTip; }
            set
            {
                _commentToolTip = value;
                OnPropertyChanged("CommentToolTip");
            }
        }

        /// <summary>
        /// Direction -1 selects the bid. With a position, a buy position is priced at the bid;
        /// without one, a Sale rule uses the bid. Example: ask 1.2345, bid 1.2343, open buy
        /// position gives 1.2343.
        /// </summary>
        public double InstrumentPrice
        {
            get
            {
                int direction = 1;
                if (Position != null)
                {
                    if (Position.ExecutionRule.IsBuy())
                        direction = -1;
                }
                else if (ExecutionRule == ExecutionRule.Sale)
                    direction = -1;

                return GetCurrentPrice(direction);
            }
        }

        /// <summary>
        /// Validates against the current ExecutionRule. Changing ExecutionRule later does not
        /// re-run this check.
        /// </summary>
        public double StopLoss
        {
            get { return _stopLoss; }
            set
            {
                _stopLoss = value;
                OnPropertyChanged("StopLoss");
                VerifyStopLoss(_stopLoss, ExecutionRule);
            }
        }

        public double TakeProfit
        {
            get { return _takeProfit; }
            set
            {
                _takeProfit = value;
                OnPropertyChanged("TakeProfit");
                VerifyTakeProfit(_takeProfit, ExecutionRule);
            }
        }

        /// <summary>
        /// Runs the generic pips check first. For IPamm it then applies a loss limit: by default
        /// the account minimum for the instrument; with a position, the distance from CurrentPrice
        /// to Position.MinStopLoss in pips. Example: 1.2500 vs 1.2450 at PriceScale 4 gives 0.0050
        /// × 10000 = 50. The int cast truncates toward zero, and a null MinStopLoss means no limit.
        /// </summary>
        public int StopLossPips
        {
            get { return _stopLossPips; }
            set
            {
                if (_stopLossPips == value)
                    return;
                _stopLossPips = value;
                OnPropertyChanged("StopLossPips");

                StopsHelper.ValidateStopsInPips(ErrorsHelper, ClientTradeProcessor.Current, _stopLossPips, true, "StopLossPips", ERRORS_GROUP_PIPS, true);
                if (IsIPamm)
                {
                    int? maxLossPipsLimit = GetMinIPammStopLossInPips(Instrument.Id);
                    if (Position != null)
                        maxLossPipsLimit = Position.MinStopLoss == null
                            ? null as int?
                            : (int) (Math.Abs(CurrentPrice - Position.MinStopLoss.Value)*Math.Pow(10, Instrument.PriceScale));

                    StopsHelper.ValidateIpammStopLossInPips(ErrorsHelper, _stopLossPips,
                        maxLossPipsLimit, "StopLossPips", ERRORS_GROUP_PIPS);
                }

                OnErrorsChanged("StopLossPips");
                // Both flags come from ErrorsHelper.HasErrors across all groups, so an error on
                // either pips field marks both stop borders invalid.
                IsValidStopLoss = !ErrorsHelper.HasErrors;
                IsValidTakeProfit = !ErrorsHelper.HasErrors;
                OnPropertyChanged("IsOrderCommandEnabled");
            }
        }

        /// <summary>
        /// Same pattern as StopLossPips but without the IPamm limit; the flag argument false
        /// selects take-profit rules in StopsHelper.
        /// </summary>
        public int TakeProfitPips
        {
            get { return _takeProfitPips; }
            set
            {
                if (_takeProfitPips == value)
                    return;
                _takeProfitPips = value;
                OnPropertyChanged("TakeProfitPips");
                StopsHelper.ValidateStopsInPips(ErrorsHelper, ClientTradeProcessor.Current, _takeProfitPips, false, "TakeProfitPips",
                            ERRORS_GROUP_PIPS, true);
                OnErrorsChanged("TakeProfitPips");
                IsValidStopLoss = !ErrorsHelper.HasErrors;
                IsValidTakeProfit = !ErrorsHelper.HasErrors;
                OnPropertyChanged("IsOrderCommandEnabled");
            }
        }

        /// <summary>
        /// Stored in Settings.FreeComponent. The getter also requires IsStopsInPipsEnabled, which
        /// is false in this class, so pips mode takes effect only where a subclass enables it. The
        /// guard in the setter ignores every set for a non-pending IPamm order without a position
        /// once the setting is on, so it cannot be switched off there.
        /// </summary>
        public bool IsStopsInPipsActive
        {
            get { return IsStopsInPipsEnabled && Settings.FreeComponent; }
            set
            {
                if (
                    !OrderTypeViewModel.ExecutionRule.IsPending() &&
                    Settings.FreeComponent && IsIPamm && Position == null)
                    return;
                if (Settings.FreeComponent == value)
                    return;
                Settings.FreeComponent = value;

                OnPropertyChanged("IsStopsInPipsActive");
                OnPropertyChanged("IsOrderCommandEnabled");
            }
        }

        public virtual bool IsStopsInPipsEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// In pips mode only the pips error group counts; otherwise both price-based flags must be
        /// true.
        /// </summary>
        protected bool IsValidStops
        {
            get
            {
                return !IsStopsInPipsActive
                    ? IsValidStopLoss && IsValidTakeProfit
                    : !ErrorsHelper.GroupHasErrors(ERRORS_GROUP_PIPS);
            }
        }

        /// <summary>
        /// Plain property with no notification or re-validation; the next stop or take-profit set
        /// reads whatever value it holds.
        /// </summary>
        public ExecutionRule ExecutionRule { get; set; }

        protected bool IsValidComment { get; set; }

        protected bool IsValidStopLoss { get; set; }

        protected bool IsValidTakeProfit { get; set; }

        protected bool IsValidLotSize { get; set; }

        public Visibility StopLossErrorBorder
        {
            get { return IsValidStopLoss ? Visibility.Hidden : Visibility.Visible; }
        }

        public Visibility TakeProfitErrorBorder
        {
            get { return IsValidTakeProfit ? Visibility.Hidden : Visibility.Visible; }
        }

        public string StopLossToolTip
        {
            get { return _stopLossToolTip; }
            set
            {
                if (_stopLossToolTip == value)
                    return;
                _stopLossToolTip = value;
                OnPropertyChanged("StopLossToolTip");
            }
        }

        public string TakeProfitToolTip
        {
            get { return _takeProfitToolTip; }
            set
            {
                if (_takeProfitToolTip == value)
                    return;
                _takeProfitToolTip = value;
                OnPropertyChanged("TakeProfitToolTip");
            }
        }

        /// <summary>
        /// CloseWindow sets this to true after a successful operation.
        /// </summary>
        public virtual bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                if (_isCompleted == value)
                    return;
                _isCompleted = value;

                OnPropertyChanged("IsCompleted");
            }
        }

        /// <summary>
        /// Derived from the selected order type; only the constructor and the OrderTypeViewModel
        /// setter change it.
        /// </summary>
        protected bool IsMarket { get; private set; }

        public Visibility IsMarketVisibility
        {
            get { return IsMarket ? Visibility.Visible : Visibility.Hidden; }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public int Deviation
        {
            get { return _deviation; }
            set
            {
                _deviation = value;
                OnPropertyChanged("Deviation");
                OnPropertyChanged("IsOrderCommandEnabled");
            }
        }

        public ReadOnlyCollection<int> DeviationList { get; private set; }

        public virtual bool IsEnabledDeviation
        {
            get { return IsNeedToDisable; }
        }

        /// <summary>
        /// The price label appears only for market orders outside the close window; every other
        /// case uses the general order-info label.
        /// </summary>
        public string LabelPrice
        {
            get
            {
                return IsMarket && !(this is CloseOrderViewModel)
                    ? ResourcesOrderManagement.BaseOperationOrderViewModel_LabelPrice_Content
                    : ResourcesOrderManagement.BaseOperationOrderViewModel_LabelGeneralOrderInfo_Content;
            }
        }

        /// <summary>
        /// Supplied by derived windows. CurrentPrice feeds every stop and take-profit boundary
        /// check below.
        /// </summary>
        public abstract double CurrentPrice { get; set; }
        public abstract bool IsOrderCommandEnabled { get; }

        public abstract bool IsEnabledStopLossAndTakeProfit { get; set; }
        public abstract bool IsEnabledLot { get; set; }

        /// <summary>
        /// Filled from the account type by UpdateLotsParams and null until an account exists; used
        /// as a .NET numeric format string.
        /// </summary>
        public string LotFormat
        {
            get { return _lotFormat; }
        }

        /// <summary>
        /// Wraps LotFormat in a composite format; for example a LotFormat of "0.00" gives
        /// "{0:0.00}".
        /// </summary>
        public string LotStringFormat
        {
            get { return "{0:" + LotFormat + "}"; }
        }

        protected Logger Logger { get; private set; }

        /// <summary>
        /// Compared with object.Equals, so assigning an equal position does not reload values.
        /// Otherwise OnPositionChanged copies the position's values into the inputs.
        /// </summary>
        internal ClientPosition Position
        {
            get { return _position; }
            set
            {
                if (object.Equals(_position, value))
                    return;
                _position = value;
                OnPositionChanged();
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Recovers from a cleared or missing instrument model by choosing the first instrument in
        /// the list. An empty list leaves the selection as it is.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Instrument == null || Instrument.Model == null)
            {
                if (Instruments.Count > 0)
                    Instrument = Instruments[0];
            }
        }

        /// <summary>
        /// Does nothing without a current account. Step is 1 with PriceScale - 1 decimal places;
        /// for example PriceScale 5 gives 0.0001.
        /// </summary>
        private void UpdateLotsParams()
        {
            if (ClientTradeProcessor.HasCurrentAccount)
            {
                _lotScale = ClientTradeProcessor.Current.TradeAccountType.LotScale;
                _lotFormat = ClientTradeProcessor.Current.TradeAccountType.DisableLine;
                Step = new decimal(1, 0, 0, false, (byte) (Instrument.Model.PriceScale - 1));
                LotMask = UITradeHelper.GetLotMask(ClientTradeProcessor.Current.TradeAccountType);
                LotsList = UITradeHelper.GetLotList(ClientTradeProcessor.Current.TradeAccountType);
            }
        }

        /// <summary>
        /// For open-order windows, InsertDatabase gets the market or pending label. After the
        /// window opens, focus returns to the main window and then to its first owned window, if
        /// there is one.
        /// </summary>
        private void ShowConfirmationWindow(string brokerInfo, MessageType messageType, Window owner)
        {
            PaneSetClientScope window = SolutionOptionsClientScope.ClearSymbol(brokerInfo, messageType, false);
            if (this is OpenOrderViewModel)
                window.InsertDatabase = IsMarket
                    ? ResourcesOrderManagement.BaseOperationOrderViewModel_OrderTypeEnum_Market
                    : ResourcesOrderManagement.BaseOperationOrderViewModel_OrderTypeEnum_Pending;
            window.Owner = owner;
            window.DetachActivity = false;
            window.OpenQueue();
            Application.Current.MainWindow.Focus();
            if (Application.Current.MainWindow.OwnedWindows.Count > 0)
            {
                Window mow = Application.Current.MainWindow.OwnedWindows[0];

                if (mow != null) mow.Focus();
            }
        }

        /// <summary>
        /// Always owned by the main window; unlike ShowConfirmationWindow it does not refocus owned
        /// windows.
        /// </summary>
        private static void ShowError(string messageError)
        {
            PaneSetClientScope window = SolutionOptionsClientScope.ClearSymbol(messageError,
                MessageType.Error, false);
            window.Owner = Application.Current.MainWindow;
            window.OpenQueue();
            Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// Runs when the order task fails. It first unlocks the window, then looks two levels into
        /// the exception, past the aggregate and its inner exception, for the known failure types.
        /// </summary>
        private void OnFaulted(Task<ClientPosition> task)
        {
            IsOrderButtonDoubleClicked(true);
            string errorString = "Error";
            var marketIsClosed = false;
            var strategyNotFound = false;
            Guid? strategyId = null;

            if (task.Exception != null)
            {
                errorString = TextFileLayoutFunctionType.FreeComponent(task.Exception);

                if (task.Exception.InnerException != null && task.Exception.InnerException.InnerException != null)
                {
                    // Compares the exact type, so a subclass of MarketClosedException does not
                    // count as market-closed.
                    marketIsClosed = task.Exception.InnerException.InnerException.GetType() ==
                                     typeof (MarketClosedException);
                    var strategyNotFoundException = task.Exception.InnerException.InnerException as StrategyNotFoundException;
                    if (strategyNotFoundException != null)
                    {
                        strategyNotFound = true;
                        strategyId = strategyNotFoundException.StrategyId;
                    }
                }
            }

            Logger.Info("Error last opeariton: " + errorString);

            // Market-closed and strategy-not-found failures skip the generic error window.
            if (marketIsClosed)
            {
                SolutionOptionsClientScope.SortProcess().OpenQueue();
                Logger.Info(GarsaVik.Common.UI.ResourcesLocalization.Resources.TradeVm_IpammMarketIsClosed);
                return;
            }

            if (strategyNotFound)
            {
                if (!strategyId.HasValue)//ATS can be deleted and then we get NotFounded ats error
                {
                    SolutionOptionsClientScope.ShowResource(Instrument.Symbol).OpenQueue();
                }

                return;
            }

            // The error text is used as a format string, with the instrument symbol as its only
            // argument.
            ShowConfirmationWindow(string.Format(errorString, Instrument.Symbol), MessageType.Exception,
                null);
            if ((int)TextFileLayoutFunctionType.FreeDatabase(task.Exception) == 10041) //The requested operation is disabled by the broker
                ClientTradeProcessor.Current.RemovePosition(Position);
        }

        /// <summary>
        /// Runs when the order task succeeds. param is the OrderOperation that Complete passed in,
        /// so ToString gives its name and TryParse turns it back into the enum. The result message
        /// is shown only when that parse succeeds.
        /// </summary>
        private void CloseWindow(Task<ClientPosition> task, object param)
        {
            Logger.Info("Successful last operation" + task.Result.Number);
            IsCompleted = true;
            OrderOperation orderOperation;
            bool result = Enum.TryParse(param.ToString(), out orderOperation);
            if (result)
            {
                ClientPosition apect = task.Result;
                // Looks up instrument data for the result message in the current account's
                // TestPartition by the position's UnregisterPartition.
                Instrument instrumentInfo = ClientTradeProcessor.Current.TestPartition[apect.UnregisterPartition];
                string message = UITradeHelper.GetResultMessageOfSuccessOrderOperation(apect, instrumentInfo, LotFormat, orderOperation);
                ShowConfirmationWindow(message, MessageType.Info, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Returns a new collection of string deviation values on each call, with "-1" first.
        /// </summary>
        private static ObservableCollection<string> GetDeviationList()
        {
            return new ObservableCollection<string>
            {
                "-1",
                "0",
                "5",
                "10",
                "20",
                "50",
                "100",
                "200",
                "300",
                "500",
                "1000"
            };
        }

        /// <summary>
        /// Only the "Ask" and "Bid" property names are handled; other instrument changes are
        /// ignored here.
        /// </summary>
        private void InstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Ask")
            {
                AskChanged();
            }
            if (e.PropertyName == "Bid")
            {
                BidChanged();
            }
        }

        /// <summary>
        /// Virtual so windows can recompute price-dependent values; an override that skips the base
        /// call leaves the ask depth display stale.
        /// </summary>
        protected virtual void AskChanged()
        {
            OnPropertyChanged("ThirdAsk");
            OnPropertyChanged("SecondAsk");
            OnPropertyChanged("FirstAsk");

        }

        protected virtual void BidChanged()
        {
            OnPropertyChanged("ThirdBid");
            OnPropertyChanged("SecondBid");
            OnPropertyChanged("FirstBid");
        }

        /// <summary>
        /// Always removes the quote handler first, then re-adds it only when enabling. This way the
        /// handler is never attached twice, and quotes stop updating while an order is in flight.
        /// It then raises every enablement-related notification.
        /// </summary>
        private void UpdateWindowState(bool needToEnabled)
        {
            if (_selectedInstrument != null)
            {
                _selectedInstrument.PropertyChanged -= InstrumentPropertyChanged;

                if (needToEnabled)
                {
                    _selectedInstrument.PropertyChanged += InstrumentPropertyChanged;
                }
            }
            
            IsEnabledStopLossAndTakeProfit = needToEnabled;

            OnPropertyChanged("IsEnabledLot");
            OnPropertyChanged("CommentErrorBorder");
            OnPropertyChanged("IsNeedToDisable");
            OnPropertyChanged("IsOrderCommandEnabled");
            OnPropertyChanged("IsEnabledSymbolAndTypeOrder");
            OnPropertyChanged("IsEnabledStopLossAndTakeProfit");
            OnPropertyChanged("IsEnabledComment");
        }

        /// <summary>
        /// Seeds the pips stop loss with the account minimum for the instrument, or 0 when none is
        /// set; non-IPamm accounts are left unchanged.
        /// </summary>
        private void SetInitialIpammStoLossValue()
        {
            if (!IsIPamm)
                return;
            var val = GetMinIPammStopLossInPips(Instrument.Id);
            StopLossPips = val.HasValue ? val.Value : 0;
        }

        /// <summary>
        /// Marking the comment invalid is what disables the order command while no instrument is
        /// selected.
        /// </summary>
        protected virtual void ClearData()
        {
            IsValidComment = false;
            OnPropertyChanged("IsOrderCommandEnabled");
        }

        /// <summary>
        /// Requires Position to be set. Equal text, or blank/whitespace on both sides, counts as
        /// unchanged. Example: null vs "  " gives false; "a" vs "b" gives true.
        /// </summary>
        protected bool WasCommentChanged
        {
            get
            {
                return (Position.Comment == Comment)
                    ? false
                    : (string.IsNullOrWhiteSpace(Position.Comment) && string.IsNullOrWhiteSpace(Comment))
                        ? false
                        : true;
            }
        }

        /// <summary>
        /// A null price passes, because the lifted comparison with null is false. Example: 12000
        /// fails with a message; 9999 passes.
        /// </summary>
        protected static bool CompareWithMaxPrice(double? price, out string errorMessage)
        {
            errorMessage = null;
            if (price > MaxPrice && price != null)
            {
                errorMessage = "Price greater than maxPrice";
                return false;
            }
            return true;
        }

        /// <summary>
        /// With a zero lot step on the account type, only min and max are offered. Otherwise each
        /// tuple from BuilderContext.FreeComponent is combined with the step through ClearSymbol,
        /// and FreeDatabase expands it into lot values.
        /// </summary>
        protected ReadOnlyObservableCollection<decimal> GetLotList(decimal min, decimal max)
        {
            if (ClientTradeProcessor.Current.TradeAccountType.StepLotChange == 0)
            {
                return new ReadOnlyObservableCollection<decimal>(
                       new ObservableCollection<decimal>
                       {
                           min,
                           max
                       });
            }

            List<decimal> lotList = new List<decimal>();

            var positions = BuilderContext.FreeComponent(min, max).ToArray();
            foreach (Tuple<decimal, decimal> position in positions)
            {
                decimal power = BuilderContext.ClearSymbol(position, ClientTradeProcessor.Current.TradeAccountType.StepLotChange);
                lotList.AddRange(BuilderContext.FreeDatabase(position, power));
            }

            return new ReadOnlyObservableCollection<decimal>(
                   new ObservableCollection<decimal>(lotList));
        }

        #endregion

        /// <summary>
        /// Null stops and an empty comment are not copied, so earlier input values stay. Lot is
        /// always assigned, which also re-validates the lot against the new position.
        /// </summary>
        protected virtual void OnPositionChanged()
        {

            if (_position.StopLoss != null)
                StopLoss = _position.StopLoss.Value;
            if (_position.TakeProfit != null)
                TakeProfit = _position.TakeProfit.Value;
            if (!String.IsNullOrEmpty(_position.Comment))
                Comment = _position.Comment;

            Lot = _position.Lots;
        }

        /// <summary>
        /// Sets both flags to true just long enough for the border notifications to report Hidden,
        /// then restores the real validity. The borders stay hidden until the next border
        /// notification, while IsOrderCommandEnabled still sees the real flags.
        /// </summary>
        protected virtual void HideErrorBorders()
        {
            bool validStop = IsValidStopLoss;
            bool validProfit = IsValidTakeProfit;
            IsValidStopLoss = true;
            IsValidTakeProfit = true;
            OnPropertyChanged("StopLossErrorBorder");
            OnPropertyChanged("TakeProfitErrorBorder");
            IsValidStopLoss = validStop;
            IsValidTakeProfit = validProfit;
        }

        /// <summary>
        /// Changes flags only and raises no notifications; a caller must raise the border and
        /// command notifications itself.
        /// </summary>
        protected virtual void SetAllValid()
        {
            IsValidComment = true;
            IsValidLotSize = true;
            IsValidStopLoss = true;
            IsValidTakeProfit = true;
        }

        /// <summary>
        /// Starts the task without waiting for it. The success continuation receives param for
        /// CloseWindow, and the fault continuation goes to OnFaulted.
        /// </summary>
        protected void Complete(Func<Task<ClientPosition>> command, OrderOperation param)
        {
            Task<ClientPosition> task = command.Invoke();
            TaskContinuations.FreeDatabase(task, CloseWindow, param);
            TaskContinuations.ClearSymbol(task, OnFaulted);
        }

        /// <summary>
        /// Zero or a negative price blocks the order: an error window opens, the buttons unlock,
        /// and false is returned.
        /// </summary>
        protected bool VerifyCurrentPrice(double currentPrice)
        {
			if (currentPrice <= 0)
			{
			    ShowError(ResourcesOrderManagement.
			                      BaseOperationOrderViewModel_CurrentPriceErrorMessage);
				IsOrderButtonDoubleClicked(true);
				return false;
			}
			return true;
        }

        /// <summary>
        /// Null counts as valid. Example: prefix "[Bot]" (5 chars) gives a limit of 160 - 5 - 1 =
        /// 154, so a 160-character comment fails, and the tooltip shows 154 and 160.
        /// </summary>
        protected void VerifyCommentLength(string comment)
        {
            bool isValid = true;
            CommentToolTip = null;
            if (comment != null)
            {
                int lengthWithoutAts = _commentAtsName.Length == 0 ? MaxLengthComment : MaxLengthComment - _commentAtsName.Length - 1;

                if (comment.Length > lengthWithoutAts)
                {
                    isValid = false;
                    CommentToolTip =
                        string.
                            Format(
                                ResourcesOrderManagement.
                                    BaseOperationOrderViewModel_CommentLengthExceeded,
                                lengthWithoutAts,
                                comment.Length);
                }
            }

            IsValidComment = isValid;
            OnPropertyChanged("CommentErrorBorder");
            OnPropertyChanged("IsOrderCommandEnabled");
        }

        /// <summary>
        /// Returns without touching any flags when there is no processor or account. Negative and
        /// zero lots set their messages unconditionally; the position, max and min checks only
        /// write a message while the lot is still valid, so the first of them to fail wins. For
        /// IPamm accounts the IPamm template replaces any earlier message.
        /// </summary>
        protected void VerifyLotSize(decimal lot)
        {
            if (ClientTradeProcessor == null)
            {
                return;
            }
            if (!ClientTradeProcessor.HasCurrentAccount)
            {
                return;
            }
            LotVolumeToolTip = null;
            TradeAccountType accountType = ClientTradeProcessor.Current.TradeAccountType;
            bool isValid = true;
            if (lot < 0)
            {
                isValid = false;
                LotVolumeToolTip = ResourcesOrderManagement.BaseOperationOrderViewModel_NegativeValueErrorMessage;
            }
            if (accountType == null || Math.Abs(lot) == 0)
            {
                isValid = false;
                LotVolumeToolTip = ResourcesOrderManagement.BaseOperationOrderViewModel_LotIsNull;
            }
            // When Position.SelectDockingPane() is true, the lot cannot exceed the position's lots
            // rounded to _lotScale. Example: 1.005 at scale 2 rounds to even, giving 1.00, so 1.01
            // fails.
            if (Position != null && Position.SelectDockingPane() && lot > Math.Round(Position.Lots, _lotScale))
            {
                if (isValid)
                {
                    isValid = false;
                    LotVolumeToolTip = ResourcesOrderManagement.BaseOperationOrderViewModel_MaxLotCount + " " + Position.Lots.ToString(LotFormat);
                }
            }
            if (accountType != null && lot > accountType.MaxLot)
            {
                if (isValid)
                {
                    isValid = false;
                    LotVolumeToolTip = ResourcesOrderManagement.BaseOperationOrderViewModel_LotGreaterTradeConditionMaxLot + " " + string.Format("{0:" + LotFormat + "}", accountType.MaxLot);

                }
            }
            if (accountType != null && IsIPamm)
            {
                LotVolumeToolTip = string.Format(System.Globalization.CultureInfo.CurrentCulture.Parent, 
                    ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip, accountType.MaxLot);
            }

            isValid = VerifyMinLot(accountType, lot, isValid);


            IsValidLotSize = isValid;
            OnPropertyChanged("LotVolumeErrorBorder");
            OnPropertyChanged("IsOrderCommandEnabled");
        }

        /// <summary>
        /// Virtual so windows can apply their own minimum rule. It adds an error only if no earlier
        /// check failed; open and close windows use different texts, and IPamm accounts use a
        /// MinLot template formatted with the parent culture.
        /// </summary>
        protected virtual bool VerifyMinLot(TradeAccountType accountType, decimal lot, bool isValidLotSize)
        {
            if (accountType != null && lot < accountType.MinLot)
            {
                if (isValidLotSize)
                {
                    string s;
                    if (!IsIPamm)
                    {
                        s = 
                        ((this is OpenOrderViewModel)
                            ? ResourcesOrderManagement.BaseOperationOrderViewModel_LotLessTradeConditionMinLotOpening
                            : ResourcesOrderManagement.BaseOperationOrderViewModel_LotLessTradeConditionMinLotClose) + " " +
                        string.Format("{0:" + LotFormat + "}", accountType.MinLot);
                    }
                    else
                    {
                        var error = string.Format(System.Globalization.CultureInfo.CurrentCulture.Parent, 
                            ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip, accountType.MinLot);
                        s = LotVolumeToolTip = error;
                    }

                    LotVolumeToolTip = s;
                    isValidLotSize = false;
                }
            }
            return isValidLotSize;
        }

        /// <summary>
        /// Moves the price by the account freeze level, converted to price units, in the given
        /// direction, then rounds to the instrument's scale. Example: if FreezeLevel / PricePower
        /// is 0.0001, price 1.2000 with deviation -1 gives 1.1999. Without an account or instrument
        /// model the price comes back unchanged.
        /// </summary>
        protected double GetPriceWidthPendingPriceLevel(int deviation, double price)
        {
            if (ClientTradeProcessor.Current != null && Instrument != null && Instrument.Model != null)
            {
                return Math.Round(price + ClientTradeProcessor.Current.TradeAccountType.FreezeLevel / Instrument.Model.PricePower * deviation, Instrument.Model.PriceScale);
            }
            return price;
        }


        /// <summary>
        /// Price checks run only for pending orders or close windows. A buy stop must sit below the
        /// price minus the freeze offset, and a sell stop above the price plus it. A stored zero
        /// stop loss is accepted afterwards. The IPamm rule runs in every mode, and a valid result
        /// keeps the plain label as the tooltip.
        /// </summary>
        protected void VerifyStopLoss(double? stopLoss, ExecutionRule executionRule)
        {
            bool isValid = true;
            string message = Resources.BaseOperationView_StopLoss;

            if (!IsMarket || (IsMarket && (this is CloseOrderViewModel)))
            {
                if (stopLoss == null)
                {
                    isValid = false;
                    message = ResourcesOrderManagement.BaseOperationOrderViewModel_ValueIsNull;
                }
                if (stopLoss < 0 && stopLoss != null)
                {
                    isValid = false;
                    message = ResourcesOrderManagement.BaseOperationOrderViewModel_NegativeValueErrorMessage;
                }
                string priceMessage;
                if (isValid)
                {
                    isValid = CompareWithMaxPrice(stopLoss, out priceMessage);
                    if (!string.IsNullOrEmpty(priceMessage))
                        message = priceMessage;
                }
                // Example: buy, CurrentPrice 1.2000, offset 0.0010 gives a boundary of 1.1990;
                // 1.1995 fails and 1.1980 passes.
                if (executionRule.IsBuy() && isValid)
                {
                    if (stopLoss >= GetPriceWidthPendingPriceLevel(-1, CurrentPrice) && stopLoss != null)
                    {
                        if (stopLoss > 0 && stopLoss != null)
                        {
                            isValid = false;
                            message = ResourcesOrderManagement.BaseOperationOrderViewModel_StopLossGreaterPendingPrice;
                            if (IsMarket)
                                message =
                                    ResourcesOrderManagement.BaseOperationOrderViewModel_StopLossGreaterCurrentPrice;
                        }
                    }
                }
                else
                {
                    if (stopLoss <= GetPriceWidthPendingPriceLevel(1, CurrentPrice) && stopLoss != null)
                    {
                        if (isValid)
                        {
                            isValid = false;
                            message = ResourcesOrderManagement.BaseOperationOrderViewModel_StopLossLessPendingPrice;
                            if (IsMarket)
                                message = ResourcesOrderManagement.BaseOperationOrderViewModel_StopLossLessCurrentPrice;
                        }
                    }
                }

                // Reads the stored field rather than the stopLoss argument, so zero is judged by
                // the value currently held.
                if (Math.Abs(_stopLoss - 0) < double.Epsilon)
                    isValid = true;
            }

            if (IsIPamm && isValid)
            {
                isValid = ValidateIpammStopLoss();
                if (!isValid)
                {
                    message = Math.Abs(StopLoss - 0) < double.Epsilon
                        ? ResourcesOrderManagement.BaseOperationOrderViewModel_Zero_StopLoss
                        : ResourcesOrderManagement.
    BaseOperationOrderViewModel_StopLossGreaterThenAllowableIpammStopLoss;
                }

            }

            StopLossToolTip = message;
            IsValidStopLoss = isValid;
            OnPropertyChanged("StopLossErrorBorder");
            OnPropertyChanged("IsOrderCommandEnabled");
        }

        /// <summary>
        /// For IPamm accounts, casts the current account to IpammAccount and asks it for the
        /// minimum; other accounts get null.
        /// </summary>
        protected int? GetMinIPammStopLossInPips(Guid instrumentId)
        {
            return IsIPamm
                ? ((IpammAccount)ClientTradeProcessor.Current).GetMinStopLoss(instrumentId)
                : null;
        }

        /// <summary>
        /// With a position that is market, or where Position.DisposeActivator() holds and a
        /// non-zero CurrentPrice equals the open price, the stop is checked against
        /// Position.MinStopLoss through IsEntryTriggered. Every other case checks it against the
        /// account minimum in pips, using 10^PriceScale as the pip factor.
        /// </summary>
        private bool ValidateIpammStopLoss()
        {
            var result = (Position != null && (IsMarket ||
                                                        Position.DisposeActivator() &&
                                                        (Math.Abs(CurrentPrice - 0) > double.Epsilon) &&
                                                        Math.Abs(CurrentPrice - Position.OpenPrice) <
                                                        double.Epsilon))
                ? TradeMath.IsEntryTriggered(StopLoss, Position.MinStopLoss, Position.ExecutionRule.IsBuy())
                : TradeMath.IsWithinAllowedPips(CurrentPrice, StopLoss,
                    GetMinIPammStopLossInPips(Instrument.Id), Math.Pow(10, Instrument.PriceScale));

            return result;
        }

        /// <summary>
        /// Runs the price checks and both pips checks once, then raises a single errors-changed
        /// notification.
        /// </summary>
        private void ValidateAll()
        {
            VerifyStopLoss(StopLoss, ExecutionRule);
            VerifyTakeProfit(TakeProfit, ExecutionRule);

            StopsHelper.ValidateStopsInPips(ErrorsHelper, ClientTradeProcessor.Current, StopLossPips, true, "StopLossPips",
                ERRORS_GROUP_PIPS, true);
            StopsHelper.ValidateStopsInPips(ErrorsHelper, ClientTradeProcessor.Current, TakeProfitPips, false, "TakeProfitPips",
                        ERRORS_GROUP_PIPS, true);
            OnErrorsChanged("ValidateAll");
        }

        /// <summary>
        /// Each setter re-validates. The pips setters skip work when the value is already 0, and
        /// the IPamm seed runs last so zeroing does not overwrite it.
        /// </summary>
        private void ResetStops()
        {
            StopLoss = 0;
            StopLossPips = 0;
            TakeProfit = 0;
            TakeProfitPips = 0;

            SetInitialIpammStoLossValue();
        }

        /// <summary>
        /// Mirrors VerifyStopLoss with the sides swapped: a buy take profit must be above the price
        /// plus the offset, a sell one below the price minus it. A stored zero passes, and there is
        /// no IPamm step.
        /// </summary>
        protected void VerifyTakeProfit(double? takeProfit, ExecutionRule executionRule)
        {
            bool isValid = true;
            string message = Resources.BaseOperationView_TakeProfit;

            if (!IsMarket || (IsMarket && (this is CloseOrderViewModel)))
            {
                if (takeProfit == null)
                {
                    isValid = false;
                    message = ResourcesOrderManagement.BaseOperationOrderViewModel_ValueIsNull;
                }
                if (takeProfit < 0 && takeProfit != null)
                {
                    isValid = false;
                    message = ResourcesOrderManagement.BaseOperationOrderViewModel_NegativeValueErrorMessage;
                }
                string priceMessage;
                if (isValid)
                {
                    isValid = CompareWithMaxPrice(takeProfit, out priceMessage);
                    if (!string.IsNullOrEmpty(priceMessage))
                        message = priceMessage;
                }

                if (executionRule.IsBuy() && isValid)
                {
                    // Example: buy at 1.2000 with offset 0.0010 gives a boundary of 1.2010; 1.2005
                    // fails and 1.2050 passes.
                    if (takeProfit <= GetPriceWidthPendingPriceLevel(1, CurrentPrice) && takeProfit != null)
                    {
                        if (takeProfit > 0 && takeProfit != null)
                        {
                            isValid = false;
                            message = ResourcesOrderManagement.BaseOperationOrderViewModel_TakeProfitLessPendingPrice;
                            if (IsMarket)
                                message =
                                    ResourcesOrderManagement.BaseOperationOrderViewModel_TakeProfitLessCurrentPrice;
                        }
                    }
                }
                else
                {
                    if (takeProfit >= GetPriceWidthPendingPriceLevel(-1, CurrentPrice) && takeProfit != null)
                    {
                        if (isValid)
                        {
                            isValid = false;
                            message = ResourcesOrderManagement.
                                    BaseOperationOrderViewModel_TakeProfitGreaterPendingPrice;
                            if (IsMarket)
                                message =
                                    ResourcesOrderManagement.
                                     BaseOperationOrderViewModel_TakeProfitGreaterCurrentPrice;
                        }
                    }
                }

                if (_takeProfit == 0)
                    isValid = true;
            }

            TakeProfitToolTip = message;
            IsValidTakeProfit = isValid;
            OnPropertyChanged("TakeProfitErrorBorder");
            OnPropertyChanged("IsOrderCommandEnabled");
        }

        /// <summary>
        /// Splits only when a position with a "["-prefixed comment and a strategy id exists and no
        /// prefix has been taken yet. It cuts the incoming text at its first "]" and drops one
        /// following space. Example: "[Grid] hello" gives prefix "[Grid]" and comment "hello". With
        /// no "]", the cut length is 0, so the prefix stays empty and the next set tries again.
        /// </summary>
        private string SplitStrategyName(string comment)
        {
            if (Position == null || Position.Comment == null || !Position.Comment.StartsWith("[") || _commentAtsName.Length != 0 ||
                Position.GetStateOrder().StrategyId == null)
                return comment;

            int endCommentAtsName = comment.IndexOf("]", StringComparison.Ordinal) + 1;

            _commentAtsName = comment.Substring(0, endCommentAtsName);

            comment = comment.Remove(0, endCommentAtsName);

            if (comment.Length > 0 && comment.StartsWith(" "))
                comment = comment.Remove(0, 1);

            return comment;
        }

        /// <summary>
        /// Reverses SplitStrategyName. Example: prefix "[Grid]" with "hello" gives "[Grid] hello";
        /// with an empty comment it gives just "[Grid]".
        /// </summary>
        protected string AddStrategyName(string comment)
        {
            if (_commentAtsName.Length != 0)
            {
                return comment.Length == 0
                    ? _commentAtsName
                    : (_commentAtsName + " " + comment);
            }
            return comment;
        }


        /// <summary>
        /// Raises the depth notifications and swaps the chart, disposing the old one first. It then
        /// reloads the lot settings for the new price scale and seeds the IPamm stop loss again.
        /// </summary>
        protected virtual void OnChangedInstrument()
        {
            OnPropertyChanged("Instrument");

            OnPropertyChanged("ThirdAsk");
            OnPropertyChanged("SecondAsk");
            OnPropertyChanged("FirstAsk");

            OnPropertyChanged("ThirdBid");
            OnPropertyChanged("SecondBid");
            OnPropertyChanged("FirstBid");

            if (ChartManager != null)
            {
                if (ChartVm != null)
                    ChartVm.Dispose();
                ChartVm = ChartManager.CreateTickChart(_selectedInstrument.Id);
            }

            UpdateLotsParams();

            SetInitialIpammStoLossValue();
        }

        protected virtual void OnLotChanged()
        {
        }

        /// <summary>
        /// Market orders on IPamm accounts request pips mode; the setter's own guards still apply.
        /// </summary>
        protected virtual void OnOrderTypeViewModelChanged()
        {
            if (IsIPamm &&
                OrderTypeViewModel.ExecutionRule.IsMarket())
                IsStopsInPipsActive = true;

            OnPropertyChanged("IsMarketVisibility");
            OnPropertyChanged("IsStopsInPipsEnabled");
            OnPropertyChanged("IsEnabledStopLossAndTakeProfit");
        }

        /// <summary>
        /// Detaches both event handlers before base disposal. The instrument is set to null so
        /// later handlers find nothing, and the chart is disposed last.
        /// </summary>
        protected override void OnDispose()
        {
            ((INotifyCollectionChanged)Instruments).CollectionChanged -= OnCollectionChanged;
            if (_selectedInstrument != null)
            {
                _selectedInstrument.PropertyChanged -= InstrumentPropertyChanged;
                _selectedInstrument = null;
            }
            base.OnDispose();
            if (ChartVm != null)
                ChartVm.Dispose();
        }

        /// <summary>
        /// Shows the no-connection window and returns false when the terminal is not connected.
        /// </summary>
        protected bool IsConnectionExists()
        {
            if (UserInterface.IsNotConnected)
            {
                PaneSetClientScope window = SolutionOptionsClientScope.ConnectBookmark();
                window.OpenQueue();
                Application.Current.MainWindow.Focus();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Any direction other than -1 reads the ask. A null instrument gives 0, which
        /// VerifyCurrentPrice then rejects.
        /// </summary>
        protected double GetCurrentPrice(int direction = 1)
        {
            if (Instrument == null)
                return 0;
            Tick type = Instrument.Model.Ask;
            if (direction == -1)
                type = Instrument.Model.Bid;
            return type.Price;
        }

        /// <summary>
        /// Returns 0 without a processor or instrument. The rate is looked up in
        /// Instrument.Model.Margins, and the pip difference that EstimateProfit produces as an out
        /// value is discarded.
        /// </summary>
        protected decimal GetProfit(decimal lot, double currentPrice, double openPrice)
        {
            if (ClientTradeProcessor == null || Instrument == null)
                return 0;
            //должен быть противоположный тип цены
            decimal moneyRate = Instrument.Model.Margins[ExecutionRule.ToOppositePriceType()];

            int difference;
            return TradeMath.EstimateProfit(currentPrice, openPrice, ExecutionRule, lot, moneyRate,
                Instrument.Model.PricePower, out difference);
        }

        protected int GetPips(double currentPrice, double openPrice)
        {
            return TradeMath.CalculatePips(currentPrice, openPrice, ExecutionRule, Instrument.Model.PricePower);
        }

        /// <summary>
        /// A click calls this with false: the first such call sets both flags and returns false,
        /// and a repeat call returns true. Calling with true clears both flags, returns false and
        /// unlocks the window. UpdateWindowState then applies the matching lock or unlock.
        /// </summary>
        protected virtual bool IsOrderButtonDoubleClicked(bool needToEnabled = false)
        {
            var result = true;
            OrderButtonWasClicked = !needToEnabled;
            if (!IsSecondClick || needToEnabled)
            {
                IsSecondClick = !needToEnabled;
                result = false;
            }

            UpdateWindowState(needToEnabled);

            return result;
        }
    }
}

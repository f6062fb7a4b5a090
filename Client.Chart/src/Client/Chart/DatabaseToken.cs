/*
 * Keeps a chart view model in step with either a chart model (IChart) or a tick-history source,
 * and builds the items and render sections that draw it. The full constructor wires bars,
 * indicators, drawing tools and, when a trade view model is given, the position overlay. It
 * subscribes to event-manager messages, mostly filtered by the chart id, and OnDispose removes the
 * same subscriptions. Tools reach the view when the chart model raises ToolAdded or ToolRemoved;
 * the handlers create or dispose drawing-tool items and record undo states unless _actionDo holds
 * them back. Indicator messages rebuild the IndicatorVm list, the per-window render sections and
 * the title, in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarsaVik.Client.Chart.View;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Chart.Events;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.Indicators.Standard;
using GarsaVik.Model.Trade;
using Client.Contracts;
using Common.UI;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Model.MarketData;
using Model;
using Model.Client;
using NLog;
using Cursors = System.Windows.Forms.Cursors;

namespace Client.Chart
{
    /// <summary>
    /// In the debugger each instance shows its Name: the tick-chart resource string in tick mode,
    /// otherwise the chart model's title.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public sealed class DatabaseToken: ViewModelBase, IChartViewModel
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        private readonly Period defaultPeriod = Period.H1;
        /// <summary>
        /// Everything drawn on the chart, in order. The order matters: CurrentTool reads the last
        /// entry, AddChartItem can insert just before Rates, and ExtractView swaps two entries.
        /// Every collection change marks the Tools and SelectedTools caches stale through
        /// ListActivator.
        /// </summary>
        private readonly SyncObservableCollection<IChartItem> _itemsInternal = new SyncObservableCollection<IChartItem>();
        /// <summary>
        /// Recent chart events. NavigatePath trims the front of the list, while SplitDevice appends
        /// to it directly.
        /// </summary>
        private readonly List<ChartLogEntry> _logs = new List<ChartLogEntry>();
        private readonly IEventManager _messageServiceClient;
        private readonly ISystemLog _globalAppService;
        private readonly IInstrumentHistory _chartClient;
        /// <summary>
        /// Set when a subscription-needed message arrives outside SetInstrument, and cleared at the
        /// start of SetInstrument. While it is set, a quote for this instrument makes
        /// ConnectOutline log success and redraw. Nothing else clears it, so it stays set until the
        /// next SetInstrument call.
        /// </summary>
        private bool _instrumentSubscriptionNeeded;
        /// <summary>
        /// True only while SetInstrument hands the new instrument to the model, so BuildPackage
        /// ignores subscription-needed messages raised by the switch itself.
        /// </summary>
        private bool _isSettingInstrument;
        /// <summary>
        /// While true, FreeAction and DeployPartition skip recording undo states. Batch operations
        /// set it so that they record one state for the whole batch (DeleteSelectedTools), or none
        /// at all (ReloadToolsFromSnapshots, which replays states that are already stored).
        /// </summary>
        private bool _actionDo;
        private readonly IIndicatorsVmManager _indicatorsVmManager;
        private readonly TradeViewModelBase _tradeVm;
        private readonly IClientTradeProcessor _chartPropertyManager;
        private readonly IUserSettingsProvider _userSettingsProvider;
        /// <summary>
        /// Read only through CurrentToolIndex, which hands out the current value and then
        /// increments it.
        /// </summary>
        private int _currentToolIndex;
        private readonly ObservableCollection<ChartRenderSection> _sections = new ObservableCollection<ChartRenderSection>();
        private string _subtitleForTitle = "";
        private string _fullTitle = "";
        private string _testedSymbolForTitle = "";
        private IProgramManagementContext _programManagementContext;
        private IChartManager _chartManagerInstance;
        private readonly IAnalyseContext _analyseContext;
        private readonly IChart _chart;
        private readonly INotifyPropertyChanged _chartManager;
        private readonly FileScope _eventTracking;
        private readonly NodeDesigner _rates;
        private readonly MenuSet _tickChart;
        private readonly DirectoryDictionary _inputForm;
        private readonly StoreToken _chartInformationEditor;
        private readonly ImageEventArgs _chartItem;
        private readonly ConditionCollection _combinedChartItem;
        private Instrument _instrument;
        private ClientDictionary _klineHostView;
        private ControlResolver _askBidChartItem;
        /// <summary>
        /// Guards ViewDomain so that a second ask/bid item is not added while one is shown.
        /// </summary>
        private bool _askBidChartItemVisible;
        /// <summary>
        /// The style's price line style as it was before ViewDomain switched it to the ask or bid
        /// style; it is put back when the ask/bid item is removed.
        /// </summary>
        private LineStyle _priceLineSyleReserved;
        /// <summary>
        /// The colours of these two styles are set in the full constructor. The tick constructor
        /// leaves them at their defaults.
        /// </summary>
        private readonly LineStyle _bidPriceLineStyle = new LineStyle();
        private readonly LineStyle _askPriceLineStyle = new LineStyle();
        private ChartPositionInfo _historyPositionInfo;
        private ChartPositionInfo _activePositionInfo;
        private IChartStyle _style;
        private IChartViewProperties _viewProperties;
        private bool showPriceLine;
        private PositionParameter positionParameter;
        private bool _isTickChartMode;
        private bool _isCreatingPicture;
        private IRenderItem indicatorSectionRenderHeader;
        private IRenderItem renderItemMain;
        private IRenderItem renderItemHAxis;
        private IRenderItem renderItemVAxis;
        private IRenderItem renderItemHeader;
        private IRenderItem renderTradeSystemsManagement;
        private ChartPositionInfo positionUnderMouse;
        private double priceUnderMouse;
        private IList<IDrawingTool> _removedTools;
        /// <summary>
        /// Dirty flags for the Tools and SelectedTools caches. Both start true, so the first read
        /// builds each cache, and ListActivator sets both again on any change to the item list.
        /// </summary>
        private bool _sessionChanged = true;
        private bool _wasSessionChangedBeforeStateChanged = true;
        /// <summary>
        /// Cache behind Tools. A rebuild assigns a new list instead of editing this one, so a list
        /// a caller got earlier does not change while items are added or removed.
        /// </summary>
        private List<IDrawingTool> _tools = new List<IDrawingTool>();
        /// <summary>
        /// Holds a deferred Where over the cached tools list and is enumerated again on each
        /// SelectedTools read. A tool whose Selected flag flips therefore shows up without the
        /// cache being invalidated.
        /// </summary>
        private IEnumerable<IDrawingTool> _selectedTools = new List<IDrawingTool>();
        private readonly ObservableCollection<IndicatorVm> _indicators = new ObservableCollection<IndicatorVm>();
        private IndicatorVm _selectedIndicator;
        private readonly ObservableCollection<TradeSystemVm> _tradeSystems = new ObservableCollection<TradeSystemVm>();
        private readonly ObservableChangeHelper<TradeSystemVm> _tradeSystemsHelper;
        /// <summary>
        /// Undo history of the drawing tools. Its ItemsChanged and ItemsUndone events both lead to
        /// ReloadToolsFromSnapshots.
        /// </summary>
        private readonly ChartToolsUndoRedoManager _toolsUndoRedoManager;
        public const int namesCount = 10;
        public const int syncObjectLength = 10;
        public const int generatorCount = 4;
        
        /// <summary>
        /// Shared setup for both public constructors: it watches the item list for cache
        /// invalidation and creates the undo manager with its two reload handlers.
        /// </summary>
        private DatabaseToken()
        {
            _itemsInternal.CollectionChanged += ListActivator;
            _toolsUndoRedoManager = new ChartToolsUndoRedoManager();
            _toolsUndoRedoManager.ItemsChanged += BatchBuildFile;
            _toolsUndoRedoManager.ItemsUndone += OnToolsUndone;
        }
        
        /// <summary>
        /// Builds a bar chart over an existing chart model. The order below matters: Style is read
        /// for the bid colour, Indicators must exist before BuildForm creates their sections, and
        /// the render items must exist before the first AddChartItem, which subscribes to them.
        /// </summary>
        public DatabaseToken(IEventManager messageServiceClient, ISystemLog globalAppService, IChart chart, IChartStyle style, IChartManager chartManager, IIndicatorsVmManager indicatorsVmManager, TradeViewModelBase tradeVm, IClientTradeProcessor chartPropertyManager, IChartViewProperties previousChart, IAnalyseContext analyseContext, IProgramManagementContext programManagementContext, IUserSettingsProvider userSettingsProvider): this()
        {
            _messageServiceClient = messageServiceClient;
            _globalAppService = globalAppService;
            _indicatorsVmManager = indicatorsVmManager;
            _tradeVm = tradeVm;
            _chartPropertyManager = chartPropertyManager;
            _analyseContext = analyseContext;
            ProgramManagementContext = programManagementContext;
            _chart = chart;
            _userSettingsProvider = userSettingsProvider;
            // _chartItem is still null here, so the Instrument setter does not pass the instrument
            // on to the trade item, and TradeSystems is still empty.
            Instrument = _chart.Instrument;
            ChartManager = chartManager;
            // Changes on this item raise HideTitle through TestActivator.
            _inputForm = new DirectoryDictionary(this);
            _inputForm.PropertyChanged += TestActivator;
            Style = style;
            _rates = new NodeDesigner(this){Model = this, BarSeries = chart.BarSeries};
            _eventTracking = new FileScope(){Model = this};
            _chartInformationEditor = new StoreToken(this, _chart, _sections);
            // The bid line colour depends on whether the style's colour scheme is Dark; the ask
            // colour is requested with a fixed true second argument.
            _bidPriceLineStyle.Color = ControlResolver.FindBookmark(true, Style.ColorSchemeName == ThemeManager.ColorSchemeName.Dark);
            _askPriceLineStyle.Color = ControlResolver.FindBookmark(false, true);
            // Wraps each indicator already on the model in an IndicatorVm and numbers repeats of
            // the same indicator, as OnIndicatorsChanged does for later additions.
            OnIndicatorsChanged(_chart.Indicators);
            // Restores the model's selected indicator by reference. The setter writes the value
            // back to _chart.SelectedIndicator, which is already assigned.
            if (_chart.SelectedIndicator != null)
            {
                foreach (var indicator in Indicators)
                {
                    if (indicator.IndicatorModel == _chart.SelectedIndicator)
                    {
                        SelectedIndicator = indicator;
                        break;
                    }
                }
            }
            // Falls back to the first indicator when the model had none selected or none of the
            // wrappers matched it.
            if (Indicators.Count > 0)
            {
                if (SelectedIndicator == null)
                {
                    SelectedIndicator = Indicators.ElementAt(0);
                }
            }
            // Creates a render section for each separate-window section id used by the indicators
            // just wrapped.
            BuildForm();
            // The horizontal and vertical axis items keep a reference to the main render item
            // through RenderFrameMain.
            var mainRenderItem = new DriveInfo(this);
            RenderItemMain = mainRenderItem;
            RenderItemHAxis = new QueueSettings(this){RenderFrameMain = mainRenderItem};
            RenderItemVAxis = new SymbolQueue(this){RenderFrameMain = mainRenderItem};
            RenderItemHeader = new DeviceFactory(this);
            RenderTradeSystemsManagement = new AssistantStack(this);
            // The item order set here is _eventTracking, then the combined trade item (only with
            // trade), rates, input form, information editor, and last the trade item (only with
            // trade). Inserts before Rates in AddChartItem depend on this order.
            AddChartItem(_eventTracking);
            // The position overlay exists only when a trade view model is given. Otherwise
            // _chartItem and _combinedChartItem stay null, and the members that use them check for
            // that.
            if (_tradeVm != null)
            {
                _chartItem = new ImageEventArgs(messageServiceClient, this, chartPropertyManager, analyseContext);
                // One event builds the position info shown under the mouse (AddImage); the other
                // only raises a PositionUnderMouse change (PrintQueue).
                _chartItem.VisaulPositionChanged += AddImage;
                _chartItem.VisualPositionChanged += PrintQueue;
                // Loads the overlay for the chart's instrument and period. SetInstrument repeats
                // this call after each switch.
                _chartItem.SortPlugin(_chart.InstrumentId, _chart.Period);
                _combinedChartItem = new ConditionCollection(_chartItem);
                AddChartItem(_combinedChartItem);
            }
            AddChartItem(_rates);
            AddChartItem(_inputForm);
            AddChartItem(_chartInformationEditor);
            if (_tradeVm != null) AddChartItem(_chartItem);
            // From here on, tools added to or removed from the model become or stop being chart
            // items through these handlers.
            _chart.ToolAdded += DeployPartition;
            _chart.ToolRemoved += FreeAction;
            // Creates items directly for the tools already stored on the model and seeds the undo
            // history with them.
            ConnectForm();
            // Chart-specific messages are filtered by _chart.Id. Quote, account and position
            // messages are received for all charts, and the handlers filter them themselves.
            messageServiceClient.ShowPane<InstrumentSubscriptionNeededMessage>(_chart.Id, BuildPackage);
            messageServiceClient.ShowPane<BarRangeChangedEvent>(_chart.Id, OpenRegistry);
            messageServiceClient.ShowPane<InstrumentSubscriptionStoppedMessage>(_chart.Id, DisposeDirectory);
            messageServiceClient.ShowPane<QuoteChangedEvent<Instrument>>(ConnectOutline);
            messageServiceClient.ShowPane<AccountLoggedInEvent>(IncreaseRegistry);
            messageServiceClient.ShowPane<AccountLoggedOutEvent>(ReplaceDatabase);
            messageServiceClient.ShowPane<PositionUpdatedEvent>(DetachAspect);
            messageServiceClient.ShowPane<IndicatorsAddedMessage>(_chart.Id, AddFunction);
            messageServiceClient.ShowPane<IndicatorsRemovedMessage>(_chart.Id, UnregisterComponent);
            messageServiceClient.ShowPane<TradeSystemsChangedMessage>(_chart.Id, ShowDatabase);
            // Collection changes of TradeSystems go to OrderSymbol, and property changes of its
            // items go to ViewFunction. Both end in CloneNetwork, which rebuilds the trade-system
            // part of the title.
            _tradeSystemsHelper = new ObservableChangeHelper<TradeSystemVm>(TradeSystems, OrderSymbol, ViewFunction);
            // ShowPlugin is attached only when the chart manager raises property changes.
            _chartManager = ChartManager as INotifyPropertyChanged;
            if (_chartManager != null)
            {
                _chartManager.PropertyChanged += ShowPlugin;
            }
            // A clone passes the previous chart's view properties; otherwise defaults are used. If
            // ShowAskBidPrice is true, the setter adds the ask/bid item here.
            ViewProperties = previousChart ?? new XmlFileEventArgs();
            ViewProperties.PropertyChanged += BatchBuild;
            // Pushes the view flags into the position and stop-loss overlays.
            SaveControl();
            RatesProperties.RatesDrawStyle = ViewProperties.RatesDrawStyle;
            // Builds the indicator subtitle used in Title.
            ProcessGroup();
        }
        
        /// <summary>
        /// Builds a tick chart with no IChart. _chart stays null, and ChartId, InstrumentId, Period
        /// and PriceType fall back to defaults in this mode. Only the event-tracking item and the
        /// tick item are added.
        /// </summary>
        public DatabaseToken(IEventManager messageServiceClient, IChartStyle style, IInstrumentHistory chart): this()
        {
            IsTickChartMode = true;
            _inputForm = new DirectoryDictionary(this);
            _inputForm.PropertyChanged += TestActivator;
            Instrument = chart.Instrument;
            Style = style;
            _tickChart = new MenuSet(chart, this);
            var mainRenderItem = new DriveInfo(this);
            RenderItemMain = mainRenderItem;
            RenderItemHAxis = new QueueSettings(this){RenderFrameMain = mainRenderItem };
            RenderItemVAxis = new SymbolQueue(this){RenderFrameMain = mainRenderItem };
            RenderItemHeader = new DeviceFactory(this);
            RenderTradeSystemsManagement = new AssistantStack(this);
            _eventTracking = new FileScope(){Model = this};
            AddChartItem(_eventTracking);
            AddChartItem(_tickChart);
            ViewProperties = new XmlFileEventArgs();
            _messageServiceClient = messageServiceClient;
            _chartClient = chart;
            // The tick chart listens only to quotes, and OnDispose removes just this one
            // subscription in tick mode.
            _messageServiceClient.ShowPane<QuoteChangedEvent<Instrument>>(ConnectOutline);
        }
        
        /// <summary>
        /// Raised only by Refresh(true), after the main render item has been told to redraw.
        /// </summary>
        public event Action OnForceRefresh;
        
        /// <summary>
        /// Each read returns the current value and then increments it: three reads give 0, 1 and 2.
        /// Tools read later get a higher OrderIndex.
        /// </summary>
        private int CurrentToolIndex { get { return _currentToolIndex++; } }
        
        /// <summary>
        /// Without a trade overlay the default cursor is used.
        /// </summary>
        public Cursor Cursor => _chartItem == null ? Cursors.Default : _chartItem.Cursor;
        
        public ObservableCollection<ChartRenderSection> RenderSections => _sections;
        
        /// <summary>
        /// In tick mode this is Guid.Empty, because there is no chart model.
        /// </summary>
        public Guid ChartId => IsTickChartMode ? default(Guid) : _chart.Id;
        
        public Guid InstrumentId => IsTickChartMode ? default(Guid) : _chart.InstrumentId;
        
        /// <summary>
        /// Compares by reference with the manager's active chart.
        /// </summary>
        public bool IsActive => ChartManager != null && ChartManager.ActiveChart == this;
        
        internal bool ShowPriceLine
        {
            get 
            { 
                return showPriceLine;
            }
            private set
            {
                showPriceLine = value;
            }
        }
        
        internal PositionParameter PositionParameter
        {
            get 
            { 
                return positionParameter;
            }
            private set
            {
                positionParameter = value;
            }
        }
        
        public NodeDesigner Rates => _rates;

        public IEventManager EventManager => _messageServiceClient;

        /// <summary>
        /// Casts the rates body renderer to ClientSite, so it needs the rates item that only the
        /// full constructor creates.
        /// </summary>
        public bool WasBarsLoaded => ((ClientSite)_rates.BodyRenderer).WasBarsLoaded; 

        internal ImageEventArgs TradeChartItem => _chartItem; 

        internal IList<ChartLogEntry> Log => _logs; 
        
        public TradeViewModelBase TradeVm => _tradeVm; 
        
        public IChart ChartModel => _chart; 
        
        /// <summary>
        /// The setter rejects an IndicatorVm that is not in Indicators, accepts null, and mirrors
        /// the choice into the chart model.
        /// </summary>
        public IndicatorVm SelectedIndicator
        {
            get
            {
                return _selectedIndicator;
            }
            set
            {
                if (value != null && !Indicators.Contains(value))
                {
                    throw new ApplicationException("Trying to set SelectedIndicator which references inexistent IndicatorVm");
                }
                _selectedIndicator = value;
                if (ChartModel != null)
                {
                    ChartModel.SelectedIndicator = _selectedIndicator != null ? _selectedIndicator.IndicatorModel : null;
                }
                OnPropertyChanged("SelectedIndicator");
            }
        }
        
        public bool IsTickChartMode
        {
            get
            {
                return _isTickChartMode;
            }
            private set
            {
                _isTickChartMode = value;
            }
        }

        /// <summary>
        /// When true at dispose time, the ChartClosed log entry is skipped once and the flag is
        /// reset.
        /// </summary>
        public bool IsSavePictureDialog 
        {
            get
            {
                return _isCreatingPicture;
            }
            set
            {
                _isCreatingPicture = value;
            }
        }

        public IChartStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                // Equal styles raise no change notification.
                if (Equals(_style, value)) return;
                _style = value;
                OnPropertyChanged("Style");
            }
        }

        public IRenderItem IndicatorSectionRenderHeader
        {
            get
            {
                return indicatorSectionRenderHeader;
            }
            private set
            {
                indicatorSectionRenderHeader = value;
            }
        }

        public IRenderItem RenderItemMain
        {
            get
            {
                return renderItemMain;
            }
            private set
            {
                renderItemMain = value;
            }
        }

        public IRenderItem RenderItemHAxis
        {
            get
            {
                return renderItemHAxis;
            }
            private set
            {
                renderItemHAxis = value;
            }
        }

        public IRenderItem RenderItemVAxis
        {
            get
            { 
                return renderItemVAxis;
            }
            private set
            {
                renderItemVAxis = value;
            }
        }
        
        public IRenderItem RenderItemHeader
        {
            get
            {
                return renderItemHeader;
            }
            private set
            {
                renderItemHeader = value;
            }
        }

        public IRenderItem RenderTradeSystemsManagement
        {
            get
            {
                return renderTradeSystemsManagement;
            }
            private set
            {
                renderTradeSystemsManagement = value;
            }
        }

        public ChartPositionInfo PositionUnderMouse
        {
            get
            {
                return positionUnderMouse;
            }
            private set
            {
                positionUnderMouse = value;
            }
        }
        
        public double PriceUnderMouse
        {
            get
            {
                return priceUnderMouse;
            }
            private set
            {
                priceUnderMouse = value;
            }
        }
        
        /// <summary>
        /// Null when there is no trade overlay.
        /// </summary>
        internal ChartPositionInfo VisualPosition
        {
            get
            {
                return _chartItem != null
                    ? _chartItem.VisualPosition
                    : null;
            }
        }
        
        /// <summary>
        /// Returns null in tick mode, when the mouse is over no bar, or when the bar there is
        /// empty.
        /// </summary>
        public Bar BarUnderMouse
        {
            get
            {
                if (_rates != null)
                {
                    var bar = ((ClientSite)_rates.BodyRenderer).BarUnderMouse;
                    if (bar != null && !bar.IsEmpty)
                    {
                        return bar;
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// If the last chart item is a DeploymentSet, its tool is the current one; otherwise the
        /// tool from the input form is used.
        /// </summary>
        public IDrawingTool CurrentTool
        {
            get
            {
                var toolItem = _itemsInternal.Count > 0 ? _itemsInternal[_itemsInternal.Count - 1] as DeploymentSet : null;
                return toolItem != null
                            ? toolItem.Tool
                            : _inputForm.Tool;
            }
        }
        
        /// <summary>
        /// Rebuilt from the item list only after a change. For example, items [tracking, rates,
        /// line A, line B] give [A, B]. If no item is an IDrawingTool, the result is an empty list.
        /// </summary>
        public List<IDrawingTool> Tools
        {
            get
            {
                if (_sessionChanged)
                {
                    _tools = new List<IDrawingTool>();

                    var items = _itemsInternal.ToList();
                    if (items.Any(item => item is IDrawingTool))
                    {
                        _tools = items.Where(item => item is IDrawingTool).Cast<IDrawingTool>().ToList();
                    }
                    
                    _sessionChanged = false;
                }

                return _tools;
            }
        }

        /// <summary>
        /// The filter runs again on each read, and each call returns a new list, so callers may
        /// change the result freely.
        /// </summary>
        public List<IDrawingTool> SelectedTools
        {
            get
            {
                if (_wasSessionChangedBeforeStateChanged)
                {
                    _selectedTools = Tools.Where(tool => tool.Selected);
                    _wasSessionChangedBeforeStateChanged = false;
                }
                return _selectedTools.ToList();
            }
        }
        
        public ObservableCollection<IndicatorVm> Indicators
        {
            get { return _indicators; }
        }
        
        public ObservableCollection<TradeSystemVm> TradeSystems
        {
            get { return _tradeSystems; }
        }
        
        /// <summary>
        /// In tick mode there is no chart model, and M1 is reported.
        /// </summary>
        public Period Period
        {
            get
            {
                return _chart == null ? Period.M1: _chart.Period;
            }
        }
        
        public PriceType PriceType
        {
            get
            {
                return _chart == null ? PriceType.Bid : _chart.PriceType;
            }
        }
        
        /// <summary>
        /// Passes a new instrument on to the trade overlay and to every TradeSystemExVm, together
        /// with the current Period. Trade systems are not updated when the instrument is null.
        /// </summary>
        public Instrument Instrument
        {
            get { return _instrument; }
            private set
            {
                _instrument = value;
                if (_tradeVm != null && _chartItem != null)
                {
                    _chartItem.Instrument = _instrument;
                }
                foreach (var ts in TradeSystems)
                {
                    var tsEx = ts as TradeSystemExVm;
                    if (tsEx != null)
                    {
                        if (Instrument != null)
                        {
                            tsEx.SetInstrument(Instrument.Id, Period);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null in tick mode, where no rates item exists.
        /// </summary>
        public IRatesProperties RatesProperties
        {
            get
            {
                return _rates == null ? null : _rates.Properties;
            }
        }
        
        /// <summary>
        /// The setter adds the ask/bid item when ShowAskBidPrice is true but does not remove it
        /// when false. Subscribing to the properties' PropertyChanged is done by the constructor,
        /// not here.
        /// </summary>
        public IChartViewProperties ViewProperties
        {
            get 
            { 
                return _viewProperties;
            }
            set
            {
                _viewProperties = value;
                if (_viewProperties != null)
                {
                    if (_viewProperties.ShowAskBidPrice)
                    {
                        ViewDomain(_viewProperties.ShowAskBidPrice);
                    }
                }
            }
        }

        public IProgramManagementContext ProgramManagementContext
        {
            get { return _programManagementContext; }
            private set
            {
                _programManagementContext = value;
            }
        }
        
        /// <summary>
        /// Of the trade systems' property changes, only FullTitle changes the chart title.
        /// </summary>
        private void ViewFunction(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FullTitle")
            {
                CloneNetwork();
            }
        }

        private void OrderSymbol(object sender, NotifyCollectionChangedEventArgs e)
        {
            CloneNetwork();
        }
        
        /// <summary>
        /// Any add, remove, move or replace in the item list makes the next Tools and SelectedTools
        /// reads rebuild their caches.
        /// </summary>
        private void ListActivator(object sender, NotifyCollectionChangedEventArgs e)
        {
            _sessionChanged = true;
            _wasSessionChangedBeforeStateChanged = true;
        }

        private void PrintQueue(object sender, EventArgs e)
        {
            OnPropertyChanged("PositionUnderMouse");
        }

        public IChartManager ChartManager
        {
            get { return _chartManagerInstance; }
            private set
            {
                _chartManagerInstance = value;
            }
        }

        public IIndicatorsVmManager IndicatorsManager
        {
            get
            {
                return _indicatorsVmManager;
            }
        }

        #region Title
        
        /// <summary>
        /// Tick charts use a fixed localized name; bar charts use the model's title.
        /// </summary>
        public string Name { get { return IsTickChartMode ? GarsaVik.Client.Chart.ResourcesLocalization.Resources.Chart_TickChart : _chart.Title; } }
        
        /// <summary>
        /// In the tester the title set by SetTestingTitle is used. Otherwise the title is Name,
        /// then the trade-system part, then " / " and the indicator subtitle. For example, Name N,
        /// no trade systems and main-chart indicators A and B give "N / A + B".
        /// </summary>
        public string Title 
        { 
            get
            {
                return _chartPropertyManager is ITesterTradeProcessor ? _testedSymbolForTitle : string.Concat(Name, _fullTitle, " / ", _subtitleForTitle);
            } 
        }
        #endregion  
        #region Template
        
        /// <summary>
        /// The getter reads Instrument.Id, so an instrument must be set. DataShift stores
        /// EndMarkerPos times 1000, cut to an int: 0.1237 becomes 123, and the setter reads it back
        /// as 0.123. Indicator states are collected only when a chart model exists.
        /// </summary>
        public ChartTemplate Template
        {
            get
            {
                var template = new ChartTemplate
                {
                    Symbol = Instrument.Id,
                    SymbolString = Instrument.Name,
                    Timeframe = Period,
                    Tools = FormatCommand(),
                    RatesStyle = (int)ViewProperties.RatesDrawStyle,
                    GridStyle = ViewProperties.GridStyle,
                    ScaleX = ViewProperties.ScaleX,
                    Autoscale = ViewProperties.Autoscale,
                    Autoscroll = ViewProperties.Autoscroll,
                    IsEndShift = ViewProperties.EndShift,
                    DataShift = (int)(ViewProperties.EndMarkerPos * 1000),
                    IsShowDays = ViewProperties.ShowDays,
                    IsShowVolumes = ViewProperties.ShowVolumes,
                    IsShowiPammStoploss = ViewProperties.ShowIPammStoploss,
                    IsShowAskBidPrice = ViewProperties.ShowAskBidPrice,
                    Indicaotrs = _chart == null ? null : Indicators.Select(i => ((IStateful<IndicatorState>)i.IndicatorModel).GetState()).ToArray()
                };

                return template;
            }
            set
            {
                var template = value;
                // Without a timeframe in the template, the current period is kept.
                var period = template.Timeframe ?? Period;
                // A template for another symbol switches the instrument, using the template
                // period. SetTimeframe below then finds Period already equal and skips.
                if (template.Symbol != null && (Instrument == null || template.Symbol.Value != Instrument.Id))
                {
                    SetInstrument(template.Symbol.Value, period);
                    _chart.SetTitle(template.SymbolString, period);
                    OnUnsafePropertyChanged("ViewProperties");
                }
                if (template.Timeframe != null && template.Timeframe.Value != Period)
                {
                    SetTimeframe(period);
                }
                ViewProperties.RatesDrawStyle = (RatesDrawStyle) template.RatesStyle;
                // A ScaleX of exactly zero means the view resets its scale through its state. This
                // path requires ViewProperties to be an ActionTree.
                if (Math.Abs(template.ScaleX - 0.0) < double.Epsilon)
                {
                    ((ActionTree)ViewProperties).State.View.SetScale();
                }
                else
                {
                    ViewProperties.ScaleX = template.ScaleX;
                }
                ViewProperties.Autoscale = template.Autoscale;
                ViewProperties.Autoscroll = template.Autoscroll;
                ViewProperties.EndShift = template.IsEndShift;
                ViewProperties.EndMarkerPos = template.DataShift / 1000.0;
                ViewProperties.GridStyle = template.GridStyle;
                ViewProperties.ShowDays = template.IsShowDays;
                ViewProperties.ShowVolumes = template.IsShowVolumes;
                ViewProperties.ShowAskBidPrice = template.IsShowAskBidPrice;
                ViewProperties.ShowIPammStoploss = template.IsShowiPammStoploss;
                // Indicators are replaced through the chart model, which reports them back through
                // the indicator messages. Tools are replaced through CheckOptions.
                if (template.Indicaotrs != null)
                {
                    SetIndicators(template.Indicaotrs);
                }
                if (template.Tools != null)
                {
                    CheckOptions(template.Tools);
                }
                // An empty property name tells bindings that every property may have changed.
                OnPropertyChanged(string.Empty);
            }
        }
        
        /// <summary>
        /// Replaces all drawing tools with the given states. Each removal goes through FreeAction
        /// and each addition through DeployPartition. _actionDo is not set here, so each of these
        /// steps records its own undo state.
        /// </summary>
        private void CheckOptions(IEnumerable<ChartToolState> toolStates)
        {
            var oldTools = Tools.ToList();
            foreach (var tool in oldTools)
            {
                // Only tools still in the item list are removed from the model; oldTools is a
                // copy, because removals rebuild Tools.
                if (_itemsInternal.Contains(tool))
                {
                    ChartModel.RemoveTool(tool.ChartTool);
                }
            }
            foreach (var toolState in toolStates)
            {
                // Each state becomes a new chart tool with a fresh id. The wrapper returned by
                // FormatDomain is used only to reach that chart tool. The item that stays on the
                // chart is created by DeployPartition, the ToolAdded handler.
                var connectionQueue = FormatDomain(new MenuItemLoaderFunctionType(DomainEntity.CheckNode(), toolState));
                ChartModel.AddTool(connectionQueue.ChartTool);
            }
            // Tools that come back selected are drawn again in their selected form.
            foreach (var tool in Tools)
            {
                if (tool.Selected)
                {
                    tool.ViewPath();
                }
            }
        }
        /// <summary>
        /// Returns one state per tool, in Tools order. Each ChartTool must implement
        /// IStateful&lt;ChartToolState&gt;, or the cast throws.
        /// </summary>
        private ChartToolState[] FormatCommand()
        {
            var tools = Tools.ToArray();
            var result = new ChartToolState[tools.Length];
            for (int i = 0; i < result.Length; i++)
            {
                var tool = tools[i].ChartTool;
                result[i] = ((IStateful<ChartToolState>)tool).GetState();
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Copies the overlay visibility flags from ViewProperties. Overlays that do not exist (no
        /// trade view model, or no stop-loss item) are skipped.
        /// </summary>
        private void SaveControl()
        {
            if (_klineHostView != null)
            {
                _klineHostView.Show = ViewProperties.ShowIPammStoploss;
            }
            if (_chartItem != null)
            {
                _chartItem.ShowOpenPositions = ViewProperties.ShowPositions;
                _chartItem.Show = ViewProperties.ShowPositionsHistory;
                _chartItem.ShowAtsPositions = ViewProperties.ShowTradeSystemsPositions;
            }
        }
        /// <summary>
        /// Has no effect in tick mode. The model passes the new indicators back through the
        /// indicator messages.
        /// </summary>
        public void SetIndicators(IndicatorState[] indicators)
        {
            if (_chart != null)
            {
                _chart.SetIndicators(indicators, _indicatorsVmManager.Model);
            }
        }
        /// <summary>
        /// A tick chart takes the instrument's processor from the chart manager and hands it to the
        /// tick item. A bar chart keeps the period of the rates item.
        /// </summary>
        public void SetInstrument(Guid instrumentId)
        {
            if (IsTickChartMode)
            {
                var instrumentProcessor = ChartManager.GetInstrumentProcessor(instrumentId);
                _tickChart.BuildXmlFile(instrumentProcessor);
                Instrument = instrumentProcessor.Instrument;
            }
            else
            {
                SetInstrument(instrumentId, _rates.Period);
            }
        }
        /// <summary>
        /// Keeps the instrument and changes only the period. This requires a chart model, as in all
        /// the three-argument overloads.
        /// </summary>
        public void SetTimeframe(Period period)
        {
            SetInstrument(_chart.InstrumentId, period);
        }
        /// <summary>
        /// Keeps the instrument and the period and changes only which price the chart uses.
        /// </summary>
        public void SetPriceType(PriceType priceType)
        {
            SetInstrument(_chart.InstrumentId, _chart.Period, priceType);
        }
        /// <summary>
        /// Builds the tester title from the indicator subtitle as it is at this moment. It also
        /// asks for one delayed forced redraw, made by EnableToolbox, on the next
        /// CurrentOrderWatchRange change of the rates model.
        /// </summary>
        public void SetTestingTitle(string title)
        {
            _testedSymbolForTitle = string.Concat(title, " / ", _subtitleForTitle);
            
            if (_rates != null)
            {
                if (_rates.Model != null)
                {
                    _rates.Model.PropertyChanged += EnableToolbox; 
                }
            }
        }

        /// <summary>
        /// Detaches itself on the first matching change. The forced refresh then runs 250 ms later
        /// in a task continuation, not inside this handler.
        /// </summary>
        private void EnableToolbox(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentOrderWatchRange")
            {
                if (_rates != null && _rates.Model != null)
                {
                    _rates.Model.PropertyChanged -= EnableToolbox;
                }
                Task.Delay(250).ContinueWith(t => Refresh(true));
            }
        }
        /// <summary>
        /// Keeps the model's current price type.
        /// </summary>
        public void SetInstrument(Guid instrumentId, Period period)
        {
            SetInstrument(instrumentId, period, _chart.PriceType);
        }

        /// <summary>
        /// Switches instrument, period and price type in the model, then brings tools, rates, the
        /// overlay, the title and the stop-loss item up to date.
        /// </summary>
        public void SetInstrument(Guid instrumentId, Period period, PriceType priceType)
        {
            // The flag set here blocks BuildPackage while the model is changing.
            _instrumentSubscriptionNeeded = false;
            _isSettingInstrument = true;
            // These flags compare against the model as it was, so they must be taken before
            // _chart.SetInstrument changes it.
            bool instrumentChanged = _chart.InstrumentId != instrumentId;
            bool periodChanged = _chart.Period != period;
            bool titleChanged = _chart.InstrumentId != instrumentId;
            _chart.SetInstrument(instrumentId, period, priceType);
            // The Instrument setter also updates the trade overlay and the trade systems.
            Instrument = _chart.Instrument;
            // Gives every drawing tool the new period and instrument.
            DisposeXmlFile();
            _isSettingInstrument = false;
            OnUnsafePropertyChanged("ViewProperties");
            if (_rates != null)
            {
                // Clears the bar selection with an empty range before the rates item is drawn
                // again.
                _rates.UnregisterSelection(IndexRange.Empty);
                _chartInformationEditor.FreeTreeNode();
                _rates.ViewPath();
            }
            if (_tradeVm != null && _chartItem != null)
            {
                // Reloads the overlay for the new instrument and period, and starts its current
                // price from the bid.
                _chartItem.SortPlugin(_chart.InstrumentId, _chart.Period);
                if (_chart.Instrument != null)
                {
                    _chartItem.CurrentPrice = _chart.Instrument.Bid.Price;
                }
            }
            Refresh();
            if (instrumentChanged && Instrument != null)
            {
                _globalAppService.WriteEvent(LogEvent.ChartInstrumentChanged, new object[] { Instrument.Name });
            }
            if (titleChanged || periodChanged)
            {
                OnPropertyChanged("Title");
            }
            if (periodChanged)
            {
                OnPropertyChanged("Period");
            }
            OnPropertyChanged("Template");
            OnPropertyChanged("PriceType");
            // Demo accounts get the minimum stop-loss item for the new instrument.
            if (_chartPropertyManager.Current != null)
            {
                if (_chartPropertyManager.Current.Category == AccountCategory.Demo)
                {
                    if (Instrument != null)
                    {
                        GeneratePlugin();
                    }
                }
            }
            if (ViewProperties != null)
            {
                // ViewDomain returns at once if the ask/bid item is already shown, so this only
                // adds it when it is missing.
                if (ViewProperties.ShowAskBidPrice)
                {
                    ViewDomain(ViewProperties.ShowAskBidPrice);
                }
            }
        }
        
        public void CreateTool(string toolType)
        {
            if (string.IsNullOrEmpty(toolType))
            {
                // An empty or null type name ends tool drawing mode. Names that do not resolve, or
                // resolve to a type that is not a IDrawingTool, are ignored without notice.
                _inputForm.CloseBitmap(null);
                return;                
            }
            // Type.GetType resolves a name without an assembly only in the calling assembly or
            // mscorlib. Other types need an assembly-qualified name. Activator.CreateInstance
            // needs a public parameterless constructor.
            var type = Type.GetType(toolType);
            if (type != null)
            {
                var queue = Activator.CreateInstance(type) as IDrawingTool;
                if (queue != null)
                {
                    _inputForm.CloseBitmap(queue);
                }
            }
        }

        /// <summary>
        /// Hands the indicator to the information editor.
        /// </summary>
        public void AnimateIndicator(IndicatorVm indicator)
        {
            _chartInformationEditor.DisableRegistry(indicator);
        }
        
        /// <summary>
        /// If there are more than 20 entries, the oldest is dropped before adding. For example,
        /// with 21 entries one is removed and one added, so the list stays at 21.
        /// </summary>
        internal void NavigatePath(string message)
        {
            const int maxLogNumber = 20;
            if (_logs.Count > maxLogNumber)
            {
                _logs.RemoveAt(0);
            }
            _logs.Add(new ChartLogEntry{Time = DateTime.Now, Message = message});
        }
        
        /// <summary>
        /// Bar charts take a scale from the chart period through ChartScaleConverter. Tick charts
        /// use 10, and a view model with neither item uses 1.
        /// </summary>
        internal double InsertNode()
        {
            if (_rates != null)
            {
                return ChartScaleConverter.ShowPane(_chart.Period);
            }
            if (_tickChart != null)
            {
                return 10;
            }
            return 1;
        }

        /// <summary>
        /// Raises a change for the given name through OnUnsafePropertyChanged. It is used for
        /// ShowProgress and TradeSystemsInText.
        /// </summary>
        internal void SearchStub(string message)
        {
            OnUnsafePropertyChanged(message);
        }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot cause a null call.
        /// </summary>
        internal void GenerateCondition()
        {
            var handler = RatesDataAppeneded;
            if (handler != null) handler(this, EventArgs.Empty);
        }        
        internal DateTime EditDomain(double x)
        {
            // x is in axis hours, as the bars are placed, and is read back with the chart period.
            return ChartScaleConverter.SearchStream(x, Period.Type);
        }

        /// <summary>
        /// Converts an axis position back to a bar index with the chart period, the reverse of how
        /// the bars are placed.
        /// </summary>
        internal int AddDialog(double x)
        {
            return ChartScaleConverter.ReduceAssistant(x, Period);
        }
        
        /// <summary>
        /// Returns DateTime.MinValue when the model has no bar series.
        /// </summary>
        internal DateTime CheckActivator(int i)
        {
            return _chart.BarSeries == null ? DateTime.MinValue : _chart.BarSeries.IndexToDateTime(i);
        }
        
        /// <summary>
        /// Used by AddChartItem to find the position of Rates.
        /// </summary>
        internal IList<IChartItem> ChartItems
        {
            get { return _itemsInternal.ToListSync; }
        }
        /// <summary>
        /// Builds the " #n" suffix used in log entries for repeats of an indicator, with n one
        /// above the highest CountNumber. For example, two existing copies numbered 1 and 2 give "
        /// #3", and no copies give null. It reads ChartManager.ActiveChart, not this chart.
        /// </summary>
        private string ListPlugin(IndicatorInfoVm indicatorInfo)
        {
            int count = ChartManager.ActiveChart.Indicators.Count(i => i.IndicatorModel.Info.Id == indicatorInfo.Id) + 1;
            if (count > 1) 
            {
                count = ChartManager.ActiveChart.Indicators.Where(i => i.IndicatorModel.Info.Id == indicatorInfo.Id).Max(i => i.CountNumber) + 1;
            }
            return count > 1 ? string.Format(" #{0}", count) : null;
        }

        /// <summary>
        /// Adds an indicator either to the main chart or to a separate window section. With
        /// showWindows it may ask the user where to put it, through a dialog; otherwise it applies
        /// the count limits and places it directly.
        /// </summary>
        public void AddIndicator(Guid indicatorId, Guid sectionId, bool showWindows)
        {
            IndicatorInfoVm indicatorInfoVm = _indicatorsVmManager.GetIndicator(indicatorId);
            // Main-chart indicators have an empty SectionId, separate-window ones have a section
            // id, and the last count is for the requested section. With an empty sectionId, the
            // last count equals the main-chart count.
            int chartIndicatorsCount = Indicators.Count(i => i.IndicatorModel.SectionId == Guid.Empty);
            int windowIndicatorsCount = Indicators.Count(i => i.IndicatorModel.SectionId != Guid.Empty);
            int sectionIndicatorsCount = Indicators.Count(i => i.IndicatorModel.SectionId == sectionId);
            bool createNewSection = false;
            var targetSectionId = sectionId;
            bool checkLimits = true;
            bool isMovAv = indicatorId == ProgramsManager.MovingAverageId;
            IndicatorLocation location = indicatorInfoVm.Model.Location;
            // The dialog is offered when the indicator may go in both places, or when it is
            // window-only and at least one window already exists.
            if (showWindows)
            {
                if (location.HasFlag(IndicatorLocation.Chart | IndicatorLocation.SeparateWindow) || (location == IndicatorLocation.SeparateWindow && windowIndicatorsCount > 0))
                {
                    var values = new List < Tuple < int, string, object >>();
                    // Choice 0 (main chart) is listed when the indicator can go on the chart and
                    // the requested section has fewer than 10 indicators.
                    if (sectionIndicatorsCount < 10)
                    {
                        if (location.HasFlag(IndicatorLocation.Chart))
                        {
                            values.Add(new Tuple < int, string, object > (0, GarsaVik.Client.Chart.ResourcesLocalization.Resources.SelectIndicatorSectionViewModel_FinanceChart, null));
                        }
                    }
                    // Groups the separate-window indicators by section id, in order of first
                    // appearance.
                    var sectionList = new Dictionary < Guid, List < IndicatorVm >> ();
                    List<IndicatorVm> sectionIndicator;
                    foreach (var ind in Indicators.Where(i => i.IndicatorModel.SectionId != Guid.Empty))
                    {
                        if (sectionList.TryGetValue(ind.IndicatorModel.SectionId, out sectionIndicator))
                        {
                            sectionIndicator.Add(ind);
                        }
                        else
                        {
                            var indList = new List<IndicatorVm>();
                            indList.Add(ind);
                            sectionIndicator = indList;
                            sectionList.Add(ind.IndicatorModel.SectionId, sectionIndicator);
                        }
                    }
                    // Choice 1 (new section) is listed only while there are fewer than 4 sections,
                    // and never for a moving average.
                    if (sectionList.Count < 4 && !isMovAv)
                    {
                        values.Add(new Tuple < int, string, object > (1, GarsaVik.Client.Chart.ResourcesLocalization.Resources.SelectIndicatorSectionViewModel_CreateNewSection, null));
                    }
                    // Choice 2 is listed for each section with fewer than 10 indicators, numbered
                    // from 1 and followed by its headers. For example, sections with RSI and with
                    // CCI and ATR are labelled as window 1 (RSI) and window 2 (CCI, ATR).
                    int x = 0;
                    foreach (var section in sectionList)
                    {
                        ++x;
                        var sectionIndicators = section.Value;
                        if (sectionIndicators.Count < 10)
                        {
                            string formatSectionName = String.Format(GarsaVik.Client.Chart.ResourcesLocalization.Resources.SelectIndicatorSectionViewModel_WindowIndicator, x);

                            if (sectionIndicators.Count > 0)
                            {
                                formatSectionName = string.Concat(formatSectionName , " (", string.Join(", ", sectionIndicators.Select(i => i.Header).ToList()), ")");
                            }
                          
                            values.Add(new Tuple<int, string, object>(2, formatSectionName, section.Key));
                        }
                    }
                    // When no choice is left, the user gets a warning and nothing is added.
                    if (values.Count == 0)
                    {
                        ((ActivityResolverClientScope)SolutionOptionsClientScope.ClearSymbol (GarsaVik.Client.Chart.ResourcesLocalization.Resources.ChartViewModel_SectionIndicatorsCountWarning, 
                                                              MessageType.Warning, false))
                                                                .OpenQueue();
                        return;
                    }

                    // Checks whether the first indicator's Header is one of four fixed strings.
                    bool isOscillatorFirst = Indicators.Count > 0 && new[]{"*StochasticOscillator", "*RelativeStrengthIndex", "*CommodityChannelIndex", "*WilliamsPercentRange"}.Contains(Indicators.First().Header);

                    // In this case no dialog is shown. The location becomes Chart only when every
                    // indicator is a MovingAverage; otherwise the indicator's own location is
                    // kept.
                    if (isMovAv && isOscillatorFirst)
                    {
                        if (Indicators.Count == 0 || Indicators.All(i => i.IndicatorModel.GetType() == typeof(MovingAverage)))
                        {
                            location = IndicatorLocation.Chart;
                        }
                    }
                    else
                    {
                        // The first option is preselected. A dialog result of false or null
                        // cancels the whole add.
                        var selectIndicatorSectionDialog = new SelectIndicatorSectionDialog(values)
                        {
                            SelectedItem = values[0]
                        };
                        var result = selectIndicatorSectionDialog.ClearSymbol();
                        if (result ?? false)
                        {
                            switch (selectIndicatorSectionDialog.SelectedItem.Item1)
                            {
                                case 0:
                                    location = IndicatorLocation.Chart;
                                    break;
                                case 1:
                                    location = IndicatorLocation.SeparateWindow;
                                    createNewSection = true;
                                    break;
                                case 2:
                                    location = IndicatorLocation.SeparateWindow;
                                    targetSectionId = (Guid) selectIndicatorSectionDialog.SelectedItem.Item3;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    // The dialog only listed choices that were within the limits, so the limit
                    // checks further down are skipped.
                    checkLimits = false;
                }
            }

            // The main chart holds at most 10 indicators. The warning is shown only in interactive
            // mode. A TypeLoadException while creating the indicator is logged and the add is
            // dropped.
            if (location == IndicatorLocation.Chart)
            {
                if (chartIndicatorsCount >= 10)
                {
                    if (showWindows)
                    {
                        ((ActivityResolverClientScope)SolutionOptionsClientScope.ClearSymbol (string.Format(GarsaVik.Client.Chart.ResourcesLocalization.Resources.ChartViewModel_IndicatorsCountWarning, _chart.Title, 10), 
                                                              MessageType.Warning, false))
                                                                .OpenQueue();
                    }
                    return;
                }

                _globalAppService.WriteEvent(LogEvent.IndicatorAdded, new object[]{string.Concat(indicatorInfoVm.Model.Name, ListPlugin(indicatorInfoVm)), ChartManager.ActiveChart.ChartModel.Instrument.Name, ChartManager.ActiveChart.ChartModel.Period });
                try
                {   
                    _chart.AddIndicator(_indicatorsVmManager.Model.Create(indicatorInfoVm.Model.Id, _chart.BarSeries, _chart), false);
                }
                catch (TypeLoadException ex)
                {
                    _globalAppService.WriteEvent(LogEvent.IndicatorAddFailed, new object[]{string.Concat(indicatorInfoVm.Model.Name, ListPlugin(indicatorInfoVm)), ChartManager.ActiveChart.ChartModel.Instrument.Name, ChartManager.ActiveChart.ChartModel.Period });
                    log.Error(string.Concat("Indicator loading error: ", ex.Message));
                }
                return;
            }

            // Without a dialog, an indicator that can go in both places moves to a fresh section
            // id when the main chart is full and fewer than 4 windows exist.
            if (location == (IndicatorLocation.Chart | IndicatorLocation.SeparateWindow) && !showWindows && chartIndicatorsCount >= 10 && windowIndicatorsCount < 4)  
            {
                targetSectionId = DomainEntity.CheckNode();
            }
           
            // For a main-chart request, a full main chart blocks chart-capable indicators, and 4
            // windows block window-only ones. A named section is blocked at 10 indicators.
            if (checkLimits)
            {
                if (sectionId == Guid.Empty)
                {
                    if (indicatorInfoVm.Model.Location.HasFlag(IndicatorLocation.Chart) && chartIndicatorsCount >= 10)
                    {
                        if (showWindows)
                        {
                            ((ActivityResolverClientScope)SolutionOptionsClientScope.ClearSymbol (string.Format(GarsaVik.Client.Chart.ResourcesLocalization.Resources.ChartViewModel_IndicatorsCountWarning, _chart.Title), 
                                                                  MessageType.Warning, false))
                                                                    .OpenQueue();
                        }
                        return;
                    }
                    if (indicatorInfoVm.Model.Location == IndicatorLocation.SeparateWindow && windowIndicatorsCount >= 4)
                    {
                        if (showWindows)
                        {
                            ((ActivityResolverClientScope)SolutionOptionsClientScope.ClearSymbol (string.Format(GarsaVik.Client.Chart.ResourcesLocalization.Resources.ChartViewModel_SectionsCountWarning, _chart.Title), 
                                                                  MessageType.Warning, false))
                                                                    .OpenQueue();
                        }
                        return;
                    }
                }
                
                if (sectionId != Guid.Empty && sectionIndicatorsCount >= 10)
                {
                    return;
                }
            }
            // Creates the indicator in the chosen section. createNewSection is true only when the
            // dialog's new-section choice was taken.
            var newIndicator = _indicatorsVmManager.Model.Create(indicatorInfoVm.Model.Id, _chart.BarSeries, _chart);
            newIndicator.SectionId = targetSectionId;
            var movingAverage = newIndicator as MovingAverage;
            if (movingAverage != null)
            {
                // A moving average placed in a separate window is bound to this chart model.
                if (isMovAv && location == IndicatorLocation.SeparateWindow)
                {
                    movingAverage.SetChart(ChartModel);
                }
            }
            _globalAppService.WriteEvent(LogEvent.IndicatorAdded, new object[]{string.Concat(indicatorInfoVm.Model.Name, ListPlugin(indicatorInfoVm)), ChartManager.ActiveChart.ChartModel.Instrument.Name, ChartManager.ActiveChart.ChartModel.Period });
            _chart.AddIndicator(newIndicator, createNewSection);
        }
        
        /// <summary>
        /// Redraws and tells listeners which instrument this chart shows. A tick chart sends
        /// Guid.Empty.
        /// </summary>
        public void SetAsActive()
        {
            Refresh();
            _messageServiceClient.SearchStream(new InstrumentActivateEvent(InstrumentId));
        }
        /// <summary>
        /// The main render item is told to redraw. Only forceRefresh also raises OnForceRefresh.
        /// </summary>
        public void Refresh(bool forceRefresh = false)
        {
            ((DriveInfo)RenderItemMain).CloseMemory(this, EventArgs.Empty);
            if (forceRefresh)
            {
                if (OnForceRefresh != null)
                {
                    OnForceRefresh();
                }
            }
        }
        /// <summary>
        /// With shownInVAxis the item goes in one place before Rates, not right before it. For
        /// example, [tracking, combined, rates] becomes [tracking, item, combined, rates]. If Rates
        /// is first or absent, the item is not put in the list, but its renderers are still
        /// subscribed below.
        /// </summary>
        public void AddChartItem(IChartItem item, bool shownInVAxis = false)
        {
            if (shownInVAxis)
            {
                var rateIndex = ChartItems.IndexOf(Rates);
                if (rateIndex > 0)
                {
                    _itemsInternal.Insert(rateIndex - 1, item);
                }
            }
            else
            {
                _itemsInternal.Add(item);
            }
            // A change in any of the item's renderers makes the main render item or the matching
            // axis redraw.
            item.BodyRenderer.versionList += ((DriveInfo)RenderItemMain).CloseMemory;
            item.HeaderRenderer.versionList += ((DriveInfo)RenderItemMain).CloseMemory;
            item.XAxisRenderer.versionList += ((QueueSettings)RenderItemHAxis).CloseMemory;
            item.YAxisRenderer.versionList += ((SymbolQueue)RenderItemVAxis).CloseMemory;
        }
        /// <summary>
        /// Removes the item, detaches its renderer handlers and disposes it if it is IDisposable.
        /// </summary>
        public void RemoveChartItem(IChartItem item)
        {
            _itemsInternal.Remove(item);
            FindStream(item);
            var disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Builds the info for the position under the mouse, from the active positions or from the
        /// history results, and clears the other kind when one is found.
        /// </summary>
        private void AddImage(object sender, ComponentService e)
        {
            if (e.IsPositionSection)
            {
                var position = _tradeVm.ActivePositions.FirstOrDefault(p => p.ID == e.PositionId);
                _activePositionInfo = null;

                if (position != null)
                {
                    // Active positions show just their number. History entries add the PNumber, so
                    // 105 and 2 become "105-2".
                    string desc = position.Number.ToString(CultureInfo.InvariantCulture);
                    _activePositionInfo = new ChartPositionInfo
                    {
                        PositionId = position.ID,
                        ExecutionRule = position.ExecutionRule,
                        Id = position.Number,
                        Kind = position.ExecutionRule.ToString(),
                        OpenPrice = position.OpenPrice,
                        StopLoss = position.StopLoss,
                        TakeProfit = position.TakeProfit,
                        Volume = position.Lots,
                        OpenTime = position.DateCreated,
                        NumberVisual = desc
                    };
                    _historyPositionInfo = null;
                }
            }
            else
            {
                var watchOrder = _analyseContext.HistoryOrdersVm.HistoryWatchResults.FirstOrDefault(po => po.ID == e.PositionId && po.PNumber == e.AdditionalPositionId);
                _historyPositionInfo = null;
                if (watchOrder != null)
                {
                    string desc = watchOrder.Number.ToString(CultureInfo.InvariantCulture);
                    if (watchOrder.PNumber != null)
                    {
                        desc = string.Concat(desc, "-", watchOrder.PNumber);
                    }

                    _historyPositionInfo = new ChartPositionInfo
                    {
                        PositionId = watchOrder.ID,
                        ExecutionRule = watchOrder.ExecutionRule,
                        Id = watchOrder.Number,
                        Kind = watchOrder.ExecutionRule.ToString(),
                        OpenPrice = watchOrder.OpenPrice,
                        ClosePrice = watchOrder.ClosePrice,
                        StopLoss = watchOrder.StopLoss,
                        TakeProfit = watchOrder.TakeProfit,
                        Volume = watchOrder.Lots,
                        OpenTime = watchOrder.DateCreated,
                        CloseTime = watchOrder.DateClosed,
                        Pips = watchOrder.Pips,
                        Profit = watchOrder.Profit,
                        NumberVisual = desc
                    };
                    _activePositionInfo = null;
                }
            }

            // Compares references. A newly built info differs from the stored one, so the early
            // return is reached when the result stays the same object or stays null.
            var performanceInfo = _historyPositionInfo ?? _activePositionInfo;
            if (performanceInfo == PositionUnderMouse)
            {
                return;
            }
            PositionUnderMouse = performanceInfo;
            OnPropertyChanged("PositionUnderMouse");
        }

        /// <summary>
        /// When the mouse moves to another chart, this chart hides its price line and redraws.
        /// </summary>
        private void ShowPlugin(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MouseChartViewModel")
            {
                var manager = ChartManager as TreeNodeLayout;
                if (ShowPriceLine && manager != null)
                {
                    if (manager.MouseChartViewModel != this)
                    {
                        ShowPriceLine = false;
                        Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to view property changes. Ask/bid visibility only needs a redraw, ShowData copies
        /// the draw style into the rates item, and the volume and shift names refresh the overlay
        /// flags. Other names are ignored.
        /// </summary>
        private void BatchBuild(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            if (propertyName != null)
            {
                switch (propertyName)
                {
                    case "ShowAsks":
                    case "ShowBids":
                        Refresh();
                        return;
                    case "ShowData":
                        RatesProperties.RatesDrawStyle = ViewProperties.RatesDrawStyle;
                        return;
                    case "ShowVolumes":
                    case "ShowVolume":
                    case "EndShift":
                    case "EndMarkerPos":
                        SaveControl();
                        break;
                }
            }
        }

        /// <summary>
        /// Swaps two items in place. If either item is not in the list, nothing changes.
        /// </summary>
        private void ExtractView(IChartItem first, IChartItem second)
        {
            var firstIndex = _itemsInternal.IndexOf(first);
            var secondIndex = _itemsInternal.IndexOf(second);
            if (firstIndex >= 0 && secondIndex >= 0)
            {
                _itemsInternal[firstIndex] = second;
                _itemsInternal[secondIndex] = first;
            }
        }

        /// <summary>
        /// Undoes the renderer subscriptions made in AddChartItem.
        /// </summary>
        private void FindStream(IChartItem item)
        {
            item.BodyRenderer.versionList -= ((DriveInfo)RenderItemMain).CloseMemory;
            item.HeaderRenderer.versionList -= ((DriveInfo)RenderItemMain).CloseMemory;
            item.XAxisRenderer.versionList -= ((QueueSettings)RenderItemHAxis).CloseMemory;
            item.YAxisRenderer.versionList -= ((SymbolQueue)RenderItemVAxis).CloseMemory;
        }

        /// <summary>
        /// Reconciles RenderSections with the separate-window indicators. Missing sections are
        /// created, sections that are still used are kept, and sections left over in the copy (no
        /// indicator uses them) are removed at the end.
        /// </summary>
        private void BuildForm()
        {
            var sections = RenderSections.ToList();
            foreach (var indicator in Indicators)
            {
                var manager = indicator;
                 
                if (manager.IndicatorModel.SectionId != Guid.Empty)
                {
                    ChartRenderSection section = RenderSections.FirstOrDefault(
                        s => s.Id == manager.IndicatorModel.SectionId);
                    if (section == null)
                    {
                        ChartRenderSection add = ChangeImage(manager.IndicatorModel.SectionId);
                        if (add != null)
                        {
                            RenderSections.Add(add);
                        }
                    }
                    else
                    {
                        sections.Remove(section);
                    }
                }
            }
            
            foreach (var section in sections)
            {
                RenderSections.Remove(section);
            }
        }

        /// <summary>
        /// For each distinct section id among the added indicators, adds a new section or rebuilds
        /// the existing one. An existing section is removed if rebuilding yields nothing.
        /// </summary>
        private void PrintNode(IEnumerable<Indicator> indicators)
        {
            var sectionIds = new List<Guid>();
            foreach (var ind in indicators)
            {
                if (ind.SectionId != Guid.Empty)
                {
                    if (!sectionIds.Contains(ind.SectionId))
                    {
                        sectionIds.Add(ind.SectionId);
                    }
                }
            }
            
            foreach (var sectionId in sectionIds)
            {
                var currentSectionId = sectionId;
                var currSection = RenderSections.FirstOrDefault(
                    s => s.Id == currentSectionId);
                if (currSection == null)
                {
                    ChartRenderSection stream = ChangeImage(currentSectionId);
                    if (stream != null)
                    {
                        RenderSections.Add(stream);
                    }
                }
                else
                {
                    int currSectionIndex = RenderSections.IndexOf(currSection);
                    ChartRenderSection stream = ChangeImage(currentSectionId);
                    if (stream != null)
                    {
                        RenderSections[currSectionIndex] = stream;
                    }
                    else
                    {
                        RenderSections.Remove(currSection);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a section from the indicators currently in Indicators that use this id. The first
        /// match gets the BuilderFactory header and QueueProvider; later matches get
        /// ReferenceService headers. Returns null when no indicator uses the id.
        /// IndicatorSectionRenderHeader ends up as the last header created.
        /// </summary>
        private ChartRenderSection ChangeImage(Guid sectionId)
        {
            ChartRenderSection section = null;
            foreach (IndicatorVm ind in Indicators)
            {
                var indicator = ind;
                if (indicator.IndicatorModel.SectionId == sectionId)
                {
                    if (section == null)
                    {
                      var windowLogManager = new QueueProvider(this, null, indicator);
                      var windowStyleManager = new BuilderFactory(this, _eventTracking, windowLogManager, indicator);
                      IndicatorSectionRenderHeader = windowStyleManager;
                      section = new ChartRenderSection(indicator.IndicatorModel.SectionId,
                                         windowStyleManager,windowLogManager); 
                      windowLogManager.Section = section;
                      windowStyleManager.Section = section;
                    }
                    else
                    {
                        var defManager = section.RenderItemHeaders.Cast<ReferenceService>().FirstOrDefault(m => m.Indicator == indicator);
                        if (defManager == null)
                        {
                            var windowStyleManager = new ReferenceService(this, _eventTracking, null, indicator);
                            IndicatorSectionRenderHeader = windowStyleManager;
                            section.RenderItemHeaders.Add(windowStyleManager);
                        }
                        
                    }
                }
            }
            return section;
        }

        /// <summary>
        /// Rebuilds the section of each removed indicator. The wrappers are already gone from
        /// Indicators, so a section with no indicators left comes back null and is removed.
        /// </summary>
        private void ResolveCommand(IEnumerable<Indicator> indicators)
        {
            foreach (var indicator in indicators)
            {
                var currentIndicator = indicator;
                var sectionModel = RenderSections.FirstOrDefault(s => s.Id == currentIndicator.SectionId);
                if (sectionModel != null)
                {
                    var sectionIndex = RenderSections.IndexOf(sectionModel);
                    var rebuiltSection = ChangeImage(sectionModel.Id);
                    if (rebuiltSection != null)
                    {
                        RenderSections[sectionIndex] = rebuiltSection;
                    }
                    else
                    {
                        RenderSections.Remove(sectionModel);
                    }
                }
            }
        }

        /// <summary>
        /// Any change on the input form may affect whether the title is hidden.
        /// </summary>
        private void TestActivator(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("HideTitle");
        }
        /// <summary>
        /// Creates items for the tools stored on the model and seeds the undo history with them, or
        /// with an empty list.
        /// </summary>
        private void ConnectForm()
        {
            if (_chart != null)
            {
                foreach (var chartTool in _chart.ChartTools)
                {
                    ListContext(chartTool);
                }
            }
            if (Tools.Any())
            {
                _toolsUndoRedoManager.ResolveAddin(Tools);
            }
            else
            {
                _toolsUndoRedoManager.ResolveAddin(new List<IDrawingTool>());
            }
        }

        /// <summary>
        /// Takes the type name from the description of the tool's type and looks it up in a fixed
        /// namespace, passing the chart tool to its constructor. Returns null when the name or the
        /// type is missing, or when the instance is not an IDrawingTool.
        /// </summary>
        private IDrawingTool FormatDomain(IChartTool chartTool)
        {
            string name = chartTool.Type.GetDescription().TypeName;
            log.Trace("Creating chart item of type {0}: {1}", chartTool.Type, name);
            if (name != null)
            {
                // A namespace-qualified name without an assembly resolves only in the calling
                // assembly or mscorlib.
                var chartToolType = Type.GetType(string.Concat("GarsaVik.Client.ViewModel.Chart.ViewModel.Tools.", name));
                if (chartToolType != null)
                {
                    var toolInstance = Activator.CreateInstance(chartToolType, new object[] { chartTool });
                    var newtool = toolInstance as IDrawingTool;
                    log.Trace("Chart item is created");
                    return newtool;
                }
            }
            return null;
        }
        /// <summary>
        /// Gives every drawing tool the current period and instrument.
        /// </summary>
        private void DisposeXmlFile()
        {
            Period period = Period;
            foreach (var tool in Tools)
            {
                tool.Period = period;
                tool.Instrument = Instrument;
            }

            // Items that are not IDrawingTool but carry a tool still need the new period.
            foreach (var item in _itemsInternal)
            {
                var tool = item as NodeAttribute;
                if (tool != null)
                {
                    if (tool.Tool != null)
                    {
                        tool.Tool.Period = period;
                    }
                }
            }
        }
        
        #region OnRatesDataAppeneded
        
        public event EventHandler RatesDataAppeneded;
        #endregion  
        #region Toolbox
        
        /// <summary>
        /// Set by DeleteSelectedTools and cleared by DeployPartition, so it holds the last deleted
        /// tools until a tool is added.
        /// </summary>
        public IList<IDrawingTool> RemovedTools
        {
            get { return _removedTools; }
            private set
            {
                _removedTools = value;
            }
        }
        
        /// <summary>
        /// Removes all selected tools as one undoable step. _actionDo keeps FreeAction from
        /// recording each removal, and a single state is added after the loop.
        /// </summary>
        public void DeleteSelectedTools()
        {
            var selectedTools = SelectedTools.ToArray();
            RemovedTools = selectedTools.ToList();
            _actionDo = true;
            foreach (var connectionQueue in selectedTools)
            {
                var tool = connectionQueue.ChartTool;
                _chart.RemoveTool(tool);
            }
            OnPropertyChanged("Tools");
            _actionDo = false;
            _toolsUndoRedoManager.AddState(Tools);
        }
        /// <summary>
        /// A single removal. FreeAction records its undo state because _actionDo is false here.
        /// </summary>
        public void DeleteTool(IChartTool chartTool)
        {
            _chart.RemoveTool(chartTool);
            OnPropertyChanged("Tools");
        }

        /// <summary>
        /// Splits a tool. The original is toggled off, and a copy of its chart tool with a fresh id
        /// is added to the model. The new item takes the original's OrderIndex and list position,
        /// while the original gets the next index. Returns null if no item was created for the
        /// copy.
        /// </summary>
        public IDrawingTool SplitDevice(IDrawingTool items)
        {
            log.Trace("Split tool of type {0}", items.ChartTool.Type);
            _logs.Add(new ChartLogEntry{Message = "Split tool!!"});
            items.ToggleDeployment();
            var splitTool = new MenuItemLoaderFunctionType(DomainEntity.CheckNode(), items.ChartTool);
            ChartModel.AddTool(splitTool);
            var newItem = FreeDrive(splitTool);
            if (newItem != null)
            {
                newItem.OrderIndex = items.OrderIndex;
                items.OrderIndex = CurrentToolIndex;
                ExtractView(items, newItem);
                newItem.ToggleDeployment();
                ChartManager.ChartsManager.AddChartTool(ChartModel, splitTool);
                log.Trace("Tool split done");
                return newItem;

            }
            return null;
        }

        /// <summary>
        /// Creates the item for a chart tool, gives it the next order index, adds it, watches its
        /// changes and copies the chart's period and instrument before toggling it on.
        /// </summary>
        private IDrawingTool ListContext(IChartTool chartTool)
        {
            var tool = FormatDomain(chartTool);
            tool.OrderIndex = CurrentToolIndex;
            AddChartItem(tool);
            tool.PropertyChanged += TestControl;
            tool.Period = Period;
            tool.Instrument = Instrument;
            tool.ToggleDeployment();
            return tool;
        }

        /// <summary>
        /// The handler is detached first, so changes raised while the tool is removed and disposed
        /// do not reach TestControl.
        /// </summary>
        private void BuildDevice(IDrawingTool items)
        {
            items.PropertyChanged -= TestControl;
            RemoveChartItem(items);
            items.Dispose();
        }

        /// <summary>
        /// SingleOrDefault throws if two items wrap the same chart tool.
        /// </summary>
        private IDrawingTool FreeDrive(IChartTool chartTool)
        {
            return Tools.SingleOrDefault(r => r.ChartTool == chartTool);
        }
        /// <summary>
        /// Runs when the model reports a removed tool. It disposes the matching item, tells the
        /// charts manager, and records an undo state unless a batch is running.
        /// </summary>
        private void FreeAction(object sender, ChartToolEventArgs e)
        {
            var tool = FreeDrive(e.Tool);
            if (tool != null)
            {
                BuildDevice(tool);
                ChartManager.ChartsManager.RemoveChartTool(_chart, e.Tool);
            }

            if (!_actionDo)
            {
                _toolsUndoRedoManager.AddState(Tools);
            }
        }

        /// <summary>
        /// Runs when the model reports an added tool. It creates and draws the item; indicator
        /// tools are not reported to the charts manager.
        /// </summary>
        private void DeployPartition(object sender, ChartToolEventArgs e)
        {
            var tool = ListContext(e.Tool);
            tool.ViewPath();
            if (!(e.Tool.Properties.IsIndicator))
            {
                ChartManager.ChartsManager.UpdateChartTool(_chart, e.Tool);
            }
            RemovedTools = null;
            if (!_actionDo)
            {
                _toolsUndoRedoManager.AddState(Tools);
            }
        }
        #endregion  
        #region VisualizingOrdersPositions
        
        /// <summary>
        /// A MainStyleNumber of 0 selects the dark scheme with the classic chart style number. Any
        /// other value selects the light scheme with the white style number.
        /// </summary>
        private ChartStyle DisconnectMethod()
        {
            UserSettingsData userSettings = _userSettingsProvider.ResolveAddin;

            ThemeManager.ColorSchemeName colorScheme = userSettings.MainStyleNumber == 0
                                                   ? ThemeManager.ColorSchemeName.Dark
                                                   : ThemeManager.ColorSchemeName.Light;
            int chartStyleNumber = userSettings.MainStyleNumber == 0
                                   ? userSettings.StyleChartNumberClassic
                                   : userSettings.StyleChartNumberWhite;
            var styles = new ChartStyle(colorScheme, chartStyleNumber);
            return styles;
        }

        /// <summary>
        /// If any of price, stop loss or take profit is positive, a preview position is shown; if
        /// all are zero or below, the preview is cleared. Kind, id and volume are copied from the
        /// existing position with that id, when there is one. Requires the trade overlay.
        /// </summary>
        public void SetVisualLimit(double price, double sl, double tp, Guid positionId)
        {
            if (price > 0.0 || sl > 0.0 || tp > 0.0)
            {
                _chartItem.VisualPosition = new ChartPositionInfo
                {
                    OpenPrice = price,
                    StopLoss = sl,
                    TakeProfit = tp
                };

                var visualPosition = _chartItem.generatorToken.FirstOrDefault(x => x.PositionId == positionId);
                if (visualPosition != null)
                {
                    _chartItem.VisualPosition.Kind = visualPosition.Kind;
                    _chartItem.VisualPosition.Id = visualPosition.Id;
                    _chartItem.VisualPosition.Volume = visualPosition.Volume;
                }
            }
            else
            {
                _chartItem.VisualPosition = null;
            }
            Refresh();
        }

        /// <summary>
        /// Updates one field of the preview, if one exists. For Volume the price argument is
        /// converted to decimal.
        /// </summary>
        public void UpdateVisualLimit(double price, PositionParameter parameter)
        {
            if (_chartItem.VisualPosition != null)
            {
                switch (parameter)
                {
                    case PositionParameter.OpenPrice:
                        _chartItem.VisualPosition.OpenPrice = price;
                        break;
                    case PositionParameter.StopLoss:
                        _chartItem.VisualPosition.StopLoss = price;
                        break;
                    case PositionParameter.TakeProfit:
                        _chartItem.VisualPosition.TakeProfit = price;
                        break;
                    case PositionParameter.Volume:
                        _chartItem.VisualPosition.Volume = (decimal)price;
                        break;
                }
                Refresh();
            }
        }
        /// <summary>
        /// Returns true when the trade overlay knows the position id. In that case it records which
        /// parameter is dragged and marks open-price drags on the combined item. Otherwise it just
        /// moves the price under the mouse.
        /// </summary>
        internal bool AttachImage(double newPosition, Guid positionId, PositionParameter param, bool pointOccupied = false)
        {
            if (_chartItem != null)
            {
                var positions = _chartItem.generatorToken.FirstOrDefault(x => x.PositionId == positionId);
                if (positions != null)
                {
                    PositionParameter = param;
                    ExtractPackage(newPosition, pointOccupied);

                    _combinedChartItem.IsOpenPriceColorPostionWatchDragMove = param == PositionParameter.OpenPrice;
                    return true;
                }
            }

            ExtractPackage(newPosition);
            return false;
        }

        /// <summary>
        /// NaN on the combined item means that no drag price is shown. The price line is shown only
        /// when pointOccupied is true.
        /// </summary>
        internal void ExtractPackage(double newPosition, bool pointOccupied = false)
        {
            var manager = ChartManager as TreeNodeLayout;
            if (manager != null)
            {
                manager.RemovePciture(this);
            }
            PriceUnderMouse = newPosition;
            if (_chartItem != null && _combinedChartItem != null)
            {
                _combinedChartItem.PriceFromPostionWatchDragMove = pointOccupied ? newPosition : double.NaN;
            }
            ShowPriceLine = pointOccupied;
            Refresh();
            OnPropertyChanged("PriceUnderMouse");
        }
        
        private void GenerateNetwork(EventArgs e)
        {
            var handler = RatesDataAppeneded;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Any position update makes the trade overlay reload.
        /// </summary>
        private void DetachAspect(PositionUpdatedEvent message)
        {
            if (_chartItem != null)
            {
                _chartItem.ExtractToolbox();
            }
        }

        /// <summary>
        /// After login the overlay reloads and the chart redraws.
        /// </summary>
        private void IncreaseRegistry(AccountLoggedInEvent message)
        {
            if (_chartItem != null)
            {
                _chartItem.ExtractToolbox();
            }
            Refresh();
        }

        /// <summary>
        /// On logout the stop-loss item is removed and the trade overlay is told to clear.
        /// </summary>
        private void ReplaceDatabase(AccountLoggedOutEvent message)
        {
            if (_klineHostView != null)
            {
                RemoveChartItem(_klineHostView);
            }
            if (_chartItem != null)
            {
                _chartItem.ProcessDisk();
            }
        }

        /// <summary>
        /// Selection, property or full changes move the tool to the newest order index, redeploy it
        /// and report it to the charts manager. Every change raises Tools.
        /// </summary>
        private void TestControl(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "Selected" || e.PropertyName == "Properties")
            {
                IDrawingTool toolItem = (IDrawingTool) sender;
                toolItem.OrderIndex = CurrentToolIndex;
                toolItem.ToggleDeployment();
                ChartManager.ChartsManager.UpdateChartTool(_chart, toolItem.ChartTool);
            }
            OnPropertyChanged("Tools");
        }
        #endregion
        #region CheckingChart
        
        /// <summary>
        /// Ignored during SetInstrument. Otherwise it marks the subscription as pending, clears the
        /// selection to the requested range and shows progress.
        /// </summary>
        private void BuildPackage(InstrumentSubscriptionNeededMessage message)
        {
            if (_isSettingInstrument)
            {
                return;
            }
            _instrumentSubscriptionNeeded = true;
            if (_rates != null)
            {
                _rates.UnregisterSelection(message.Range);
                _chartInformationEditor.FreeTreeNode();
            }
            Refresh();
            NavigatePath(String.Format("Instrument subscription needed: {0}", message.Range));
            SearchStub("ShowProgress");
        }
        
        /// <summary>
        /// Raises RatesDataAppeneded only when the range grows to the right. For example, To going
        /// from 100 to 105 raises it, while an unchanged To does not.
        /// </summary>
        private void OpenRegistry(BarRangeChangedEvent message)
        {
            var newRange = message.NewRange;
            if (newRange.To > message.OldRange.To)
            {
                GenerateNetwork(EventArgs.Empty);
            }
        }
        
        private void DisposeDirectory(InstrumentSubscriptionStoppedMessage message)
        {
            NavigatePath("Instrument subscription stopped");
            Instrument = _chart.Instrument;
            // As in SetInstrument, Current is checked for null before its category is read.
            if (_chartPropertyManager.Current != null && _chartPropertyManager.Current.Category == AccountCategory.Demo)
            {
                if (Instrument != null)
                {
                    GeneratePlugin();
                }
            }
            Refresh();
            OnUnsafePropertyChanged("ViewProperties");
        }
        
        /// <summary>
        /// Replaces the minimum stop-loss item for the current instrument. Current is cast to
        /// IpammAccount, and no item is created when GetMinStopLoss returns null.
        /// </summary>
        private void GeneratePlugin()
        {
            if (_klineHostView != null)
            {
                RemoveChartItem(_klineHostView);
            }
            var koefId = ((IpammAccount)_chartPropertyManager.Current).GetMinStopLoss(Instrument.Id);
            if (koefId != null)
            {
                _klineHostView = new ClientDictionary(ChartModel, DisconnectMethod(), koefId.Value);
                AddChartItem(_klineHostView);
            }
            SaveControl();
        }

        /// <summary>
        /// The tick item takes quotes for its instrument. The trade overlay takes only quotes of
        /// the chart's price type. A pending subscription is logged as succeeded on the first quote
        /// for this instrument.
        /// </summary>
        private void ConnectOutline(QuoteChangedEvent<Instrument> message)
        {
            if (_tickChart != null)
            {
                if (Instrument.Id == message.Instrument.Id)
                {
                    _tickChart.GenerateDeployment(message.Instrument);
                }
            }
            
            if (_chartItem != null)
            {
                if (_chart.InstrumentId == message.Instrument.Id)
                {
                    if (message.Quote.Type == PriceType)
                    {
                        _chartItem.CurrentPrice = message.Quote.Price;
                    }
                }
            }
            
            if (Instrument != null)
            {
                if (Instrument.Id == message.Instrument.Id && _instrumentSubscriptionNeeded)
                {
                    NavigatePath("Instrument subscription succeeded"); 
                    Refresh();
                }
            }

            if (IsTickChartMode)
            {
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Rebuilds the subtitle, redraws and raises TradeSystemsInText.
        /// </summary>
        private void ShowDatabase(TradeSystemsChangedMessage message)
        {
            ProcessGroup();
            Refresh();
            SearchStub("TradeSystemsInText");
        }

        /// <summary>
        /// Moving averages computed from a removed indicator are removed from the model as well,
        /// and are added to the list so that their wrappers and sections go too. Wrappers are
        /// disposed only after the sections have been rebuilt without them.
        /// </summary>
        private void UnregisterComponent(IndicatorsRemovedMessage message)
        {
            var indicators = message.Indicators.ToList();
            var movAv = _indicators.Select(i => i.IndicatorModel).OfType<MovingAverage>().ToList();
            if (movAv.Count > 0)
            {
                var dependentIndicators = new List<Indicator>();
                foreach (var movingAverage in movAv)
                {
                    if (movingAverage.DataIndicator != null)
                    {
                        if (message.Indicators.Contains(movingAverage.DataIndicator))
                        {
                            dependentIndicators.Add(movingAverage);
                        }
                    }
                }
                foreach (var dependentIndicator in dependentIndicators)
                {
                    ChartModel.RemoveIndicator(dependentIndicator);
                }
                indicators.AddRange(dependentIndicators);
            }
            var indicatorsInSectionToDelete = SplitNode(indicators.ToList());
            ResolveCommand(indicators);
            foreach (var i in indicatorsInSectionToDelete)
            {
                i.Dispose();
            }
            ProcessGroup();
            Refresh();
            OnUnsafePropertyChanged("ViewProperties");
        }

        /// <summary>
        /// Wrappers are created first, because PrintNode builds sections from Indicators.
        /// </summary>
        private void AddFunction(IndicatorsAddedMessage message)
        {
            OnIndicatorsChanged(message.Indicators);
            PrintNode(message.Indicators);
            ProcessGroup();
            Refresh();
            OnUnsafePropertyChanged("ViewProperties");
        }

        /// <summary>
        /// Numbers repeats of the same indicator one above the highest CountNumber. For example,
        /// copies numbered 1 and 3 give 4; the first copy gets 1.
        /// </summary>
        private void OnIndicatorsChanged(IEnumerable<Indicator> indicators)
        {
            foreach(var indicator in indicators)
            {
                var currentIndicator = indicator;
                var countNumber = Indicators.Count(i => i.IndicatorModel.Info.Id == currentIndicator.Info.Id) + 1;
                if (countNumber > 1)
                {
                    countNumber = Indicators.Where(i => i.IndicatorModel.Info.Id == currentIndicator.Info.Id).Max(i => i.CountNumber) + 1;
                }
                var indicatorInfo = IndicatorsManager.GetIndicator(currentIndicator.Info.Id);
                var readyIndicator = new IndicatorMarketVm(indicatorInfo, currentIndicator, countNumber, this);   
                
                if (readyIndicator.Id == ProgramsManager.MovingAverageId)
                {
                    ((MovingAverage)readyIndicator.IndicatorModel).SetChart(ChartModel);
                }
                _indicators.Add(readyIndicator);
            }
        }

        /// <summary>
        /// Removes the wrappers of the given indicators and returns them for disposal. A removed
        /// selected indicator is deselected first, because the setter rejects wrappers that are not
        /// in the list.
        /// </summary>
        private IEnumerable<IndicatorVm> SplitNode(ICollection<Indicator> indicators)
        {
            var list = new List<IndicatorVm>();
            foreach (var ind in indicators)
            {
                var indicator = ind;
                var manager = _indicators.SingleOrDefault(r => r.IndicatorModel == indicator);
                if (manager != null)
                {
                    if (SelectedIndicator == manager)
                    {
                        SelectedIndicator = null;
                    }
                    _indicators.Remove(manager);
                    list.Add(manager);
                }
            }
            return list;
        }

        /// <summary>
        /// Joins the headers of the main-chart indicators with " + ", for example "A + B". It is an
        /// empty string when there are none.
        /// </summary>
        private void ProcessGroup()
        {
            string subTitle = "";
            foreach (var indicator in Indicators)
            {
                if (indicator.IndicatorModel.SectionId == Guid.Empty)
                {
                    if (subTitle.Length != 0)
                    {
                        subTitle = string.Concat(subTitle, " + ");
                    }
                    subTitle = string.Concat(subTitle, indicator.Header);
                }
            }
            _subtitleForTitle = subTitle;
        }

        /// <summary>
        /// The first trade system starts with a line break and later ones are joined with " + ".
        /// For example, X with set P and Y with set Q give a newline, then "TS: X (P) + TS: Y (Q)".
        /// </summary>
        private void CloneNetwork()
        {
            StringBuilder title = new StringBuilder();
            foreach (var ts in TradeSystems)
            {
                if (title.Length != 0)
                {
                    title.Append(" + ");
                }
                else
                {
                    title.AppendLine();
                }
                title.AppendFormat("TS: {0} ({1})", ts.Header, ts.SelectedParameterSet.Title);
            }
            _fullTitle = title.ToString();
            OnPropertyChanged("Title");
        }

        public void CopyTemplate()
        {
            log.Info("Copy template to clipboard: {0}", Title);
            ChartManager.ChartsManager.DeleteChart(_chart);
        }
        
        /// <summary>
        /// Detaches everything attached in the constructors, disposes the tools, the model, the
        /// tick source, the overlay and the rates item, and then calls the base dispose. In tick
        /// mode only the quote subscription was made, so only that one is removed.
        /// </summary>
        protected override void OnDispose()
        {
            SelectedIndicator = null;
            _toolsUndoRedoManager.ClearHistory();
            _toolsUndoRedoManager.ItemsChanged -= BatchBuildFile;
            _toolsUndoRedoManager.ItemsUndone -= OnToolsUndone;
            
            if (IsTickChartMode)
            {
                _messageServiceClient.ResolveAddin<QuoteChangedEvent < Instrument >> (ConnectOutline);
            }
            else
            {
                if (IsSavePictureDialog)
                {
                    IsSavePictureDialog = false;
                }
                else
                {
                    _globalAppService.WriteEvent(LogEvent.ChartClosed, new object[] { _instrument != null ? _instrument.Name : "" });
                }
                _messageServiceClient.ResolveAddin<InstrumentSubscriptionNeededMessage>(BuildPackage);
                _messageServiceClient.ResolveAddin<BarRangeChangedEvent>(OpenRegistry);
                _messageServiceClient.ResolveAddin<InstrumentSubscriptionStoppedMessage>(DisposeDirectory);
                _messageServiceClient.ResolveAddin<QuoteChangedEvent <Instrument >> (ConnectOutline);
                _messageServiceClient.ResolveAddin<AccountLoggedInEvent>(IncreaseRegistry);
                _messageServiceClient.ResolveAddin<AccountLoggedOutEvent>(ReplaceDatabase);
                _messageServiceClient.ResolveAddin<PositionUpdatedEvent>(DetachAspect);
                _messageServiceClient.ResolveAddin<IndicatorsAddedMessage>(AddFunction);
                _messageServiceClient.ResolveAddin<IndicatorsRemovedMessage>(UnregisterComponent);
                _messageServiceClient.ResolveAddin<TradeSystemsChangedMessage>(ShowDatabase);
            }
           
            foreach (var tool in Tools)
            {
                tool.Dispose();
            }
            if (ViewProperties != null)
            {
                ViewProperties.PropertyChanged -= BatchBuild;
            }
            if (_chart != null)
            {
                _chart.ToolAdded -= DeployPartition;
                _chart.ToolRemoved -= FreeAction;
                _chart.Dispose();
            }
            
            foreach (var item in _itemsInternal)
            {
                FindStream(item);
            }
            
            if (_chartClient != null)
            {
                _chartClient.Dispose();
            }
            
            if (_chartItem != null)
            {
                _chartItem.Dispose();
            }
            if (Rates != null)
            {
                Rates.Dispose();
            }
            
            if (_chartManager != null)
            {
                _chartManager.PropertyChanged -= ShowPlugin;
            }
            base.OnDispose();
        }
        #endregion  
        #region UndoRedoManager
        
        public IUndoRedoManager UndoRedoManager
        {
            get { return _toolsUndoRedoManager; }
        }
        /// <summary>
        /// Reloads the tools from the undone snapshots and passes them to the tool properties view
        /// model, if the chart manager has one.
        /// </summary>
        private void OnToolsUndone(object sender, IEnumerable<ChartToolsUndoRedoManager.ToolSnapshot> e)
        {
            ReloadToolsFromSnapshots(e);
            var manager = ChartManager.ToolPropertiesSetter as ChartToolPropertiesViewModel;
            if(manager != null)
                manager.BatchBuildFile(e);
        }

        /// <summary>
        /// Removes all tools and adds back each snapshot with its stored points and properties.
        /// _actionDo keeps this replay from being recorded as a new undo state. Each tool's
        /// Properties must be TrendLineProperties, or the cast throws.
        /// </summary>
        private void ReloadToolsFromSnapshots(IEnumerable<ChartToolsUndoRedoManager.ToolSnapshot> itemsForReload)
        {
            _actionDo = true;
            var oldTools = Tools.ToList();
            foreach (var oldTool in oldTools)
            {
                ChartModel.RemoveTool(oldTool.ChartTool);
            }
            foreach (var undoneItem in itemsForReload)
            {
                var points = ToolbarConverter.FreeDatabase(undoneItem.NewPoints);
                undoneItem.Tool.ChartTool.Points.Set(points);
                ChartModel.AddTool(undoneItem.Tool.ChartTool);
                var tool = FreeDrive(undoneItem.Tool.ChartTool);
                if (tool != null)
                {
                    ((TrendLineProperties)tool.Properties).SortSolution(undoneItem.Properties);
                    tool.ChartTool.Properties = undoneItem.NewProperties;
                    ChartManager.ChartsManager.UpdateChartTool(_chart, tool.ChartTool);
                    if (tool.Selected)
                    {
                        tool.ViewPath();
                    }
                }
            }
            Refresh();
            _actionDo = false;
        }
        /// <summary>
        /// Same path as OnToolsUndone, for changes reported by the undo manager.
        /// </summary>
        private void BatchBuildFile(object sender, IEnumerable<ChartToolsUndoRedoManager.ToolSnapshot> e)
        {
            ReloadToolsFromSnapshots(e);
            var manager = ChartManager.ToolPropertiesSetter as ChartToolPropertiesViewModel;
            if(manager != null)
                manager.BatchBuildFile(e);
        }
        #endregion  
        #region Clone

        /// <summary>
        /// Creates a second view model over the same chart model and services, with a copy of the
        /// view properties. The title parts are copied after the constructor has run, so they
        /// replace what the constructor built.
        /// </summary>
        public IChartViewModel CloneViewModel()
        {
            return new DatabaseToken(_messageServiceClient, _globalAppService, _chart, Style, ChartManager, IndicatorsManager, _tradeVm, _chartPropertyManager, new XmlFileEventArgs(ViewProperties), _analyseContext, ProgramManagementContext, _userSettingsProvider){_fullTitle = _fullTitle, _testedSymbolForTitle = _testedSymbolForTitle};
        }

        /// <summary>
        /// Uses the ask style when the chart shows ask prices, and the bid style otherwise.
        /// </summary>
        public void ClonePciture()
        {
            var style = PriceType == PriceType.Ask ? _askPriceLineStyle : _bidPriceLineStyle;
            Style.PriceLineStyle = style;    
        }
        
        /// <summary>
        /// Shows or hides the ask/bid item. Showing saves the current price line style, inserts the
        /// item before Rates and offsets the price rectangle; hiding undoes each of these steps.
        /// Repeated calls with the same flag do nothing.
        /// </summary>
        public void ViewDomain(bool flag)
        {
            if (flag)
            {
                if (_askBidChartItemVisible)
                {
                    return;
                }

                _priceLineSyleReserved = Style.PriceLineStyle;
                ClonePciture();

                _askBidChartItem = new ControlResolver(this, DisconnectMethod());
                AddChartItem(_askBidChartItem, true);
                _askBidChartItemVisible = true;
                Rates.VAxisRenderer.OffsetPriceRectangle = true;
            }
            else
            {
                if (_askBidChartItem == null)
                {
                    return;
                }
                RemoveChartItem(_askBidChartItem);
                _askBidChartItem = null;
                _askBidChartItemVisible = false;
                if (_priceLineSyleReserved != null)
                {
                    Style.PriceLineStyle = _priceLineSyleReserved;
                }
                Rates.VAxisRenderer.OffsetPriceRectangle = false;
            }
        }

        /// <summary>
        /// Raises a MainModel change through OnUnsafePropertyChanged.
        /// </summary>
        public void FormatAssembly()
        {
            OnUnsafePropertyChanged("MainModel");
        }

        #endregion
    }
}

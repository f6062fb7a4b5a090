using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Client.Contracts;
using Common.NormeRix;
using Common.UI;
using GarsaVik.Client.Chart;
using GarsaVik.Client.Chart.View;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ContextMenu;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using NLog;

namespace Client.Chart
{
    public abstract class TreeNodeLayout : GarsaVik.Client.ViewModel.ViewModelBase, IChartViewManager, IChartManager
    {
        #region Fields

        /// <summary>
        /// Source of instrument histories for both CreateTickChart and GetInstrumentProcessor, so a
        /// derived type must set it before either is called.
        /// </summary>
        internal abstract IInstrumentsProcessor InstrumentsProcessor { get; set; }
        private readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The one tool manager for every chart this object manages. CurrentTool reads its Tool,
        /// the tool toggles call its NavigateGroup, and MouseEnter detaches it from one chart view
        /// model and attaches it to another.
        /// </summary>
        private readonly DeploymentSet _toolManager = new DeploymentSet();
        /// <summary>
        /// Times of recent manual horizontal shifts made while autoscroll is on. ManuallyXShifted
        /// drops entries older than six seconds and empties the list once it holds two.
        /// </summary>
        private readonly List<DateTime> _xShiftTimes = new List<DateTime>();
        /// <summary>
        /// Uses the same six-second window as _xShiftTimes, but ManuallyScaledY fills it while
        /// autoscale is on.
        /// </summary>
        private readonly List<DateTime> _yScaleTimes = new List<DateTime>();
        /// <summary>
        /// Backing field of ActiveChartView. It is cleared only when the view is set to null, and
        /// otherwise changes only when a view with a different view model becomes active.
        /// </summary>
        private IChartView _activeChartView;

        /// <summary>
        /// ManuallyXShifted and ManuallyScaledY write these values. Each is first set to
        /// String.Empty and then to a marker string, so the setter's equality check lets a
        /// notification through on every trigger.
        /// </summary>
        private string _xShiftChanged;
        private string _yScaleChanged;

        /// <summary>
        /// Null until the first chart becomes active. The ActiveChartView setter builds new
        /// commands on each activation, so bindings to ZoomIn and ZoomOut pick them up from the
        /// change notifications that follow.
        /// </summary>
        private ICommand _zoomInCommand;
        private ICommand _zoomOutCommand;

        /// <summary>
        /// Selected indexes of the toolbar groups. They are only stored and announced, and have no
        /// effect on any chart.
        /// </summary>
        private int _linesGroupSelectedIndex;
        private int _shapesGroupSelectedIndex;
        private int _zoomGroupSelectedIndex;
        private int _fibonacciGroupSelectedIndex;
        private int _scaleModeGroupSelectedIndex;
        private int _barStyleGroupSelectedIndex;

        /// <summary>
        /// Holds the copy that SetBaseTemplate builds from the active chart's settings;
        /// CreateChartView applies it to each new chart when it is not null.
        /// </summary>
        private ChartTemplate _chartBaseTemplate;

        /// <summary>
        /// Derived types supply these. CreateChartView passes the log, trade processor, trade view
        /// model, analysis context and program management context into every new chart view model.
        /// </summary>
        protected abstract IAnalyseContext AnalyseContext { get; set; }
        protected abstract ISystemLog SystemLog { get; set; }
        protected abstract IClientTradeProcessor ClientTradeProcessor { get; set; }
        protected abstract TradeViewModelBase TradeVm { get; set; }
        public abstract IProgramManagementContext ProgramManagementContext { get; set; }
        public abstract IChartsManager ChartsManager { get; protected set; }
        public abstract bool IsAskVisible { get; }
        public abstract bool IsTimeFrameEnable { get; set; }
        public abstract bool IsAskBidEnabled { get; }
        public abstract IIndicatorsVmManager IndicatorsManager { get; }

        #endregion

        #region Ctor

        /// <summary>
        /// _toolManager is created by a field initializer, so it exists before it is subscribed to
        /// and handed to ChartToolPropertiesViewModel. "this" is passed to ChartToolPropertiesViewModel before derived
        /// constructors have run. The ObservableCollection constructor throws if timeFrames is
        /// null.
        /// </summary>
        protected TreeNodeLayout(IEnumerable<ChartTimeFrame> timeFrames, IToolsStyleRepository toolsStyleRepository, Dictionary<Type, object> toolSettings)
        {
            // TimeFrames also has a public setter, so this collection can be replaced later.
            TimeFrames = new ObservableCollection<ChartTimeFrame>(timeFrames);
            // Can-execute is true only while the active chart has at least one selected tool.
            _deleteInstrumentCommand = new DelegateCommand(() => DeleteSelectedTools(), () => CanDeleteSelectedTools());
            // Each tool manager change becomes an all-properties change, which is how the tool
            // toggles come to reflect the current tool.
            _toolManager.PropertyChanged += OnToolManagerPropertyChanged;
            _toolPropertiesSetter = new ChartToolPropertiesViewModel(_toolManager, toolSettings, this)
            {
                ToolsStyleRepository = toolsStyleRepository
            };
        }

        #endregion

        #region Imports

        /// <summary>
        /// These MEF imports are filled after the object is built, so none of them is set while the
        /// constructor runs.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }

        [Import]
        private IUserSettingsProvider UserSettingsProvider { get; set; }

        [Import]
        public IInstrumentsVm InstrumentsVm { get; private set; }

        [Import]
        private IContextMenuCommands ContextMenuCommands { get; set; }

        #endregion

        #region Chart

        /// <summary>
        /// Returns this object, so ChartManager.ActiveChart, as used by the delete command, is this
        /// class's own ActiveChart.
        /// </summary>
        public IChartManager ChartManager
        {
            get { return this; }
        }

        /// <summary>
        /// Created on first use with no can-execute delegate. SelectSymbol receives the SymbolType
        /// that each Symbols entry passes as CommandParameter.
        /// </summary>
        private ICommand SelectSymbolCommand
        {
            get { return _selecteSymbolCommand ?? (_selecteSymbolCommand = new TypedCommand<SymbolType>((s) => SelectSymbol(s), null)); }
        }

        /// <summary>
        /// Built once on first read, with one entry per SymbolType value in enum order. Every entry
        /// shares SelectSymbolCommand and carries its symbol as both CommandParameter and Type. The
        /// IsChecked flags on these entries decide which symbol tool IsSymbolToolSelected
        /// activates.
        /// </summary>
        public ObservableCollection<CommandSettings> Symbols
        {
            get
            {
                if (_symbols != null)
                {
                    return _symbols;
                }

                _symbols = new ObservableCollection<CommandSettings>();
                foreach (SymbolType symbol in Enum.GetValues(typeof(SymbolType)))
                {
                    var item = new CommandSettings
                    {
                        Command = SelectSymbolCommand,
                        CommandParameter = symbol,
                        Type = symbol
                    };
                    _symbols.Add(item);
                }

                return _symbols;
            }
        }

        public bool SymbolPopupIsOpen
        {
            get { return _symbolPopupIsOpen; }
            set
            {
                if (_symbolPopupIsOpen == value)
                {
                    return;
                }

                _symbolPopupIsOpen = value;
                OnPropertyChanged("SymbolPopupIsOpen");
            }
        }

        /// <summary>
        /// The setter raises no change notification. SetBaseTemplate raises ChartBaseTemplate
        /// itself after it assigns a value.
        /// </summary>
        public ChartTemplate ChartBaseTemplate
        {
            get { return _chartBaseTemplate; }
            set { _chartBaseTemplate = value; }
        }

        /// <summary>
        /// Passes through to the active view model's template. With no active chart, the getter
        /// returns null and the setter drops the value.
        /// </summary>
        public ChartTemplate ChartTemplate
        {
            get { return ActiveChartViewModel == null ? null : ActiveChartViewModel.Template; }
            set
            {
                if (ActiveChartViewModel != null)
                {
                    ActiveChartViewModel.Template = value;
                }
            }
        }

        public int LinesGroupSelectedIndex
        {
            get { return _linesGroupSelectedIndex; }
            set
            {
                if (_linesGroupSelectedIndex == value)
                {
                    return;
                }

                _linesGroupSelectedIndex = value;
                OnPropertyChanged("LinesGroupSelectedIndex");
            }
        }

        public int ShapesGroupSelectedIndex
        {
            get { return _shapesGroupSelectedIndex; }
            set
            {
                if (_shapesGroupSelectedIndex == value)
                {
                    return;
                }

                _shapesGroupSelectedIndex = value;
                OnPropertyChanged("ShapesGroupSelectedIndex");
            }
        }

        public int ZoomGroupSelectedIndex
        {
            get { return _zoomGroupSelectedIndex; }
            set
            {
                if (_zoomGroupSelectedIndex == value)
                {
                    return;
                }

                _zoomGroupSelectedIndex = value;
                OnPropertyChanged("ZoomGroupSelectedIndex");
            }
        }

        public int FibonacciGroupSelectedIndex
        {
            get { return _fibonacciGroupSelectedIndex; }
            set
            {
                if (_fibonacciGroupSelectedIndex == value)
                {
                    return;
                }

                _fibonacciGroupSelectedIndex = value;
                OnPropertyChanged("FibonacciGroupSelectedIndex");
            }
        }

        public int ScaleModeGroupSelectedIndex
        {
            get { return _scaleModeGroupSelectedIndex; }
            set
            {
                if (_scaleModeGroupSelectedIndex == value)
                {
                    return;
                }

                _scaleModeGroupSelectedIndex = value;
                OnPropertyChanged("ScaleModeGroupSelectedIndex");
            }
        }

        public int BarStyleGroupSelectedIndex
        {
            get { return _barStyleGroupSelectedIndex; }
            set
            {
                if (_barStyleGroupSelectedIndex == value)
                {
                    return;
                }

                _barStyleGroupSelectedIndex = value;
                OnPropertyChanged("BarStyleGroupSelectedIndex");
            }
        }

        /// <summary>
        /// ChartManager is this object, so this tests the active chart's SelectedTools. With no
        /// active chart it returns false.
        /// </summary>
        private bool CanDeleteSelectedTools()
        {
            if (ChartManager.ActiveChart != null)
            {
                return ChartManager.ActiveChart.SelectedTools.Any();
            }

            return false;
        }

        /// <summary>
        /// Reached only through DeleteInstrumentCommand, whose can-execute requires an active chart
        /// that has selected tools.
        /// </summary>
        private void DeleteSelectedTools()
        {
            ChartManager.ActiveChart.DeleteSelectedTools();
        }

        /// <summary>
        /// Returns the parameter of the first checked entry, or null when no entry is checked.
        /// SelectSymbol leaves at most one entry checked.
        /// </summary>
        private static SymbolType? GetCheckedSymbol(IEnumerable<CommandSettings> commands)
        {
            foreach (CommandSettings item in commands.Where(IsCommandChecked))
            {
                return (SymbolType?)item.CommandParameter;
            }

            return null;
        }

        /// <summary>
        /// Order matters: the IsChecked flags are set before IsSymbolToolSelected is set to true,
        /// because that setter reads the checked entry through GetCheckedSymbol. Example: choosing
        /// HandUp unchecks every other entry, checks HandUp and closes the popup. It then navigates
        /// the tool manager to HandUpTool, unless a HandUpSymbol is already current.
        /// </summary>
        private void SelectSymbol(SymbolType symbol)
        {
            foreach (CommandSettings command in Symbols)
            {
                // Equals compares the boxed CommandParameter with the symbol by enum value, so
                // only the matching entry ends up checked.
                command.IsChecked = Equals(command.CommandParameter, symbol);
            }

            SymbolPopupIsOpen = false;
            IsSymbolToolSelected = true;
        }

        /// <summary>
        /// Only RemovePciture sets this.
        /// </summary>
        public IChartViewModel MouseChartViewModel
        {
            get { return _mouseChartViewModel; }
            private set { _mouseChartViewModel = value; }
        }

        /// <summary>
        /// Only the ActiveChartView setter changes this, and it also moves the PropertyChanged
        /// subscription from the old view model to the new one.
        /// </summary>
        public IChartViewModel ActiveChartViewModel
        {
            get { return _activeChartViewModel; }
            private set { _activeChartViewModel = value; }
        }

        /// <summary>
        /// Visible only for a DemoIpamm account that passes AreNotEqual. Collapsed when there is no
        /// trade processor.
        /// </summary>
        public Visibility IpammStopLossVisibility
        {
            // The test is Category equal to AccountCategory.IPamm, after AreNotEqual(account,
            // null) passes. Any other category gives Collapsed.
            get
            {
                if (ClientTradeProcessor == null)
                {
                    return Visibility.Collapsed;
                }

                var account = ClientTradeProcessor.Current;
                if (DomainEntity.AreNotEqual(account, null) && account.Category == AccountCategory.IPamm)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// A view that is already active does nothing. Null, while a view model is active, unhooks
        /// that view model, detaches the tool manager with GenerateGroup(null) and announces the
        /// change. A view whose view model differs from the active one becomes active. A non-null
        /// view that carries the already active view model changes nothing, not even the stored
        /// view; null with no active view model also does nothing.
        /// </summary>
        public IChartView ActiveChartView
        {
            get { return _activeChartView; }
            set
            {
                if (Equals(_activeChartView, value))
                {
                    return;
                }

                if (value == null && ActiveChartViewModel != null)
                {
                    IsSelectActiveChart = false;
                    if (ActiveChartViewModel != null)
                    {
                        ActiveChartViewModel.PropertyChanged -= OnActiveChartViewModelPropertyChanged;
                        ActiveChartViewModel = null;
                    }

                    _toolManager.GenerateGroup(null);
                    _activeChartView = null;
                    OnActiveChartChanged();
                    return;
                }

                // The old view model is unhooked and refreshed before the new one is hooked, so
                // property changes from the old chart stop reaching
                // OnActiveChartViewModelPropertyChanged.
                if (value != null && ActiveChartViewModel != value.ViewModel)
                {
                    IChartViewModel oldViewModel = ActiveChartViewModel;

                    if (oldViewModel != null)
                    {
                        oldViewModel.PropertyChanged -= OnActiveChartViewModelPropertyChanged;
                    }

                    IsSelectActiveChart = true;

                    if (oldViewModel != null)
                    {
                        oldViewModel.Refresh(false);
                    }

                    if (value.ViewModel != null)
                    {
                        ActiveChartViewModel = value.ViewModel;
                        ActiveChartViewModel.PropertyChanged += OnActiveChartViewModelPropertyChanged;
                    }

                    _activeChartView = value;
                    // New zoom commands are made on each activation. Their can-execute delegates
                    // read ActiveChartView when they run and pass only when it is a ChartView that
                    // reports CanZoomIn or CanZoomOut.
                    _zoomInCommand = new DelegateCommand(() => ExecuteZoomIn(), () => CanZoomIn());
                    _zoomOutCommand = new DelegateCommand(() => ExecuteZoomOut(), () => CanZoomOut());

                    OnActiveChartChanged();
                    OnPropertyChanged("IsSymbolLegendEnabled");
                    OnPropertyChanged("IsDescriptionVisible");
                }
            }
        }

        /// <summary>
        /// Only a ChartView exposes CanZoomIn. Any other IChartView implementation, or no view at
        /// all, disables zooming in; CanZoomOut follows the same rule.
        /// </summary>
        private bool CanZoomIn()
        {
            if (ActiveChartView != null)
            {
                var view = ActiveChartView as ChartView;
                if (view != null)
                {
                    return view.CanZoomIn;
                }
            }

            return false;
        }

        private void ExecuteZoomIn()
        {
            ActiveChartView.ZoomIn();
        }

        private bool CanZoomOut()
        {
            if (ActiveChartView != null)
            {
                var view = ActiveChartView as ChartView;
                if (view != null)
                {
                    return view.CanZoomOut;
                }
            }

            return false;
        }

        private void ExecuteZoomOut()
        {
            ActiveChartView.ZoomOut();
        }

        /// <summary>
        /// Does nothing when CanOpenNewChart returns false. Otherwise the new chart is docked as a
        /// document.
        /// </summary>
        public virtual void OpenChart(Guid instrumentId)
        {
            if (!UserInterface.CanOpenNewChart())
            {
                return;
            }

            // Uses the one-argument overload, so the chart opens on Period.H1 with Bid prices.
            IChartView chartView = CreateChartView(instrumentId);
            UserInterface.ShowView(chartView.GetState(), ViewDockPosition.Center, Dock.Bottom);
        }

        public IChartView CreateChartView(Guid instrumentId, Period period, PriceType priceType)
        {
            // Builds a fresh ChartViewState, runs it through MefHost.ShowResource, and then lets
            // CreateChartView(IViewState) find or create the chart.
            var state = new ChartViewState("Tick");
            MefHost.ShowResource(state);

            IChartView chartView = CreateChartView(state);
            // ChartBaseTemplate stays null until SetBaseTemplate first runs, so charts made before
            // that keep the template their view model starts with. If applying the template fails,
            // the error is logged and the chart is still returned with its instrument set.
            if (ChartBaseTemplate != null)
            {
                try
                {
                    chartView.ViewModel.Template = ChartBaseTemplate;
                }
                catch (Exception ex)
                {
                    _logger.ErrorException("OpenChart({instrumentId}, {period}, {priceType})", ex);
                }           
            }
            
            // The instrument, period and price type are set last, after the template.
            chartView.SetInstrument(instrumentId, period, priceType);

            return chartView;
        }

        /// <summary>
        /// Defaults to Period.H1 and PriceType.Bid.
        /// </summary>
        public IChartView CreateChartView(Guid instrumentId)
        {
            return CreateChartView(instrumentId, Period.H1, PriceType.Bid);
        }

        public IChartView CreateChartView(Guid instrumentId, Period period)
        {
            return CreateChartView(instrumentId, period, PriceType.Bid);
        }

        /// <summary>
        /// Requires a non-null ChartViewState. Any other IViewState type throws ArgumentException.
        /// </summary>
        public IChartView CreateChartView(IViewState viewState)
        {
            if (viewState == null)
            {
                throw new ArgumentNullException("viewState");
            }

            var state = viewState as ChartViewState;
            if (state == null)
            {
                throw new ArgumentException("viewState must be type of " + "ChartViewState", "viewState");
            }

            // An empty ChartId makes a new chart. A set ChartId is looked up, and a new chart
            // replaces a lookup that returns null. The state's ChartId is written only when it was
            // empty, so this code never overwrites a stored id.
            IChart chart = (state.ChartId != Guid.Empty) ? ChartsManager.FindChart(state.ChartId) : ChartsManager.NewChart(Guid.Empty);
            if (chart == null)
            {
                chart = ChartsManager.NewChart(Guid.Empty);
            }

            if (state.ChartId == Guid.Empty)
            {
                state.ChartId = chart.Id;
            }

            // UnsubscribeFromEvents and OnDispose use ResolveAddin to remove handlers. Calling it
            // before ShowPane keeps a single OnSelectedToolsEvent registration, however many
            // charts this object creates.
            base.DomainEventManager.ResolveAddin<WorkspaceTabSelectedEvent>(OnSelectedToolsEvent);

            // Every chart view model gets this object as its manager, along with the shared
            // indicator, trade, analysis, program management and user settings services. Its state
            // arrives wrapped in an ActionTree.
            var chartViewModel = new DatabaseToken(base.DomainEventManager, SystemLog, chart, GetChartStyle(), this, IndicatorsManager,
                                                           TradeVm, ClientTradeProcessor, new ActionTree(state), AnalyseContext, ProgramManagementContext, UserSettingsProvider);

            // Attached to every chart created here, whether or not it is active. It is the only
            // path that stores a chart when autoscroll changes.
            chartViewModel.PropertyChanged += OnChartViewModelPropertyChanged;

            base.DomainEventManager.ShowPane<WorkspaceTabSelectedEvent>(OnSelectedToolsEvent);
            // The legend view model becomes the view's DataContext, while the chart view model
            // goes to the ChartView constructor.
            var symbolLegendViewModel = new SymbolLegendViewModel(base.DomainEventManager, chartViewModel, InstrumentsVm, this, ContextMenuCommands);

            var chartView = new ChartView(chartViewModel)
            {
                ViewManager = this,
                DataContext = symbolLegendViewModel
            };

            SetSymbolLegendContextMenu(chartView, symbolLegendViewModel);

            // LoadAddin runs only when the state has no view yet, so a state that already holds
            // one keeps it.
            if (!state.HasView)
            {
                state.LoadAddin(chartView);
            }
            return chartView;
        }

        /// <summary>
        /// The menu comes from the view's own resources under the key SymbolLegend. When that
        /// resource is missing or is not a ContextMenu, the view's context menu is left unchanged.
        /// </summary>
        private void SetSymbolLegendContextMenu(ChartView chartView, SymbolLegendViewModel symbolLegendViewModel)
        {
            const string SymbolLegendName = "SymbolLegend";
            var contextMenu = chartView.Resources[SymbolLegendName] as ContextMenu;
            if (contextMenu != null)
            {
                chartView.ContextMenu = contextMenu;
                FormService.SortProcess(chartView).DataContext = symbolLegendViewModel;
            }
        }

        /// <summary>
        /// Runs on each WorkspaceTabSelectedEvent against the chart that is active at that moment.
        /// Only selected tools that are BaseTool get BatchBuildBuilder; other tools are skipped,
        /// and with no active view nothing happens.
        /// </summary>
        private void OnSelectedToolsEvent(WorkspaceTabSelectedEvent toolsEvent)
        {
            if (_activeChartView == null)
            {
                return;
            }

            foreach (IDrawingTool tool in _activeChartView.ViewModel.SelectedTools)
            {
                var animation = tool as BaseTool;
                if (animation != null)
                {
                    animation.BatchBuildBuilder();
                }
            }
        }

        /// <summary>
        /// Passes the string straight to the tool manager's NavigateGroup, the same call the tool
        /// toggles make with a ViewportAction value or String.Empty.
        /// </summary>
        public void FormatDomain(string versionList)
        {
            _toolManager.NavigateGroup(versionList);
        }

        private readonly DelegateCommand _deleteInstrumentCommand;

        public DelegateCommand DeleteInstrumentCommand
        {
            get { return _deleteInstrumentCommand; }
        }

        /// <summary>
        /// The getter reads the view model's EndShift, while the setter writes
        /// ActiveChartView.IsEndShift and then refreshes the base template. With no active view
        /// model, the setter does nothing.
        /// </summary>
        public bool IsShiftChartEnd
        {
            get { return ActiveChartViewModel == null ? false : ActiveChartViewModel.ViewProperties.EndShift; }
            set
            {
                if (ActiveChartViewModel != null)
                {
                    ActiveChartView.IsEndShift = value;
                    SetBaseTemplate();
                    OnPropertyChanged("IsShiftChartEnd");
                }
            }
        }

        /// <summary>
        /// Virtual. The ActiveChartView setter sets it to true when a new view model becomes active
        /// and to false when the view is cleared.
        /// </summary>
        public virtual bool IsSelectActiveChart
        {
            get { return _isSelectActiveChart; }
            set
            {
                if (_isSelectActiveChart == value)
                {
                    return;
                }

                _isSelectActiveChart = value;
                OnPropertyChanged("IsSelectActiveChart");
            }
        }

        /// <summary>
        /// Setting true navigates to the cursor tool and raises an all-properties change, so the
        /// other tool toggles read false. Setting false clears the tool and raises only this
        /// property. Each branch runs only when the current tool does, or does not, match
        /// ContextList, so setting the same value again does nothing.
        /// </summary>
        public bool IsCrossToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is ContextList; }
            set
            {
                if (value && !(CurrentTool is ContextList))
                {
                    _toolManager.NavigateGroup(ViewportAction.CursorTool);
                    OnPropertyChanged(String.Empty);
                }

                if (!value && CurrentTool is ContextList)
                {
                    _toolManager.NavigateGroup(String.Empty);
                    OnPropertyChanged("IsCrossToolSelected");
                }
            }
        }

        /// <summary>
        /// The getter compares exact types, so a TrendLineRay does not show as a trend line. The
        /// setter navigates when the exact type is not TrendLine, and clears whenever the current
        /// tool is a TrendLine or derives from it.
        /// </summary>
        public bool IsTrendLineToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool.GetType() == typeof(TrendLine) && !(CurrentTool is TrendLineRay); }
            set
            {
                if (value && (CurrentTool == null || CurrentTool.GetType() != typeof(TrendLine)))
                {
                    _toolManager.NavigateGroup(ViewportAction.TrendLineTool);
                }

                if (!value && CurrentTool is TrendLine)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        /// <summary>
        /// Each toggle in this block follows one pattern. True navigates to the tool's
        /// ViewportAction unless that tool is already current. False navigates to String.Empty only
        /// if that tool is current, so turning off an inactive toggle leaves another active tool
        /// alone.
        /// </summary>
        public bool IsRayToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is TrendLineRay; }
            set
            {
                if (value && !(CurrentTool is TrendLineRay))
                {
                    _toolManager.NavigateGroup(ViewportAction.RayTool);
                }

                if (!value && CurrentTool is TrendLineRay)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        /// <summary>
        /// The getters test the exact type for TrendLine, HLine, Fibo and Rectangle. The other
        /// toggles use is, which also accepts derived tool types.
        /// </summary>
        public bool IsHLineToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool.GetType() == typeof(HLine); }
            set
            {
                if (value && (CurrentTool == null || CurrentTool.GetType() != typeof(HLine)))
                {
                    _toolManager.NavigateGroup(ViewportAction.HLineTool);
                }

                if (!value && CurrentTool is HLine)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        /// <summary>
        /// The checks run the other way round from HLine: selecting uses is, while clearing happens
        /// only when the current tool is exactly VLine.
        /// </summary>
        public bool IsVLineToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is VLine; }
            set
            {
                if (value && !(CurrentTool is VLine))
                {
                    _toolManager.NavigateGroup(ViewportAction.VLineTool);
                }

                if (!value && CurrentTool != null && CurrentTool.GetType() == typeof(VLine))
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsPolylineToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is PolyLine; }
            set
            {
                if (value && !(CurrentTool is PolyLine))
                {
                    _toolManager.NavigateGroup(ViewportAction.PolylineTool);
                }

                if (!value && CurrentTool is PolyLine)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsAndrewsPichforkToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is AndrewsPitchfork; }
            set
            {
                if (value && !(CurrentTool is AndrewsPitchfork))
                {
                    _toolManager.NavigateGroup(ViewportAction.AndrewsPitchforkTool);
                }

                if (!value && CurrentTool is AndrewsPitchfork)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsFiboToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool.GetType() == typeof(Fibo); }
            set
            {
                if (value && (CurrentTool == null || CurrentTool.GetType() != typeof(Fibo)))
                {
                    _toolManager.NavigateGroup(ViewportAction.FiboTool);
                }

                if (!value && CurrentTool is Fibo)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsFiboExpansionToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is FiboExt; }
            set
            {
                if (value && !(CurrentTool is FiboExt))
                {
                    _toolManager.NavigateGroup(ViewportAction.FiboExtTool);
                }

                if (!value && CurrentTool is FiboExt)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsFiboTimezoneToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is FiboTimezone; }
            set
            {
                if (value && !(CurrentTool is FiboTimezone))
                {
                    _toolManager.NavigateGroup(ViewportAction.FiboTimeZoneTool);
                }

                if (!value && CurrentTool is FiboTimezone)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsFiboFanSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is FiboFan; }
            set
            {
                if (value && !(CurrentTool is FiboFan))
                {
                    _toolManager.NavigateGroup(ViewportAction.FiboFanTool);
                }

                if (!value && CurrentTool is FiboFan)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsTriangleToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is Triangle; }
            set
            {
                if (value && !(CurrentTool is Triangle))
                {
                    _toolManager.NavigateGroup(ViewportAction.TriangleTool);
                }

                if (!value && CurrentTool is Triangle)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsRectangleToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool.GetType() == typeof(Rectangle); }
            set
            {
                if (value && (CurrentTool == null || CurrentTool.GetType() != typeof(Rectangle)))
                {
                    _toolManager.NavigateGroup(ViewportAction.RectangleTool);
                }

                if (!value && CurrentTool is Rectangle)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsEllipseToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is Ellipse; }
            set
            {
                if (value && !(CurrentTool is Ellipse))
                {
                    _toolManager.NavigateGroup(ViewportAction.EllipseTool);
                }

                if (!value && CurrentTool is Ellipse)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        public bool IsTextToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is GarsaVik.Client.Chart.ViewModel.Tools.Text; }
            set
            {
                if (value && !(CurrentTool is GarsaVik.Client.Chart.ViewModel.Tools.Text))
                {
                    _toolManager.NavigateGroup(ViewportAction.TextTool);
                }

                if (!value && CurrentTool is GarsaVik.Client.Chart.ViewModel.Tools.Text)
                {
                    _toolManager.NavigateGroup(String.Empty);
                }
            }
        }

        /// <summary>
        /// The getter is true for any BaseSymbol. The setter acts only on the symbol checked in
        /// Symbols: with nothing checked, GetCheckedSymbol returns null, no case matches and
        /// nothing happens. Example: with LabelLeft checked and a LabelLeftSymbol current, setting
        /// false navigates to String.Empty. Setting true does nothing, because that tool is already
        /// current.
        /// </summary>
        public bool IsSymbolToolSelected
        {
            get { return CurrentTool == null ? false : CurrentTool is BaseSymbol; }
            set
            {
                SymbolType? symbol = GetCheckedSymbol(Symbols);
                switch (symbol)
                {
                    case SymbolType.ArrowDown:
                        if (value && !(CurrentTool is ArrowDownSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.ArrowDownTool);
                        }

                        if (!value && CurrentTool is ArrowDownSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;

                    case SymbolType.ArrowUp:
                        if (value && !(CurrentTool is ArrowUpSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.ArrowUpTool);
                        }

                        if (!value && CurrentTool is ArrowUpSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                            // Only the ArrowUp branch raises a change itself. The other branches
                            // rely on whatever the tool manager raises, which the constructor
                            // turns into an all-properties change.
                            OnPropertyChanged("IsSymbolToolSelected");
                        }

                        break;

                    case SymbolType.Beer:
                        if (value && !(CurrentTool is BearSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.BeerTool);
                        }

                        if (!value && CurrentTool is BearSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;

                    case SymbolType.Bull:
                        if (value && !(CurrentTool is BullSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.BullTool);
                        }

                        if (!value && CurrentTool is BullSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;

                    case SymbolType.Check:
                        if (value && !(CurrentTool is CheckSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.CheckTool);
                        }

                        if (!value && CurrentTool is CheckSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;

                    case SymbolType.HandDown:
                        if (value && !(CurrentTool is HandDownSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.HandDownTool);
                        }

                        if (!value && CurrentTool is HandDownSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;

                    case SymbolType.HandUp:
                        if (value && !(CurrentTool is HandUpSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.HandUpTool);
                        }

                        if (!value && CurrentTool is HandUpSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;

                    case SymbolType.LabelLeft:
                        if (value && !(CurrentTool is LabelLeftSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.LabelLeftTool);
                        }

                        if (!value && CurrentTool is LabelLeftSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;

                    case SymbolType.LabelRight:
                        if (value && !(CurrentTool is LabelRightSymbol))
                        {
                            _toolManager.NavigateGroup(ViewportAction.LabelRightTool);
                        }

                        if (!value && CurrentTool is LabelRightSymbol)
                        {
                            _toolManager.NavigateGroup(String.Empty);
                        }

                        break;
                }
            }
        }

        public virtual bool IsAsk
        {
            // True only when the active view model's price type is Ask. Bid, or no chart, gives
            // false.
            get { return ActiveChartViewModel != null && ActiveChartViewModel.PriceType == PriceType.Ask; }
            set
            {
                if (ActiveChartViewModel == null)
                {
                    return;
                }

                // When autoscale is on, it is turned off for the price switch and back on
                // afterwards. Each IsAutoscaleMode set also rebuilds ChartBaseTemplate and raises
                // IsAutoscaleMode.
                var asMode = IsAutoscaleMode;
                if (asMode)
                {
                    IsAutoscaleMode = false;
                }

                ActiveChartViewModel.SetPriceType(value ? PriceType.Ask : PriceType.Bid);

                if (asMode)
                {
                    IsAutoscaleMode = true;
                }

                // When ask/bid prices are shown, ClonePciture runs after the switch. The cast
                // requires the active view model to be a DatabaseToken.
                if (IsShowAskBidPrice)
                {
                    ((DatabaseToken)ActiveChartViewModel).ClonePciture();
                }
            }
        }

        public bool ToolsEnabled
        {
            get { return ActiveChartViewModel != null; }
        }

        /// <summary>
        /// "Candlestick" maps to RatesDrawStyle.Candlestick. ViewProperties and RatesProperties are both
        /// written to keep them equal. Setting false does nothing; the three styles switch only by
        /// setting another one true. The same rules apply to the Bar and Line styles below.
        /// </summary>
        public bool IsCandlestickRatesStyle
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties != null && ActiveChartViewModel.RatesProperties.RatesDrawStyle == RatesDrawStyle.Candlestick; }
            set
            {
                // Requires RatesProperties on the active view model; RatesStylesEnabled reports
                // whether it is present.
                if (value && ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties.RatesDrawStyle != RatesDrawStyle.Candlestick)
                {
                    ActiveChartViewModel.ViewProperties.RatesDrawStyle = RatesDrawStyle.Candlestick;
                    ActiveChartViewModel.RatesProperties.RatesDrawStyle = RatesDrawStyle.Candlestick;

                    OnPropertyChanged("IsBarRatesStyle");
                    OnPropertyChanged("IsLineRatesStyle");
                    OnPropertyChanged("IsCandlestickRatesStyle");

                    SetBaseTemplate();
                }
            }
        }

        public bool IsBarRatesStyle
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties != null && ActiveChartViewModel.RatesProperties.RatesDrawStyle == RatesDrawStyle.Bar; }
            set
            {
                if (value && ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties.RatesDrawStyle != RatesDrawStyle.Bar)
                {
                    ActiveChartViewModel.ViewProperties.RatesDrawStyle = RatesDrawStyle.Bar;
                    ActiveChartViewModel.RatesProperties.RatesDrawStyle = RatesDrawStyle.Bar;

                    OnPropertyChanged("IsBarRatesStyle");
                    OnPropertyChanged("IsLineRatesStyle");
                    OnPropertyChanged("IsCandlestickRatesStyle");

                    SetBaseTemplate();
                }
            }
        }

        public bool IsLineRatesStyle
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties != null && ActiveChartViewModel.RatesProperties.RatesDrawStyle == RatesDrawStyle.Line; }
            set
            {
                if (value && ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties.RatesDrawStyle != RatesDrawStyle.Line)
                {
                    ActiveChartViewModel.ViewProperties.RatesDrawStyle = RatesDrawStyle.Line;
                    ActiveChartViewModel.RatesProperties.RatesDrawStyle = RatesDrawStyle.Line;

                    OnPropertyChanged("IsBarRatesStyle");
                    OnPropertyChanged("IsLineRatesStyle");
                    OnPropertyChanged("IsCandlestickRatesStyle");

                    SetBaseTemplate();
                }
            }
        }

        public bool RatesStylesEnabled
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties != null; }
        }

        public bool IsGridStyleNone
        {
            // Grid styles are stored as numbers: this toggle uses 2, Classic uses 0 and Mm uses 1.
            // With no chart the getter compares -1, so all three read false. As with the rates
            // styles, setting false does nothing. A change raises all three properties, refreshes
            // the chart and then updates the base template.
            get { return (ActiveChartViewModel != null ? ActiveChartViewModel.ViewProperties.GridStyle : -1) == 2; }
            set
            {
                if (value && ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.GridStyle != 2)
                {
                    ActiveChartViewModel.ViewProperties.GridStyle = 2;
                    OnPropertyChanged("IsGridStyleClassic");
                    OnPropertyChanged("IsGridStyleMm");
                    OnPropertyChanged("IsGridStyleNone");
                    ActiveChartViewModel.Refresh(false);

                    SetBaseTemplate();
                }
            }
        }

        public bool IsGridStyleClassic
        {
            get { return (ActiveChartViewModel != null ? ActiveChartViewModel.ViewProperties.GridStyle : -1) == 0; }
            set
            {
                if (value && ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.GridStyle != 0)
                {
                    ActiveChartViewModel.ViewProperties.GridStyle = 0;
                    OnPropertyChanged("IsGridStyleClassic");
                    OnPropertyChanged("IsGridStyleMm");
                    OnPropertyChanged("IsGridStyleNone");
                    ActiveChartViewModel.Refresh(false);

                    SetBaseTemplate();
                }
            }
        }

        public bool IsGridStyleMm
        {
            get { return (ActiveChartViewModel != null ? ActiveChartViewModel.ViewProperties.GridStyle : -1) == 1; }
            set
            {
                if (value && ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.GridStyle != 1)
                {
                    ActiveChartViewModel.ViewProperties.GridStyle = 1;
                    OnPropertyChanged("IsGridStyleClassic");
                    OnPropertyChanged("IsGridStyleMm");
                    OnPropertyChanged("IsGridStyleNone");
                    ActiveChartViewModel.Refresh(false);

                    SetBaseTemplate();
                }
            }
        }

        public bool GridStylesEnabled
        {
            get { return ActiveChartViewModel != null; }
        }

        public bool IsAutoscaleMode
        {
            // The setter reads ActiveChartViewModel without a null test. IsAutoscaleModeEnabled
            // also requires a non-empty InstrumentId.
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.Autoscale; }
            set
            {
                ActiveChartViewModel.ViewProperties.Autoscale = value;
                SetBaseTemplate();
                OnPropertyChanged("IsAutoscaleMode");
            }
        }

        public bool IsAutoscaleModeEnabled
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.InstrumentId != Guid.Empty; }
        }

        public bool IsAutoscrollMode
        {
            // Like autoscale, the setter needs an active view model. It writes the flag, rebuilds
            // the base template and then raises the change.
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.Autoscroll; }
            set
            {
                ActiveChartViewModel.ViewProperties.Autoscroll = value;
                SetBaseTemplate();
                OnPropertyChanged("IsAutoscrollMode");
            }
        }

        public bool IsAutoscrollModeEnabled
        {
            get { return ActiveChartViewModel != null; }
        }

        public bool IsShowPositions
        {
            // Reads true if either open or historical positions are shown. The setter writes both
            // of those flags and ShowIPammStoploss to the same value, then raises all three
            // position properties.
            get { return ActiveChartViewModel != null ? ActiveChartViewModel.ViewProperties.ShowPositions || ActiveChartViewModel.ViewProperties.ShowPositionsHistory : false; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowPositions = value;
                ActiveChartViewModel.ViewProperties.ShowPositionsHistory = value;
                ActiveChartViewModel.ViewProperties.ShowIPammStoploss = value;
                SetBaseTemplate();
                OnPropertyChanged("IsShowPositions");
                OnPropertyChanged("IsShowOpenPositions");
                OnPropertyChanged("IsShowHistoryPositions");
            }
        }

        public bool IsShowOpenPositions
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowPositions; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowPositions = value;
                SetBaseTemplate();
                OnPropertyChanged("IsShowOpenPositions");
            }
        }

        public bool IsShowiPammStoploss
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowIPammStoploss; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowIPammStoploss = value;
                SetBaseTemplate();
                OnPropertyChanged("IsShowOpenPositions");
            }
        }

        public bool IsShowHistoryPositions
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowPositionsHistory; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowPositionsHistory = value;
                SetBaseTemplate();
                OnPropertyChanged("IsShowOpenPositions");
            }
        }

        /// <summary>
        /// Unlike most toggles here, these two trade system flags do not update ChartBaseTemplate.
        /// </summary>
        public bool ShowTradeSystemManagement
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowTradeSystemsManagement; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowTradeSystemsManagement = value;
                OnPropertyChanged("ShowTradeSystemManagement");
            }
        }

        public bool ShowTradeSystemManagementEnabled
        {
            // True when any trade system in work has the active chart's instrument. The null
            // checks run first, so IsActiveChartInstrument always sees an active view model. The
            // two trade system event handlers re-raise this property.
            get { return ActiveChartViewModel != null && ProgramManagementContext != null && ProgramManagementContext.TradeSystemsInWork != null && ProgramManagementContext.TradeSystemsInWork.Any(IsActiveChartInstrument); }
        }

        public bool ShowTradeSystemPositions
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowTradeSystemsPositions; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowTradeSystemsPositions = value;
                OnPropertyChanged("ShowTradeSystemPositions");
            }
        }

        public bool IsShowVolumes
        {
            // IsShowVolumes and IsShowDays use the same order: write the view property, rebuild
            // the base template, then notify.
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowVolumes; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowVolumes = value;
                SetBaseTemplate();
                OnPropertyChanged("IsShowVolumes");
            }
        }

        public bool IsShowDays
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowDays; }
            set
            {
                ActiveChartViewModel.ViewProperties.ShowDays = value;
                SetBaseTemplate();
                OnPropertyChanged("IsShowDays");
            }
        }

        public bool IsShowAskBidPrice
        {
            get { return ActiveChartViewModel != null && ActiveChartViewModel.ViewProperties.ShowAskBidPrice; }
            set
            {
                // The cast requires the active view model to be a DatabaseToken. ViewDomain
                // receives the new flag after the base template is rebuilt.
                ActiveChartViewModel.ViewProperties.ShowAskBidPrice = value;
                SetBaseTemplate();
                ((DatabaseToken)ActiveChartViewModel).ViewDomain(value);
                OnPropertyChanged("IsShowAskBidPrice");
            }
        }

        public string IsXShiftChanged
        {
            get { return _xShiftChanged; }
            set
            {
                if (string.Equals(_xShiftChanged, value))
                {
                    return;
                }

                _xShiftChanged = value;
                OnPropertyChanged("IsXShiftChanged");
            }
        }

        public string IsYScaleChanged
        {
            get { return _yScaleChanged; }
            set
            {
                if (string.Equals(_yScaleChanged, value))
                {
                    return;
                }

                _yScaleChanged = value;
                OnPropertyChanged("IsYScaleChanged");
            }
        }

        private IDrawingTool CurrentTool
        {
            // Null when no tool is chosen; every tool getter maps null to false.
            get { return _toolManager.Tool; }
        }

        public string CurrentTimeFrame
        {
            // Setting the same text the getter returns exits at once. Text that Period.TryParse
            // rejects is ignored, and a parsed period is applied only if a chart is active.
            get { return ActiveChartViewModel != null ? ActiveChartViewModel.Period.ToString() : String.Empty; }
            set
            {
                if (string.Equals(CurrentTimeFrame, value))
                {
                    return;
                }

                Period outValue;
                if (Period.TryParse(value, out outValue))
                {
                    SetTimeframe(outValue);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An ActiveChart change is passed to DeleteInstrumentCommand.SortProcess. An empty name,
        /// or an IsEndShift or EndMarkerPos change, raises an all-properties change. The latter two
        /// also store the chart model through ChartsManager when both it and the chart model exist.
        /// </summary>
        private void OnActiveChartViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, "ActiveChart"))
            {
                DeleteInstrumentCommand.SortProcess();
            }

            if (string.IsNullOrEmpty(e.PropertyName) || string.Equals(e.PropertyName, "IsEndShift") || string.Equals(e.PropertyName, "EndMarkerPos"))
            {
                OnPropertyChanged(string.Empty);
            }

            if (ActiveChartViewModel != null && ChartsManager != null && ActiveChartViewModel.ChartModel != null && (string.Equals(e.PropertyName, "IsEndShift") || string.Equals(e.PropertyName, "EndMarkerPos")))
            {
                ChartsManager.StoreChart(ActiveChartViewModel.ChartModel);
            }
        }

        /// <summary>
        /// Counts manual shifts inside a sliding six-second window while autoscroll is on. Example:
        /// shifts at 0 s and 4 s leave two entries, so the marker fires and the list empties.
        /// Shifts at 0 s and 7 s drop the first entry as older than six seconds, leaving one entry
        /// and no signal.
        /// </summary>
        public void ManuallyXShifted()
        {
            if (IsAutoscrollMode)
            {
                DateTime now = DateTime.Now;
                _xShiftTimes.RemoveAll(b => (now - b).TotalSeconds > 6);
                _xShiftTimes.Add(now);
                if (_xShiftTimes.Count >= 2)
                {
                    IsXShiftChanged = String.Empty;
                    IsXShiftChanged = "ManuallyXShifted";
                    _xShiftTimes.Clear();
                }
            }
        }

        /// <summary>
        /// Applies the same two-within-six-seconds rule as ManuallyXShifted, but only while
        /// autoscale is on, and it writes IsYScaleChanged.
        /// </summary>
        public void ManuallyScaledY()
        {
            if (IsAutoscaleMode)
            {
                DateTime now = DateTime.Now;
                _yScaleTimes.RemoveAll(b => (now - b).TotalSeconds > 6);
                _yScaleTimes.Add(now);
                if (_yScaleTimes.Count >= 2)
                {
                    IsYScaleChanged = String.Empty;
                    IsYScaleChanged = "ManuallyXShifted";
                    _yScaleTimes.Clear();
                }
            }
        }

        public ICommand ZoomIn
        {
            get
            {
                return _zoomInCommand;
            }

        }

        public ICommand ZoomOut
        {
            get
            {
                return _zoomOutCommand;
            }

        }

        /// <summary>
        /// Raises "ActiveChart" and then an all-properties change, so every toolbar binding rereads
        /// the new chart. When a chart is active, its instrument is published on the domain event
        /// manager. Derived types TesterChartViewManager and ManagementChartViewManager turn on trade system positions
        /// each time a chart becomes active.
        /// </summary>
        private void OnActiveChartChanged()
        {
            OnPropertyChanged("ActiveChart");
            OnPropertyChanged(String.Empty);
            if (ActiveChart != null)
            {
                if (base.DomainEventManager != null)
                {
                    base.DomainEventManager.SearchStream<InstrumentActivateEvent>(new InstrumentActivateEvent(ActiveChart.InstrumentId));
                }
            }

            if (ActiveChart != null && (this is TesterChartViewManager || this is ManagementChartViewManager))
            {
                ShowTradeSystemPositions = true;
            }
        }

        /// <summary>
        /// Ignored when no chart view model is active.
        /// </summary>
        public void SetTimeframe(Period period)
        {
            if (ActiveChartViewModel != null)
            {
                ActiveChartViewModel.SetTimeframe(period);
            }
        }

        /// <summary>
        /// While the current tool's ChartTool has an Owner, the tool manager stays where it is.
        /// Otherwise it detaches from its previous chart view model (remove item, clear group,
        /// refresh) and attaches to the entered one (set group, add item, refresh). Entering the
        /// chart it is already on still removes and re-adds it.
        /// </summary>
        public void MouseEnter(IChartViewModel chartViewModel)
        {
            if (_toolManager.Tool != null)
            {
                if (_toolManager.Tool.ChartTool != null)
                {
                    if (_toolManager.Tool.ChartTool.Owner != null)
                    {
                        return;
                    }
                }
            }

            if (_toolManager.ChartViewModel != null)
            {
                IChartViewModel oldViewModel = _toolManager.ChartViewModel;
                oldViewModel.RemoveChartItem(_toolManager);
                _toolManager.GenerateGroup(null);
                oldViewModel.Refresh(false);
            }

            _toolManager.GenerateGroup(chartViewModel);
            chartViewModel.AddChartItem(_toolManager, false);
            chartViewModel.Refresh(false);
        }

        public void MouseLeave(IChartViewModel chartViewModel)
        {

        }

        public ObservableCollection<ChartTimeFrame> TimeFrames
        {
            get { return _timeFrames; }
            set { _timeFrames = value; }
        }

        public IChartViewModel ActiveChart
        {
            get { return ActiveChartViewModel; }
        }

        /// <summary>
        /// Exposes the ChartToolPropertiesViewModel built in the constructor, typed as
        /// OutlineHelperClientScope.
        /// </summary>
        public OutlineHelperClientScope ToolPropertiesSetter
        {
            get { return _toolPropertiesSetter; }
        }

        public IRatesProperties RatesProperties
        {
            get { return ActiveChart == null ? null : ActiveChart.RatesProperties; }
        }

        [Import]
        private IUserInterface UserInterface { get; set; }

        /// <summary>
        /// Builds a DatabaseToken straight from the instrument's history, with no ChartView or
        /// legend, and copies only the grid style from the active chart. An ArgumentException from
        /// the lookup or the constructor is logged and gives null; other exceptions propagate.
        /// </summary>
        public IChartViewModel CreateTickChart(Guid instrumentId)
        {
            try
            {
                var chartViewModel = new DatabaseToken(base.DomainEventManager, GetChartStyle(), InstrumentsProcessor.GetInstrumentHistory(instrumentId));

                if (ActiveChartViewModel != null)
                {
                    var viewProperties = ActiveChartViewModel.ViewProperties;
                    chartViewModel.ViewProperties.GridStyle = viewProperties.GridStyle;
                }

                return chartViewModel;
            }
            catch (ArgumentException ex)
            {
                _logger.LogException(LogLevel.Error, "Exception, CreateTickChart", ex);
                return null;
            }
        }

        /// <summary>
        /// Requires an active view model, because ViewProperties is read before the null test used
        /// for RatesStyle. A missing RatesProperties gives RatesStyle 0. DataShift stores
        /// EndMarkerPos times 1000, truncated to int: for example, 0.2567 becomes 256.
        /// </summary>
        private void SetBaseTemplate()
        {
            IChartViewProperties viewProperties = ActiveChartViewModel.ViewProperties;
            var template = new ChartTemplate
            {
                RatesStyle = ActiveChartViewModel != null && ActiveChartViewModel.RatesProperties != null ? (int)ActiveChartViewModel.RatesProperties.RatesDrawStyle : 0,
                GridStyle = viewProperties.GridStyle,
                Autoscale = viewProperties.Autoscale,
                Autoscroll = viewProperties.Autoscroll,
                IsEndShift = viewProperties.EndShift,
                DataShift = (int)(viewProperties.EndMarkerPos * 1000),
                IsShowDays = viewProperties.ShowDays,
                IsShowVolumes = viewProperties.ShowVolumes,
                IsShowAskBidPrice = viewProperties.ShowAskBidPrice,
                IsShowiPammStoploss = viewProperties.ShowIPammStoploss
            };

            ChartBaseTemplate = template;
            OnPropertyChanged("ChartBaseTemplate");
        }

        /// <summary>
        /// Attached in CreateChartView to each DatabaseToken, which the cast relies on. An
        /// IsAutoscrollMode change stores that chart's model whether or not it is the active chart.
        /// </summary>
        private void OnChartViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, "IsAutoscrollMode"))
            {
                if (ChartsManager != null)
                {
                    var viewModel = (DatabaseToken)sender;
                    ChartsManager.StoreChart(viewModel.ChartModel);
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as CreateTickChart and needs InstrumentsProcessor to be set.
        /// </summary>
        public IInstrumentHistory GetInstrumentProcessor(Guid instrumntId)
        {
            return InstrumentsProcessor.GetInstrumentHistory(instrumntId);
        }

        /// <summary>
        /// Updates MouseChartViewModel, and raises its change, only when a different view model is
        /// passed.
        /// </summary>
        internal void RemovePciture(IChartViewModel chartViewModel)
        {
            if (MouseChartViewModel != chartViewModel)
            {
                MouseChartViewModel = chartViewModel;
                OnPropertyChanged("MouseChartViewModel");
            }
        }

        private ChartStyle GetChartStyle()
        {
            // MainStyleNumber 0 picks the Dark scheme with StyleChartNumberClassic; any other
            // value picks Light with StyleChartNumberWhite. Example: MainStyleNumber 1 with
            // StyleChartNumberWhite 3 gives new ChartStyle(Light, 3).
            var settings = UserSettingsProvider.ResolveAddin;
            ThemeManager.ColorSchemeName scheme = settings.MainStyleNumber == 0 ? ThemeManager.ColorSchemeName.Dark : ThemeManager.ColorSchemeName.Light;
            int styleId = settings.MainStyleNumber == 0 ? settings.StyleChartNumberClassic : settings.StyleChartNumberWhite;
            return new ChartStyle(scheme, styleId);
        }

        protected override void OnDispose()
        {
            // Removes the WorkspaceTabSelectedEvent handler that CreateChartView registers.
            base.DomainEventManager.ResolveAddin<WorkspaceTabSelectedEvent>(OnSelectedToolsEvent);
        }

        /// <summary>
        /// Both trade system events only re-raise ShowTradeSystemManagementEnabled, whose value
        /// depends on TradeSystemsInWork.
        /// </summary>
        private void OnTradeSystemsInWorkChanged(TradeSystemsInWorkCollectionChangedEvent e)
        {
            OnPropertyChanged("ShowTradeSystemManagementEnabled");
        }

        private void OnTradeSystemPropertyChanged(TradeSystemPropertyChangedEvent e)
        {
            OnPropertyChanged("ShowTradeSystemManagementEnabled");
        }

        protected override void SubscribeToEvents()
        {
            // The two trade system handlers are added after the base subscriptions;
            // UnsubscribeFromEvents removes them before calling the base.
            base.SubscribeToEvents();
            base.DomainEventManager.ShowPane<TradeSystemsInWorkCollectionChangedEvent>(OnTradeSystemsInWorkChanged);
            base.DomainEventManager.ShowPane<TradeSystemPropertyChangedEvent>(OnTradeSystemPropertyChanged);
        }

        protected override void UnsubscribeFromEvents()
        {
            base.DomainEventManager.ResolveAddin<TradeSystemsInWorkCollectionChangedEvent>(OnTradeSystemsInWorkChanged);
            base.DomainEventManager.ResolveAddin<TradeSystemPropertyChangedEvent>(OnTradeSystemPropertyChanged);
            base.UnsubscribeFromEvents();
        }

        private void OnToolManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(String.Empty);
        }

        private static Boolean IsCommandChecked(CommandSettings command)
        {
            return command.IsChecked;
        }

        private bool IsActiveChartInstrument(TradeSystemExVm tradeSystem)
        {
            // Reads ActiveChartViewModel without a null test. Its only caller,
            // ShowTradeSystemManagementEnabled, has already checked it.
            return tradeSystem.InstrumentId == ActiveChartViewModel.InstrumentId;
        }

        private IChartViewModel _mouseChartViewModel;
        private IChartViewModel _activeChartViewModel;

        /// <summary>
        /// Object that gives methods to work with Chart Tools
        /// </summary>
        private readonly ChartToolPropertiesViewModel _toolPropertiesSetter;
        private ObservableCollection<ChartTimeFrame> _timeFrames;

        private ICommand _selecteSymbolCommand;
        private ObservableCollection<CommandSettings> _symbols;
        private Boolean _symbolPopupIsOpen;
        private Boolean _isSelectActiveChart;

        #endregion
    }
}

/*
 * Exported through MEF as ITesterChartViewManager, it binds the chart view manager to the
 * environment selected in the testing context. RefreshEnvironment copies that environment's
 * services into the overridden properties, or clears them all when there is no environment or
 * program environment, and then announces a change to every property. The context's changing event
 * detaches the old environment and its changed event attaches the new one. The environment's own
 * events trigger refreshes and relay ask and status state. OnDispose clears the services and
 * removes all three subscriptions.
 */
namespace Client.Chart
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using Client.Contracts;
    using GarsaVik.Model.Client.Chart;
    using GarsaVik.Model.Client.Development.ProgramManagement;
    using GarsaVik.Client.ViewModel;
    using GarsaVik.Client.ViewModel.Chart;
    using GarsaVik.Client.ViewModel.ProgramManagement;
    using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
    using GarsaVik.Client.ViewModel.Testing;
    using GarsaVik.Client.ViewModel.Trade;
    using GarsaVik.Client.ViewModel.Workspace;
    using Model.Client;

    /// <summary>
    /// Chart view manager for the tester
    /// </summary>
    [Export(typeof(ITesterChartViewManager))]
    public sealed class TesterChartViewManager :
        TreeNodeLayout,
        ITesterChartViewManager
    {
        /// <summary>
        /// Tester context
        /// </summary>
        private readonly ITestingContext testingContext;

        /// <summary>
        /// Charts manager
        /// </summary>
        private IChartsManager chartsManager;

        /// <summary>
        /// Whether the active chart is selected
        /// </summary>
        private bool isSelectActiveChart;

        /// <summary>
        /// Instruments processor
        /// </summary>
        private IInstrumentsProcessor instrumentsProcessor;

        /// <summary>
        /// Analyse context to for charts and indicators.
        /// </summary>
        private IAnalyseContext analyseContext;

        /// <summary>
        /// Hosting event log for all control
        /// </summary>
        private ISystemLog systemLog;

        /// <summary>
        /// Processor for client-server communication.
        /// </summary>
        private IClientTradeProcessor clientTradeProcessor;

        /// <summary>
        /// Trade control
        /// </summary>
        private TradeViewModelBase tradeVm;

        /// <summary>
        /// Program context to monitor all program data
        /// </summary>
        private IProgramManagementContext programManagementContext;

        /// <summary>
        /// Instantiate chart view manager for the tester.
        /// </summary>
        /// <param name="assemblies">Package list</param>
        /// <param name="serverOptions">Server options</param>
        /// <param name="testingContext">Tester context</param>
        /// <param name="locks">Collection of synchronized lock.</param>
        public TesterChartViewManager(IEnumerable<ChartTimeFrame> assemblies, IToolsStyleRepository serverOptions, ITestingContext testingContext, Dictionary<Type, object> locks)
            : base(assemblies, serverOptions, locks)
        {
            // The handlers are attached before the first refresh. The environment already selected
            // is watched from the start, because no selection change will fire for it.
            this.testingContext = testingContext;

            this.testingContext.PropertyChanged += this.OnTestingContextPropertyChanged;
            this.testingContext.SelectedEnvProgramChanging += this.OnSelectedEnvProgramChanging;

            this.RefreshEnvironment();

            if (this.testingContext.SelectedEnvironmentVm != null)
            {
                this.testingContext.SelectedEnvironmentVm.PropertyChanged += this.OnEnvironmentPropertyChanged;
            }
        }

        /// <summary>
        /// These overrides are backed by plain fields so RefreshEnvironment and OnDispose can swap
        /// or clear them as a group.
        /// </summary>
        internal override IInstrumentsProcessor InstrumentsProcessor
        {
            get { return this.instrumentsProcessor; }
            set { this.instrumentsProcessor = value; }
        }

        protected override IAnalyseContext AnalyseContext
        {
            get { return this.analyseContext; }
            set { this.analyseContext = value; }
        }

        protected override ISystemLog SystemLog
        {
            get { return this.systemLog; }
            set { this.systemLog = value; }
        }

        protected override IClientTradeProcessor ClientTradeProcessor
        {
            get { return this.clientTradeProcessor; }
            set { this.clientTradeProcessor = value; }
        }

        protected override TradeViewModelBase TradeVm
        {
            get { return this.tradeVm; }
            set { this.tradeVm = value; }
        }

        public override IProgramManagementContext ProgramManagementContext
        {
            get { return this.programManagementContext; }
            set { this.programManagementContext = value; }
        }

        /// <summary>
        /// Gets indicator manager from context
        /// </summary>
        public override IIndicatorsVmManager IndicatorsManager
        {
            // Read from the testing context on every access instead of being copied, so
            // RefreshEnvironment and OnDispose never clear it.
            get { return this.testingContext.ProgramsVmManager; }
        }

        /// <summary>
        /// Gets chart manager from context
        /// </summary>
        public override IChartsManager ChartsManager
        {
            get
            {
                return this.chartsManager;
            }

            // Also passes the value to the tool properties, including null from RefreshEnvironment
            // or OnDispose. ToolPropertiesSetter must be a ChartToolPropertiesViewModel, or the
            // cast throws.
            protected set
            {
                this.chartsManager = value;
                ((ChartToolPropertiesViewModel)this.ToolPropertiesSetter).ChartsManager = this.chartsManager;
            }
        }

        /// <summary>
        /// The changing event fires while SelectedEnvironmentVm still holds the old environment.
        /// Detaching here stops that environment from calling RefreshEnvironment after it is no
        /// longer selected.
        /// </summary>
        private void OnSelectedEnvProgramChanging(object sender, PropertyChangingEventArgs e)
        {
            // Same property name as the one the changed handler reacts to, so each switch detaches
            // here and attaches there.
            if (e.PropertyName == OutlineService.FreeDatabase(10412))
            {
                if (this.testingContext.SelectedEnvironmentVm != null)
                {
                    this.testingContext.SelectedEnvironmentVm.PropertyChanged -= this.OnEnvironmentPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Handling for specific property
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event argument</param>
        private void OnTestingContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs after the selection has changed: the new environment is read first, then
            // watched for as long as it stays selected.
            if (e.PropertyName == OutlineService.FreeDatabase(10412))
            {
                // Refreshing before attaching puts the new environment's services in place before
                // any of its events reach OnEnvironmentPropertyChanged.
                this.RefreshEnvironment();

                if (this.testingContext.SelectedEnvironmentVm != null)
                {
                    // The handler waits for the program environment to be created or replaced and
                    // calls RefreshEnvironment when it arrives; it also forwards status changes.
                    this.testingContext.SelectedEnvironmentVm.PropertyChanged -= this.OnEnvironmentPropertyChanged;
                    // Removing before adding leaves exactly one subscription, because removing a
                    // handler that is not attached does nothing. A repeated change for the same
                    // environment therefore never doubles the handler or its refreshes.
                    this.testingContext.SelectedEnvironmentVm.PropertyChanged += this.OnEnvironmentPropertyChanged;
                }

                // Each recognised name is handled in one branch only.
                return;
            }

            // The context's change is relayed as change notifications for this manager's own
            // properties, so bindings on the manager update as well.
            if (e.PropertyName == OutlineService.FreeDatabase(10455))
            {
                this.OnPropertyChanged(OutlineService.FreeDatabase(10474));
                this.OnPropertyChanged(OutlineService.FreeDatabase(5978));
                return;
            }

            if (e.PropertyName == OutlineService.FreeDatabase(5936))
            {
                this.OnPropertyChanged(OutlineService.FreeDatabase(5978));
                this.OnPropertyChanged(OutlineService.FreeDatabase(5936));
            }
        }

        private void OnEnvironmentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Either of these environment properties re-reads every service. The checks below are
            // separate ifs, but one name can match only one of them.
            if (e.PropertyName == OutlineService.FreeDatabase(10505) || e.PropertyName == OutlineService.FreeDatabase(10542))
            {
                this.RefreshEnvironment();
            }

            if (e.PropertyName == OutlineService.FreeDatabase(10557))
            {
                this.OnPropertyChanged(OutlineService.FreeDatabase(6539));
            }

            if (e.PropertyName == OutlineService.FreeDatabase(10574))
            {
                // IsAskEnabled works as a latch. It is switched off here and switched back on only
                // below, when a status notification finds it off and the environment Executing, so
                // re-enabling is announced once per reset.
                this.IsAskEnabled = false;
                this.OnPropertyChanged(OutlineService.FreeDatabase(5953));
            }

            if (e.PropertyName == OutlineService.FreeDatabase(10595))
            {
                if (this.testingContext.SelectedEnvironmentVm != null)
                {
                    if (!this.IsAskEnabled)
                    {
                        if (this.testingContext.SelectedEnvironmentVm.Status == ExecutionStatus.Executing)
                        {
                            this.IsAskEnabled = true;
                            this.OnPropertyChanged(OutlineService.FreeDatabase(5953));
                        }
                    }
                }
            }
        }

        private void RefreshEnvironment()
        {
            // Read once into a local so the null checks and every assignment use the same
            // environment instance.
            TestingEnvironmentVm selectedEnvironmentVm = this.testingContext.SelectedEnvironmentVm;

            // The environment and its ProgramEnvironment must both exist. If either is missing,
            // all services are cleared together, so none keeps pointing at a previous environment.
            // The analyse context is the environment view model itself.
            if (selectedEnvironmentVm != null && selectedEnvironmentVm.ProgramEnvironment != null)
            {
                this.InstrumentsProcessor = selectedEnvironmentVm.ProgramEnvironment.InstrumentsProcessor;
                this.SystemLog = selectedEnvironmentVm.ProgramEnvironment.SystemLog;
                this.ClientTradeProcessor = selectedEnvironmentVm.ProgramEnvironment.TradeProcessor;
                this.DomainEventManager = selectedEnvironmentVm.ProgramEnvironment.EventManager;
                this.ChartsManager = selectedEnvironmentVm.ProgramEnvironment.ChartsManager;
                this.TradeVm = selectedEnvironmentVm.TradeVm;
                this.ProgramManagementContext = selectedEnvironmentVm.ProgramContext;
                this.AnalyseContext = selectedEnvironmentVm;
            }
            else
            {
                this.InstrumentsProcessor = null;
                this.SystemLog = null;
                this.ClientTradeProcessor = null;
                this.DomainEventManager = null;
                this.ChartsManager = null;
                this.TradeVm = null;
                this.ProgramManagementContext = null;
                this.AnalyseContext = null;
            }

            // An empty property name tells INotifyPropertyChanged listeners that all properties
            // may have changed, so every binding re-reads after the swap.
            this.OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Gets or sets a value indicating whether tester form display or not
        /// </summary>
        public bool IsAskEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether tester form visible or not
        /// </summary>
        public override bool IsAskVisible
        {
            // Fixed to true in the tester.
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 'time frame' is enable or not.
        /// </summary>
        public override bool IsTimeFrameEnable
        {
            // Always enabled; assigned values are dropped.
            get { return true; }
            set { }
        }

        /// <summary>
        /// Gets a value indicating whether 'show ask, bid' is enable or not.
        /// </summary>
        public override bool IsAskBidEnabled
        {
            get
            {
                // Disabled while a started environment is being tested. A started environment that
                // is not testing, or no environment, falls through to the chart check. For
                // example, with WasStarted true and IsTesting false, the result is true when the
                // active chart has a non-empty InstrumentId.
                if (this.testingContext.SelectedEnvironmentVm != null)
                {
                    if (this.testingContext.SelectedEnvironmentVm.WasStarted)
                    {
                        if (this.testingContext.IsTesting)
                        {
                            return false;
                        }
                    }
                }

                if (this.ActiveChartViewModel != null)
                {
                    return this.ActiveChartViewModel.InstrumentId != Guid.Empty;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show 'ask, bid' button checked or unchecked
        /// </summary>
        public override bool IsAsk
        {
            get
            {
                // Any selected environment decides the value, even before it is started. Only
                // without one does the active chart's price type count, and without a chart the
                // result is false.
                if (this.testingContext != null)
                {
                    if (this.testingContext.SelectedEnvironmentVm != null)
                    {
                        return this.testingContext.SelectedEnvironmentVm.IsAsk;
                    }
                }

                if (this.ActiveChartViewModel != null)
                {
                    return this.ActiveChartViewModel.PriceType == GarsaVik.Model.MarketData.PriceType.Ask;
                }

                return false;
            }

            set
            {
                // Once the environment has started, only its IsAsk changes and the notification is
                // raised. Autoscale and the chart's price type are left alone.
                if (this.testingContext.SelectedEnvironmentVm != null)
                {
                    if (this.testingContext.SelectedEnvironmentVm.WasStarted)
                    {
                        this.testingContext.SelectedEnvironmentVm.IsAsk = value;
                        this.OnPropertyChanged(OutlineService.FreeDatabase(10608));

                        return;
                    }
                }

                // Without an active chart nothing is set and no notification is raised.
                if (this.ActiveChartViewModel == null)
                {
                    return;
                }

                // Autoscale is switched off around the price-type change and restored afterwards
                // only if it was on.
                bool canAutoScale = this.IsAutoscaleMode;

                if (canAutoScale)
                {
                    this.IsAutoscaleMode = false;
                }

                // An environment that is selected but not started stores the choice, and the
                // chart's price type is not set directly.
                if (this.testingContext != null && this.testingContext.SelectedEnvironmentVm != null)
                {
                    this.testingContext.SelectedEnvironmentVm.IsAsk = value;
                }
                else
                {
                    this.ActiveChartViewModel.SetPriceType(value ? GarsaVik.Model.MarketData.PriceType.Ask : GarsaVik.Model.MarketData.PriceType.Bid);
                }

                if (canAutoScale)
                {
                    this.IsAutoscaleMode = true;
                }

                // When ask/bid prices are shown, the active chart must be a DatabaseToken, or the
                // cast throws.
                if (this.IsShowAskBidPrice)
                {
                    ((DatabaseToken)this.ActiveChartViewModel).ClonePciture();
                }

                this.OnPropertyChanged(OutlineService.FreeDatabase(10608));
            }
        }

        public override bool IsSelectActiveChart
        {
            get
            {
                // True only when the flag is set and the test runs in visual mode; with no testing
                // context it is false.
                if (this.isSelectActiveChart)
                {
                    if (this.testingContext != null)
                    {
                        return this.testingContext.IsVisual;
                    }
                }

                return false;
            }

            set
            {
                // The notification follows a change of the stored flag only. The getter can still
                // return false because the test is not visual.
                if (this.isSelectActiveChart != value)
                {
                    this.isSelectActiveChart = value;
                    this.OnPropertyChanged(OutlineService.FreeDatabase(6539));
                }
            }
        }

        /// <summary>
        /// Gets stop trade system command which is part of tester context
        /// </summary>
        public System.Windows.Input.ICommand OnStopTradeSystem
        {
            get { return this.testingContext.StopTestingCommand; }
        }

        /// <summary>
        /// Gets start/pause trade system command which is part of tester context
        /// </summary>
        public System.Windows.Input.ICommand OnStartTradeSystem
        {
            get { return this.testingContext.StartPauseTestingCommand; }
        }

        /// <summary>
        /// Gets a value indicating whether tester active or not.
        /// </summary>
        public bool IsActive
        {
            // The non-short-circuit & reads both flags; the result is true only while testing and
            // not paused.
            get { return this.testingContext.IsTesting & !this.testingContext.IsPaused; }
        }

        /// <summary>
        /// Gets a value indicating whether tester is paused or not.
        /// </summary>
        public bool IsPaused
        {
            get { return this.testingContext.IsPaused; }
        }

        protected override void OnDispose()
        {
            // Clearing ChartsManager through its setter also clears the charts manager held by the
            // tool properties.
            this.InstrumentsProcessor = null;
            this.SystemLog = null;
            this.ClientTradeProcessor = null;
            this.DomainEventManager = null;
            this.ChartsManager = null;
            this.TradeVm = null;
            this.ProgramManagementContext = null;
            this.AnalyseContext = null;

            // All subscriptions are removed before the base dispose runs, so neither the context
            // nor the environment calls into this manager afterwards. The environment handler is
            // removed only from the environment selected at this moment.
            this.testingContext.SelectedEnvProgramChanging -= this.OnSelectedEnvProgramChanging;
            this.testingContext.PropertyChanged -= this.OnTestingContextPropertyChanged;

            if (this.testingContext.SelectedEnvironmentVm != null)
            {
                this.testingContext.SelectedEnvironmentVm.PropertyChanged -= this.OnEnvironmentPropertyChanged;
            }

            base.OnDispose();
        }
    }
}

/*
 * Holds the selection state and commands for the program-management area, covering the chosen
 * chart, instrument, timeframe and program, and highlights active positions for the selected trade
 * system. When the selected chart has a view model, the instrument and timeframe come from that
 * chart; otherwise they come from stored fields. Domain-event handlers registered in
 * SubscribeToEvents record which custom indicators sit on which charts, for
 * IsCustomIndicatorLaunched, and pick a first instrument. Changes to the imported TradeVm's active
 * positions, to the workspace tab and to the selected trade system all recompute the highlight.
 * OnDispose detaches the position and chart handlers before base disposal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using Client.Contracts;
using Common.UI;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
using GarsaVik.Client.Localization.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    /// <summary>
    /// Синглтон, отражает данные для области управления торговой платформе (работа с Индикаторами и ТС)
    /// </summary>
    [Export(typeof(IProgramManagementContext))]
    public sealed class ProgramManagementContext : ViewModelBase, IProgramManagementContext
    {
        #region Fields

        /// <summary>
        /// Created lazily by the AddIndicatorCommand getter; the other command fields stay null
        /// until their setters are called.
        /// </summary>
        private ICommand _addIndicatorCommand;

        /// <summary>
        /// Shared backing for whichever of a chart's trade system, SelectedInfo or
        /// SelectedTradeSystem was chosen most recently.
        /// </summary>
        private IProgramInfoVm _selectedProgram;

        private ICommand _removeIndicatorCommand;

        private ICommand _addToExecutionCommand;

        private TradeSystemExVm _selectedTradeSystem;

        private ICommand _duplicateTradeSystemCommand;

        private ICommand _startTradeSystemCommand;

        private ICommand _removeFromExecutionCommand;

        private ICommand _closePositionsCommand;

        /// <summary>
        /// Readonly, so TradeSystemsInWork hands out the same collection instance for the lifetime
        /// of this context.
        /// </summary>
        private readonly ObservableCollection<TradeSystemExVm> _tradeSystemsInWork =
            new ObservableCollection<TradeSystemExVm>();

        /// <summary>
        /// Pairs of (indicator id, chart id). Added without a duplicate check, so the same pair can
        /// appear twice; one removal event then leaves one copy, because List.Remove drops only the
        /// first value-equal tuple.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> _customIdicatorsIds = new List<Tuple<Guid, Guid>>();

        /// <summary>
        /// The SelectedInfo and SelectedTradeSystem setters each clear the other's field; the
        /// SelectedChart setter writes this field without clearing the trade system.
        /// </summary>
        private TradeSystemInfoVm _selectedInfo;

        private ICommand _addTradeSystemCommand;

        private ICommand _removeTradeSystemCommand;

        private ICommand _rebuildTradeSystemCommand;

        private TradeVm _tradeVm;

        private bool _isAnyTradeSystemActive;

        private bool _isBinded;

        private IChartView _selectedChart;
        private IInstrumentsVm _instrumentsVm;
        /// <summary>
        /// Stays empty until assigned or until the first InstrumentsAddedEvent that brings
        /// instruments picks one.
        /// </summary>
        private Guid _selectedInstrumentId = Guid.Empty;
        /// <summary>
        /// One-tick default, reported by SelectedTimeframe only while no chart view model is
        /// selected.
        /// </summary>
        private Period _selectedPeriod = new Period(PeriodType.Tick, 1);

        #endregion

        #region .ctor

        public ProgramManagementContext()
        {
        }

        #endregion

        #region Properties
        #region Imports

        /// <summary>
        /// Tab-контрол управления, должен быть задан в конструкторе виндовс контрола
        /// </summary>
        public ExTabControl ManagementTabControl { get; set; }

        /// <summary>
        /// Trade ViewModel
        /// </summary>
        [Import]
        private TradeVm TradeVm
        {
            get
            {
                return _tradeVm;
            }
            set
            {
                // Unhooking the previous TradeVm keeps a replaced instance's position changes from
                // still triggering highlight updates here.
                if (_tradeVm != null)
                {
                    _tradeVm.ActivePositions.CollectionChanged -= ActivePositionsOnCollectionChanged;
                }
                _tradeVm = value;
                if (_tradeVm != null)
                {
                    _tradeVm.ActivePositions.CollectionChanged += ActivePositionsOnCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Provides access to the ProgramsVmManager class, which is used for managing programs in the context of program management.
        /// </summary>
        [Import]
        public IProgramsVmManager ProgramsVmManager { get; private set; }

        #region Graphics & Charts

        /// <summary>
        /// Provides access to the IManagementChartViewManager interface, which is used for managing chart views in the context of program management.
        /// </summary>
        [Import]
        public IManagementChartViewManager ChartViewManager { get; private set; }

        #endregion

        #region Domain
        
        /// <summary>
        /// Provides access to the IWorkspaceManagement class, which is used for managing domain objects in the context of program management.
        /// </summary>
        [Import]
        public IWorkspaceManagement WorkspaceManagement { get; private set; }


        #endregion

        /// <summary>
        /// Read by OnInstrumentsAddedEvent to choose a default instrument.
        /// </summary>
        [Import]
        public IInstrumentsVm InstrumentsVm
        {
            get { return _instrumentsVm; }
            set { _instrumentsVm = value; }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller that edits it changes what
        /// IsCustomIndicatorLaunched sees.
        /// </summary>
        public List<Tuple<Guid, Guid>> CustomIdicatorsIds
        {
            get { return _customIdicatorsIds; }
        }

        #endregion

        public Guid SelectedInstrumentId
        {
            get
            {
                // The chart view model wins over the stored id, so a set followed by a get returns
                // whatever the chart reports.
                if (SelectedChart != null && SelectedChart.ViewModel != null) return SelectedChart.ViewModel.InstrumentId;
                return _selectedInstrumentId;
            }
            set
            {
                _selectedInstrumentId = value;
                // Forwarded to the chart even when its view model is null; the stored id is
                // updated either way.
                if (SelectedChart != null) SelectedChart.SetInstrument(value);
                OnPropertyChanged();
            }
        }
        public Period SelectedPeriod
        {
            get { return _selectedPeriod; }
            set
            {
                _selectedPeriod = value;
                OnPropertyChanged();
            }
        }

        public string SelectedTimeframe
        {
            get
            {
                // Example: a chart view model on a five-minute period yields that period's string
                // even if _selectedPeriod is still one tick.
                if (SelectedChart != null && SelectedChart.ViewModel != null) return SelectedChart.ViewModel.Period.ToString();
                return SelectedPeriod.ToString();
            }
            set
            {
                // With a chart view model selected the stored period is left untouched; an
                // unparsable string throws from Period.Parse before any notification is raised.
                if (SelectedChart != null && SelectedChart.ViewModel != null) SelectedChart.ViewModel.SetTimeframe(Period.Parse(value));
                else
                    SelectedPeriod = Period.Parse(value);
                // Raised in both branches; in the else branch SelectedPeriod has already raised
                // its own notification.
                OnPropertyChanged();
            }
        }

        public IProgramInfoVm SelectedProgram
        {
            get { return _selectedProgram; }
            // Private setter: only the selection setters and the chart trade-system handler change
            // the current program.
            private set { _selectedProgram = value;
            OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected chart view for program management.
        /// </summary>
        public IChartView SelectedChart
        {
            get { return _selectedChart; }
            set
            {
                // Detaching from the old chart's trade systems first stops additions there from
                // changing SelectedProgram after the switch.
                if (_selectedChart != null && _selectedChart.ViewModel!=null)
                {
                    ((INotifyCollectionChanged)_selectedChart.ViewModel.TradeSystems).CollectionChanged -= OnSelectedChartTsCollectionChanged;
                }

                _selectedChart = value;
                
                if (_selectedChart != null && _selectedChart.ViewModel != null)
                {
                    // The chart's newest trade system becomes the program, and its Model goes
                    // straight into _selectedInfo, bypassing the SelectedInfo setter, so
                    // _selectedTradeSystem is not cleared and no SelectedTradeSystem notification
                    // is raised.
                    var ts=value.ViewModel.TradeSystems.LastOrDefault();
                    if( ts != null)
                    {
                        SelectedProgram = ts;
                        _selectedInfo=ts.Model;
                        OnPropertyChanged("SelectedInfo");
                    }
                    ((INotifyCollectionChanged)_selectedChart.ViewModel.TradeSystems).CollectionChanged+= OnSelectedChartTsCollectionChanged;
                }
                // Timeframe and instrument are re-announced because both getters depend on the
                // selected chart.
                OnPropertyChanged();
                OnPropertyChanged("SelectedTimeframe");
                OnPropertyChanged("SelectedInstrumentId");

            }
        }


        /// <summary>
        /// Gets or sets the command for adding an indicator to the program management system.
        /// </summary>
        public ICommand AddIndicatorCommand
        {
            get
            {
                // Wraps AddIndicatorExecute; the typed command passes the bound IndicatorInfo as
                // the argument.
                if (_addIndicatorCommand == null)
                    _addIndicatorCommand = new TypedCommand<IndicatorInfo>(AddIndicatorExecute);

                return _addIndicatorCommand;
            }
            set
            {
                if (Equals(_addIndicatorCommand, value))
                    return;
                _addIndicatorCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command for removing an indicator from the program management system.
        /// </summary>
        public ICommand RemoveIndicatorCommand
        {
            get { return _removeIndicatorCommand; }
            set
            {
                if (Equals(_removeIndicatorCommand, value))
                    return;
                _removeIndicatorCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command for adding a trading system to the program management system.
        /// </summary>
        public ICommand AddTradeSystemCommand
        {
            get { return _addTradeSystemCommand; }
            set
            {
                if (Equals(_addTradeSystemCommand, value))
                    return;
                _addTradeSystemCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command for removing a trading system from the program management system.
        /// </summary>
        public ICommand RemoveTradeSystemCommand
        {
            get { return _removeTradeSystemCommand; }
            set
            {
                if (Equals(_removeTradeSystemCommand, value))
                    return;
                _removeTradeSystemCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command for adding a trading system to the execution in the program management system.
        /// </summary>
        public ICommand AddToExecutionCommand
        {
            get { return _addToExecutionCommand; }
            set
            {
                if (Equals(_addToExecutionCommand, value))
                    return;
                _addToExecutionCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command for starting the trading system in the program management system.
        /// </summary>
        public ICommand StartTradeSystemCommand
        {
            get { return _startTradeSystemCommand; }
            set
            {
                if (Equals(_startTradeSystemCommand, value))
                    return;
                _startTradeSystemCommand = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Gets or sets the command for removing a trading system from the execution in the program management system.
        /// </summary>
        public ICommand RemoveFromExecutionCommand
        {
            get { return _removeFromExecutionCommand; }
            set
            {
                if (Equals(_removeFromExecutionCommand, value))
                    return;
                _removeFromExecutionCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected trading system information.
        /// </summary>
        public TradeSystemInfoVm SelectedInfo
        {
            get { return _selectedInfo; }
            set
            {
                // The guard compares against SelectedProgram, not _selectedInfo, so re-selecting
                // the current program does nothing at all; with no program selected, setting null
                // also returns early.
                if (Equals(SelectedProgram,value))
                    return;
                _selectedInfo = value;
                OnPropertyChanged();

                SelectedProgram = value;

                // Changing and changed notifications bracket the clearing of the trade system
                // selection.
                OnPropertyChanging("SelectedTradeSystem");
                _selectedTradeSystem = null;
                OnPropertyChanged("SelectedTradeSystem");
                
            }
        }

        /// <summary>
        /// Gets or sets the selected trading system.
        /// </summary>
        public TradeSystemExVm SelectedTradeSystem
        {
            get { return _selectedTradeSystem; }
            set
            {
                // Same guard as SelectedInfo: a value already held as SelectedProgram leaves every
                // field and notification untouched.
                if (Equals(SelectedProgram, value))
                    return;

                // Computed before the assignment so the highlight refresh runs only when the field
                // really changes, while the notifications below are raised either way.
                bool isChanged = !Equals(_selectedTradeSystem, value);
                // Throw event before layout update
                OnPropertyChanging("SelectedTradeSystem");
                _selectedTradeSystem = value;
                OnPropertyChanged();
                if (isChanged)
                {
                    OnSelectedTradeSystemChanged();
                }

                // Clearing the info selection keeps the two panes from both showing a selection at
                // once.
                SelectedProgram = value;
                _selectedInfo = null;
                OnPropertyChanged("SelectedInfo");
            }
        }

        /// <summary>
        /// Gets or sets the command for duplicating a trading system.
        /// </summary>
        public ICommand DuplicateTradeSystemCommand
        {
            // Unlike the earlier command setters, this setter and the next two have no equality
            // check, so assigning the same command still notifies.
            get { return _duplicateTradeSystemCommand; }
            set
            {
                _duplicateTradeSystemCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command for rebuilding a trading system.
        /// </summary>
        public ICommand RebuildTradeSystemCommand
        {
            get { return _rebuildTradeSystemCommand; }
            set
            {
                _rebuildTradeSystemCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command for closing positions.
        /// </summary>
        public ICommand ClosePositionsCommand
        {
            get { return _closePositionsCommand; }
            set
            {
                _closePositionsCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Получить список запущенных торговых систем
        /// </summary>
        public ObservableCollection<TradeSystemExVm> TradeSystemsInWork
        {
            get { return _tradeSystemsInWork; }
        }

        /// <summary>
        /// Есть ли хотя бы одна торговая система подключенная к активной учетной записи?
        /// </summary>
        public bool IsAnyTradeSystemActive
        {
            get { return _isAnyTradeSystemActive; }
            set
            {
                // Notifies only on a real change of value.
                if (Equals(IsAnyTradeSystemActive, value))
                    return;
                _isAnyTradeSystemActive = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Является ли рабочая область "Торговые системы"?
        /// </summary>
        public bool IsATSManagement
        {
            get
            {
                // Read live from WorkspaceManagement on each call; no change notification is
                // raised for this property.
                return WorkspaceManagement.SelectedWorkspace == WorkspaceTab.TradeSystems;
            }
        }
        /// <summary>
        /// Является ли рабочая область "Тестирование ТС" или "Удаленное тестирование ТС"?
        /// </summary>
        public bool IsTestingTabs
        {
            get
            {
                return WorkspaceManagement.SelectedWorkspace == WorkspaceTab.Testing
                       || WorkspaceManagement.SelectedWorkspace == WorkspaceTab.RemoteTesting;
            }
        }

        public bool IsCustomIndicatorLaunched(Guid indicatorId,out string componentName)
        {
            // Only pairs for this indicator are examined, possibly several charts each.
            var indicatorIds = CustomIdicatorsIds.Where(x => x.Item1 == indicatorId);

            var applicationString = String.Format("«{0}»",Resources.WorkspaceManagement_ButtonWorkSpaceAnalyse_Content);
            var tradeString     = String.Format("«{0}»", Resources.WorkspaceManagement_ButtonWorkSpaceTrade_Content);
            // componentName is overwritten for every chart that is found, applied or not; the name
            // of the last chart checked before returning is what the caller gets. Example: pairs
            // (I,C1),(I,C2); C1 is open in a tab without I, so the name becomes the trade label;
            // C2 is not in a tab and has I, so the name becomes the analysis label and true is
            // returned.
            componentName = "";
            foreach (var id in indicatorIds)
            {
                var chartId = id.Item2;
                var chart = ChartViewManager.ChartsManager.FindChart(chartId);
                if (chart != null)
                {
                    var isApplicationApplied= chart.Indicators.Any(x => x.Info.Id == indicatorId);
                    // Requires ManagementTabControl to be assigned before the call; a tab counts
                    // only when its content is an IChartView for this chart id.
                    var isTradeOpened = ManagementTabControl.Items.Any(x => x.Content is IChartView && ((IChartView)x.Content).ViewModel.ChartId == chartId);
                    componentName = isTradeOpened ? tradeString : applicationString;
                    if (isApplicationApplied) return true;
                }
            }
            // Returns false with componentName left empty or set by the last chart that was found.
            return false;
        }

        /// <summary>
        /// Only re-raises notifications so bindings re-read the trade system properties; no state
        /// changes.
        /// </summary>
        public void UpdateChart()
        {
            OnPropertyChanged("SelectedTradeSystem");
            OnPropertyChanged("TradeSystemsInWork");
        }

        public bool IsBinded
        {
            get { return _isBinded; }
            set
            {
                // Notifies only when the flag actually flips.
                if (Equals(IsBinded,value))
                    return;
                _isBinded = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Private methods

        private void AddIndicatorExecute(IndicatorInfo info)
        {
            // Forwards the info to the indicators manager model as an Add update; nothing is
            // recorded here.
            ChartViewManager.IndicatorsManager.Model.UpdateIndicatorInfo(info, InfoUpdateType.Add);
        }

        private void OnSelectedTradeSystemChanged()
        {
            // Passes true, but SetActivePositionsHighlight still applies filtering only on the
            // TradeSystems workspace with a trade system selected.
            SetActivePositionsHighlight(true);
        }

        #endregion

        #region AccessorBase

        protected override void SubscribeToEvents()
        {
            // Each handler registered with ShowPane here is passed to ResolveAddin in
            // UnsubscribeFromEvents, so the two lists must be kept in step.
            base.SubscribeToEvents();
            
            DomainEventManager.ShowPane<global::Model.Client.IndicatorAddedToChartEvent>(OnIndicatorAddedToChartEvent);
            
            DomainEventManager.ShowPane<global::Model.Client.IndicatorRemovedFromChartEvent>(OnIndicatorRemovedFromChartEvent);
            
            DomainEventManager.ShowPane<WorkspaceTabSelectedEvent>(OnWorkspacechangedEvent);

            DomainEventManager.ShowPane<global::Model.Client.AccountLoggedInEvent>(OnAccountLoggeIn);
            DomainEventManager.ShowPane<global::Model.Client.InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
        }

        private void OnInstrumentsAddedEvent(global::Model.Client.InstrumentsAddedEvent obj)
        {
            // Acts only while no instrument is chosen and the event carries at least one. It takes
            // the first entry of InstrumentsVm.Instruments and sets the field directly, so the
            // chart is not told, and then hands itself to ResolveAddin, the same call
            // UnsubscribeFromEvents uses.
            if (_selectedInstrumentId == Guid.Empty && obj.Instrumments.Length>0)
            {
                _selectedInstrumentId = InstrumentsVm.Instruments.First().Id;
                OnPropertyChanged("SelectedInstrumentId");
                DomainEventManager.ResolveAddin<global::Model.Client.InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
            }
        }

        protected override void UnsubscribeFromEvents()
        {
            base.UnsubscribeFromEvents();

            DomainEventManager.ResolveAddin<global::Model.Client.IndicatorAddedToChartEvent>(OnIndicatorAddedToChartEvent);
            DomainEventManager.ResolveAddin<global::Model.Client.IndicatorRemovedFromChartEvent>(OnIndicatorRemovedFromChartEvent);
            DomainEventManager.ResolveAddin<WorkspaceTabSelectedEvent>(OnWorkspacechangedEvent);
            DomainEventManager.ResolveAddin<global::Model.Client.AccountLoggedInEvent>(OnAccountLoggeIn);
            DomainEventManager.ResolveAddin<global::Model.Client.InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
        }

        private void OnAccountLoggeIn(global::Model.Client.AccountLoggedInEvent obj)
        {
            // After login, bindings are prompted to re-read the instrument, which may now come
            // from a chart.
            OnPropertyChanged("SelectedInstrumentId");
        }

        private void OnIndicatorAddedToChartEvent(global::Model.Client.IndicatorAddedToChartEvent e)
        {
            CustomIdicatorsIds.Add(Tuple.Create(e.IndicatorId, e.ChartId));
        }

        private void OnIndicatorRemovedFromChartEvent(global::Model.Client.IndicatorRemovedFromChartEvent e)
        {
            // The Contains check and Remove both compare tuples by value, so a freshly created
            // pair matches the stored one.
            if (CustomIdicatorsIds.Contains(Tuple.Create(e.IndicatorId, e.ChartId)))
            {
                CustomIdicatorsIds.Remove(Tuple.Create(e.IndicatorId, e.ChartId));
            }
        }

        private void OnWorkspacechangedEvent(WorkspaceTabSelectedEvent e)
        {
            // Leaving the TradeSystems tab turns highlighting off, so every position is shown as
            // active.
            SetActivePositionsHighlight(e.Tab == WorkspaceTab.TradeSystems);
        }

        /// <summary>
        /// Filters only when highlighting is requested, a trade system is selected and the
        /// workspace is TradeSystems; otherwise every active position is marked active. Example:
        /// with system S selected, positions with strategy S, strategy T and no strategy become
        /// true, false and false.
        /// </summary>
        private void SetActivePositionsHighlight(bool enableHighlight)
        {
            if (enableHighlight && SelectedTradeSystem != null &&
                WorkspaceManagement.SelectedWorkspace == WorkspaceTab.TradeSystems)
            {
                foreach (var position in TradeVm.ActivePositions)
                {
                    position.IsUIActive = position.StrategyId.HasValue &&
                                          position.StrategyId.Value == SelectedTradeSystem.Model.Id;
                }
            }
            else
            {
                foreach (var position in TradeVm.ActivePositions)
                {
                    position.IsUIActive = true;
                }
            }


        }

        private void ActivePositionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset of active positions re-applies the flag, so new positions
            // get the correct highlight.
            SetActivePositionsHighlight(true);
        }
        private void OnSelectedChartTsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals and resets carry no new items and are ignored; the last added item becomes
            // the program, cast to TradeSystemVm, while SelectedInfo and SelectedTradeSystem are
            // left as they were.
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                var vm = (TradeSystemVm) e.NewItems[e.NewItems.Count - 1];
                SelectedProgram = vm;
            }
        }
        protected override void OnDispose()
        {
            // Handlers are removed before base disposal so no event reaches a disposed context.
            UnsubscribeFromEvents();
            TradeVm.ActivePositions.CollectionChanged -= ActivePositionsOnCollectionChanged;
            if (_selectedChart != null && _selectedChart.ViewModel != null)
            {
                ((INotifyCollectionChanged)_selectedChart.ViewModel.TradeSystems).CollectionChanged -= OnSelectedChartTsCollectionChanged;
            }
            base.OnDispose();
        }

        #endregion
    }
}

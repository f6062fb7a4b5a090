/*
 * Base view model for position grids. It holds the current TradeViewModel, the close commands
 * supplied by subclasses and the table settings, and it relays the program-management context's
 * binding flag. It follows the chart under the mouse by listening to up to two chart managers and
 * subscribing to the MouseChartViewModel each exposes. That chart's PriceUnderMouse is copied into
 * PriceOnChart, with _isAtsTab marking the management chart. Dragging a stop-loss, take-profit or
 * pending-price line publishes a movable-lines event at the start and, on a Move effect, the
 * selected position's Id with PriceOnChart at the end. A SelectedPosition change clears the cached
 * drag payloads.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Common.UI;
using GarsaVik.Client.LayoutControls.Tools.Drag;
using GarsaVik.Client.ViewModel.Trade.Common;
using Model;
using Model.Client;
using NLog;

namespace GarsaVik.Client.ViewModel.Trade
{
    public abstract class BasePositionsViewModel : ViewModelBase
    {
        /// <summary>
        /// This is an MEF import. The handler is attached only for a non-null context, but the
        /// IsATS and IsTestingTabs properties and OnDispose read it without a check, so it must be
        /// imported before they are used.
        /// </summary>
        [Import]
        private ProgramManagement.IProgramManagementContext ProgramManagementContext
        {
            get
            {
                return _programManagementContext;
            }
            set
            {
                _programManagementContext = value;
                if (_programManagementContext != null)
                    ProgramManagementContext.PropertyChanged += ProgramContextOnPropertyChanged;
            }
        }
        private TradeViewModelBase _tradeViewModel;
        private ICommand _closePositionCommand;
        private DelegateCommand _closeAllPositionsCommand;
        private bool _isVisibleColumnCloseOrder;
        private ProgramManagement.IProgramManagementContext _programManagementContext;
        private Chart.IChartViewModel _chartViewModel;
        private Chart.IChartViewModel _managementChartViewModel;
        private Chart.IChartViewManager _chartViewManager;
        private Chart.IManagementChartViewManager _managementChartViewManager;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        protected BasePositionsViewModel()
        {
            PositionsTableViewSettingsVm = new PositionsTableViewSettingsVm();
        }

        public bool IsVisibleColumnCloseOrder
        {
            get { return _isVisibleColumnCloseOrder; }
            set
            {
                if (Equals(_isVisibleColumnCloseOrder, value))
                    return;
                _isVisibleColumnCloseOrder = value;
                OnPropertyChanged("IsVisibleColumnCloseOrder");
            }
        }
        public bool IsATSManagement
        {
            get { return ProgramManagementContext.IsATSManagement; }
        }
        public bool IsTestingTabs
        {
            get { return ProgramManagementContext.IsTestingTabs; }
        }
        /// <summary>
        /// The setter writes through to the context and raises IsATSBinded. Changes made elsewhere
        /// arrive through ProgramContextOnPropertyChanged.
        /// </summary>
        public bool IsATSBinded
        {
            get { return ProgramManagementContext.IsBinded; }
            set
            {
                ProgramManagementContext.IsBinded = value;
                OnPropertyChanged("IsATSBinded");
            }
        }
        public bool IsBindingEnabled
        {
            get { return true; }
        }
        /// <summary>
        /// Subclasses create the commands and assign them through the protected setters, which
        /// raise change notification only for a different instance.
        /// </summary>
        public DelegateCommand CloseAllPositionsCommand
        {
            get { return _closeAllPositionsCommand; }
            protected set
            {
                if (Equals(_closeAllPositionsCommand, value))
                    return;
                _closeAllPositionsCommand = value;
                OnPropertyChanged("CloseAllPositionsCommand");
            }
        }
        public ICommand ClosePositionCommand
        {
            get { return _closePositionCommand; }
            protected set
            {
                if (Equals(_closePositionCommand, value))
                    return;
                _closePositionCommand = value;
                OnPropertyChanged("ClosePositionCommand");
            }
        }
        public TradeViewModelBase TradeViewModel
        {
            get
            {
                return _tradeViewModel;
            }
            // The old trade view model's handler is removed before the field is replaced and the
            // new one is subscribed, so only the current instance can clear the drag cache.
            protected set
            {
                if (Equals(_tradeViewModel, value))
                    return;
                UnsubcribeVm();
                _tradeViewModel = value;
                if (_tradeViewModel != null)
                    _tradeViewModel.PropertyChanged += OnPropertyChangedTradeVm;
                OnPropertyChanged("TradeViewModel");
            }
        }
        public Common.IPositionsTableViewSettingsVm PositionsTableViewSettingsVm { get; set; }
        
        /// <summary>
        /// Relays the context's IsBinded change under this class's IsATSBinded name so that
        /// bindings refresh.
        /// </summary>
        private void ProgramContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsBinded")
                OnPropertyChanged("IsATSBinded");
        }
        /// <summary>
        /// Detaches the chart managers, the charts under the mouse and the context. Each chart
        /// field is checked because any of them may never have been set.
        /// </summary>
        protected override void OnDispose()
        {
            if (_chartViewManager != null)
                _chartViewManager.PropertyChanged -= OnPropertyChangedChartViewManager;
            if (_managementChartViewManager != null)
                _managementChartViewManager.PropertyChanged -= OnPropertyChangedChartViewManager;
            if (_chartViewModel != null)
                _chartViewModel.PropertyChanged -= OnPropertyChangedChartViewModel;
            if (_managementChartViewModel != null)
                _managementChartViewModel.PropertyChanged -= OnPropertyChangedChartViewModel;
            ProgramManagementContext.PropertyChanged -= ProgramContextOnPropertyChanged;
            base.OnDispose();
        }

        #region IChartViewManager
        /// <summary>
        /// This setter is write-only. It moves the handler from the previous manager to the new
        /// one, which must be non-null. Both managers share OnPropertyChangedChartViewManager and
        /// are told apart by sender.
        /// </summary>
        protected Chart.IChartViewManager ChartViewManager
        {
            set
            {
                if (_chartViewManager != null)
                    _chartViewManager.PropertyChanged -= OnPropertyChangedChartViewManager;
                _chartViewManager = value;
                _chartViewManager.PropertyChanged += OnPropertyChangedChartViewManager;
            }
        }
        protected Chart.IManagementChartViewManager ManagementChartViewManager
        {
            set
            {
                if (_managementChartViewManager != null)
                    _managementChartViewManager.PropertyChanged -= OnPropertyChangedChartViewManager;
                _managementChartViewManager = value;
                _managementChartViewManager.PropertyChanged += OnPropertyChangedChartViewManager;
            }
        }
        /// <summary>
        /// On a MouseChartViewModel change, the raising manager's current chart is compared by
        /// reference with the stored one. If it differs, the PriceUnderMouse handler moves from the
        /// old chart to the new one. A null chart from the manager leaves nothing subscribed for
        /// that side.
        /// </summary>
        private void OnPropertyChangedChartViewManager(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MouseChartViewModel")
            {
                var viewManager = sender as Chart.IChartViewManager;
                if (viewManager == null)
                    return;
                if (_chartViewManager.Equals(viewManager))
                    if (!ReferenceEquals(_chartViewModel, _chartViewManager.MouseChartViewModel))
                    {
                        if (_chartViewModel != null)
                            _chartViewModel.PropertyChanged -= OnPropertyChangedChartViewModel;
                        _chartViewModel = _chartViewManager.MouseChartViewModel;
                        if (_chartViewModel != null)
                            _chartViewModel.PropertyChanged += OnPropertyChangedChartViewModel;
                    }
                // Without a management chart manager, only the ordinary chart is tracked.
                if (_managementChartViewManager == null) return;
                if (_managementChartViewManager.Equals(viewManager))
                    if (_managementChartViewModel == null || !ReferenceEquals(_managementChartViewModel, _managementChartViewManager.MouseChartViewModel))
                    {
                        if (_managementChartViewModel != null)
                            _managementChartViewModel.PropertyChanged -= OnPropertyChangedChartViewModel;
                        _managementChartViewModel = _managementChartViewManager.MouseChartViewModel;
                        if (_managementChartViewModel != null)
                            _managementChartViewModel.PropertyChanged += OnPropertyChangedChartViewModel;
                    }
            }
        }
        #endregion IChartViewManager

        #region VirtualLine
        /// <summary>
        /// _isAtsTab records whether the latest PriceOnChart came from the management chart, and it
        /// is sent with PositionLineMovedEvent.
        /// </summary>
        private bool _isAtsTab;
        private double _priceOnChart;
        /// <summary>
        /// Whichever tracked chart raised PriceUnderMouse sets PriceOnChart. Example: a move over
        /// the management chart to 1.2345 gives PriceOnChart 1.2345 and _isAtsTab true.
        /// </summary>
        private void OnPropertyChangedChartViewModel(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PriceUnderMouse")
            {
                var chartViewModel = sender as Chart.IChartViewModel;
                if (chartViewModel != null)
                {
                    if (_chartViewModel != null && _chartViewModel.Equals(chartViewModel))
                    {
                        _isAtsTab = false;
                        PriceOnChart = _chartViewModel.PriceUnderMouse;
                    }
                    if (_managementChartViewModel != null && _managementChartViewModel.Equals(chartViewModel))
                    {
                        _isAtsTab = true;
                        PriceOnChart = _managementChartViewModel.PriceUnderMouse;
                    }
                }
            }

        }
        #endregion VirtualLine

        #region DragDrop
        /// <summary>
        /// Clearing the caches and raising the three names makes bindings read the getters again,
        /// and the getters build new payloads from the current SelectedPosition.
        /// </summary>
        protected void UpdateDragData()
        {
            _dragSL = null;
            _dragTP = null;
            _dragPositionPendingDTO = null;
            OnPropertyChanged("DragSL");
            OnPropertyChanged("DragTP");
            OnPropertyChanged("DragPositionPendingDTO");
        }

        private DragDTO _dragSL;
        private DragDTO _dragTP;
        private DragDTO _dragPositionPendingDTO;

        private ICommand _dragStarted;
        private ICommand _dragStopLossCompleted;
        private ICommand _dragTakeProfitCompleted;
        private ICommand _dragOpenPriceCompleted;

        /// <summary>
        /// Each command is created on first read and reused afterwards.
        /// </summary>
        public ICommand DragStartedCommand
        {
            get { return _dragStarted ?? (_dragStarted = new DelegateCommand(DragStartedCommandExecute)); }
        }
        public ICommand DragStopLossCompletedCommand
        {
            get { return _dragStopLossCompleted ?? (_dragStopLossCompleted = new TypedCommand<DragDropEffects>(DragStopLossCompletedCommandExecute)); }
        }
        public ICommand DragTakeProfitCompletedCommand
        {
            get { return _dragTakeProfitCompleted ?? (_dragTakeProfitCompleted = new TypedCommand<DragDropEffects>(DragTakeProfitCompletedCommandExecute)); }
        }
        public ICommand DragPendingPositionPriceCompletedCommand
        {
            get { return _dragOpenPriceCompleted ?? (_dragOpenPriceCompleted = new TypedCommand<DragDropEffects>(DragPendingPositionPriceCompletedCommandExecute)); }
        }
        /// <summary>
        /// Built once per selection from the position's Id, its model type and the tag SL. With no
        /// selection it returns null and caches nothing, so a later read tries again.
        /// TradeViewModel must be set.
        /// </summary>
        public DragDTO DragSL
        {
            get
            {
                if (_dragSL != null)
                    return _dragSL;
                var position = TradeViewModel.SelectedPosition;
                if (position == null)
                    return null;
                _dragSL = new DragDTO(position.Model.Id, position.Model.GetType(), "SL");
                return _dragSL;
            }
        }
        /// <summary>
        /// Same as DragSL, with the tag TP.
        /// </summary>
        public DragDTO DragTP
        {
            get
            {
                if (_dragTP != null)
                    return _dragTP;
                var position = TradeViewModel.SelectedPosition;
                if (position == null)
                    return null;
                _dragTP = new DragDTO(position.Model.Id, position.Model.GetType(), "TP");
                return _dragTP;
            }
        }
        /// <summary>
        /// Same as DragSL, with the tag Pending.
        /// </summary>
        public DragDTO DragPositionPendingDTO
        {
            get
            {
                if (_dragPositionPendingDTO != null)
                    return _dragPositionPendingDTO;
                var position = TradeViewModel.SelectedPosition;
                if (position == null)
                    return null;
                _dragPositionPendingDTO = new DragDTO(position.Model.Id, position.Model.GetType(), "Pending");
                return _dragPositionPendingDTO;
            }
        }
        /// <summary>
        /// Publishes PositionLinesMovableChangedEvent(true) through EventManager when a drag
        /// begins.
        /// </summary>
        private void DragStartedCommandExecute()
        {
            EventManager.SearchStream(new PositionLinesMovableChangedEvent(true));
        }
        /// <summary>
        /// Only a drop with the Move effect is acted on, and isSl true selects the stop-loss line.
        /// </summary>
        private void DragStopLossCompletedCommandExecute(DragDropEffects e)
        {
            if (e != DragDropEffects.Move)
                return;
            OpenStopLossTakeProfitDialog(true);
        }
        /// <summary>
        /// As above for take-profit, passing isSl false.
        /// </summary>
        private void DragTakeProfitCompletedCommandExecute(DragDropEffects e)
        {
            if (e != DragDropEffects.Move)
                return;
            OpenStopLossTakeProfitDialog(false);
        }
        /// <summary>
        /// Pending-price drops pass isSl as null.
        /// </summary>
        private void DragPendingPositionPriceCompletedCommandExecute(DragDropEffects e)
        {
            if (e != DragDropEffects.Move)
                return;
            OpenStopLossTakeProfitDialog();
        }

        /// <summary>
        /// No dialog is opened here. The move is published as PositionLineMovedEvent with the
        /// selected position's Id, the last PriceOnChart, 0, the isSl line selector and _isAtsTab.
        /// A missing selection or a model equal to null is logged, and nothing is published.
        /// </summary>
        private void OpenStopLossTakeProfitDialog(bool? isSl = null)
        {
            Logger.Trace("Strat DragDrop OpenStopLossTakeProfitDialog");
            if (TradeViewModel.SelectedPosition == null)
            {
                Logger.Error("SelectedPosition is null");
                return;
            }
            if (DomainEntity.AreEqual(TradeViewModel.SelectedPosition.Model, null))
            {
                Logger.Error("SelectedPosition.Model is null");
                return;
            }

            EventManager.SearchStream(new PositionLineMovedEvent(
                TradeViewModel.SelectedPosition.Model.Id,
                PriceOnChart,
                0,
                isSl,
                _isAtsTab));
        }

        /// <summary>
        /// Defaults to DomainEventManager; subclasses can route drag events elsewhere.
        /// </summary>
        public virtual IEventManager EventManager
        {
            get
            {
                return DomainEventManager;
            }
        }
        #endregion DragDrop

        /// <summary>
        /// Raises PropertyChanged only when the new price differs from the stored one.
        /// </summary>
        public double PriceOnChart
        {
            get { return _priceOnChart; }
            set
            {
                if (Equals(_priceOnChart, value)) return;
                _priceOnChart = value;
                OnPropertyChanged("PriceOnChart");
            }
        }

        private void UnsubcribeVm()
        {
            if (_tradeViewModel != null)
                _tradeViewModel.PropertyChanged -= OnPropertyChangedTradeVm;
        }

        /// <summary>
        /// A new SelectedPosition invalidates the drag payloads cached for the previous one.
        /// </summary>
        private void OnPropertyChangedTradeVm(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedPosition")
                UpdateDragData();
        }
    }
}

/*
 * Drives the positions grid shown during strategy testing and follows whichever test environment
 * the injected testing context has selected. PropertyChanging and PropertyChanged on the context
 * detach from the outgoing environment and attach to the incoming one. If that environment has no
 * TradeVm yet, its own TradeVm change later sets TradeViewModel and starts watching
 * ActivePositions. Closing one or all positions goes through the selected environment's
 * TradeProcessor, with Pause and Resume calls around the dialogs depending on the controller
 * status. The event manager comes from the current TradeViewModel.
 */
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Common.UI;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Trade.OrderManagement;
using GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Trade;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Testing
{
    public class TestingPositionsViewModel : BasePositionsViewModel
    {
        private ITestingContext _testingContext;
        /// <summary>
        /// This is an MEF import. Handlers are attached to the value unconditionally, so it must
        /// not be null, and Reinit picks up the environment selected at import time.
        /// </summary>
        [Import]
        public ITestingContext TestingContext
        {
            get
            {
                return _testingContext;
            }
            set
            {
                _testingContext = value;
                _testingContext.PropertyChanged += TestingContextOnPropertyChanged;
                _testingContext.PropertyChanging += TestingContextOnPropertyChanging;
                Reinit();
            }
        }

        /// <summary>
        /// This write-only import hands the tester chart manager to the base class, which then
        /// tracks the chart under the mouse to get the drag price.
        /// </summary>
        [Import]
        private ITesterChartViewManager ChartViewManagerImp
        {
            set { ChartViewManager = value; }
        }

        public TestingPositionsViewModel()
        {
            // Closing one position is allowed only while the context reports IsTesting. Closing
            // all uses CloseAllPositionsCommandCanExecute.
            CloseAllPositionsCommand = new DelegateCommand(CloseAllPositionsCommandExecute,
                                                                  CloseAllPositionsCommandCanExecute);
            ClosePositionCommand = new TypedCommand<PositionViewModel>(ClosePositionCommandExecute,
                                                                                  (canExecute) =>
                                                                                  _testingContext != null &&
                                                                                  _testingContext.IsTesting);
            PositionsTableViewSettingsVm.VisibleContent = Visibility.Visible;
            PositionsTableViewSettingsVm.TrailingButtonVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This runs while SelectedEnvironmentVm still holds the old environment, so the TradeVm
        /// listener added by TestingContextOnPropertyChanged is removed before the reference is
        /// replaced.
        /// </summary>
        private void TestingContextOnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm" && _testingContext.SelectedEnvironmentVm != null)
                _testingContext.SelectedEnvironmentVm.PropertyChanged -= SelectedEnvironmentVmOnPropertyChanged;
        }

        protected virtual void TestingContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm")
            {
                Reinit();
                // When the new environment already has a TradeVm, Reinit has taken it and no
                // environment listener is added. Otherwise the handler waits for the environment's
                // TradeVm change.
                if (_testingContext.SelectedEnvironmentVm != null)
                    if (_testingContext.SelectedEnvironmentVm.TradeVm == null)
                        _testingContext.SelectedEnvironmentVm.PropertyChanged += SelectedEnvironmentVmOnPropertyChanged;
            }
        }

        /// <summary>
        /// This fires once the environment's TradeVm is set. ActivePositions is then watched, so
        /// the close-all command follows changes to the open positions.
        /// </summary>
        private void SelectedEnvironmentVmOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TradeVm")
            {
                Reinit();
                if (TradeViewModel != null)
                    TradeViewModel.ActivePositions.CollectionChanged += ActivePositionsCollectionChanged;
            }
        }

        /// <summary>
        /// Each add or remove in ActivePositions calls SortProcess on CloseAllPositionsCommand,
        /// whose CanExecute depends on ActivePositions.Count.
        /// </summary>
        private void ActivePositionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CloseAllPositionsCommand.SortProcess();
        }

        /// <summary>
        /// TradeViewModel is set through the base setter, which also moves its SelectedPosition
        /// listener to the new trade view model. It becomes null when no environment is selected.
        /// </summary>
        private void Reinit()
        {
            TradeViewModel = _testingContext.SelectedEnvironmentVm == null ? null : TestingContext.SelectedEnvironmentVm.TradeVm;
        }
        private void ClosePositionCommandExecute(PositionViewModel position)
        {
            ClosePosition(position, true);
        }
        /// <summary>
        /// A position is closed only if the trade processor still lists an open position with its
        /// ID. When DisposeActivator is true, the position is cancelled as pending and reported as
        /// PendingClosed. Otherwise SelectDockingPane must be true for a market close of all its
        /// lots at CurrentPrice. If neither branch starts a task, nothing is shown.
        /// </summary>
        private void ClosePosition(PositionViewModel position, bool showConfirmation)
        {
            if (position == null)
                return;
            if (!_testingContext.SelectedEnvironmentVm.ProgramEnvironment.TradeProcessor.Current.OpenPositions.Any(p => p.Id == position.ID))
                return;
            OrderOperation orderOperation = OrderOperation.Closed;
            Task<ClientPosition> task = null;

            if (position.Model.DisposeActivator())
            {
                task = _testingContext.SelectedEnvironmentVm.ProgramEnvironment.TradeProcessor.Current.
                    CancelPendingPosition(position.ID);
                orderOperation = OrderOperation.PendingClosed;
            }
            else
            {
                if (position.Model.SelectDockingPane())
                    task = _testingContext.SelectedEnvironmentVm.ProgramEnvironment.TradeProcessor.Current.
                    CloseMarketPosition(position.ID, position.Lots, position.CurrentPrice, -1, position.Comment, null,
                    null, true);

            }

            if (task != null)
            {
                // task.Result blocks until the close finishes. The controller is paused before the
                // success message and resumed after it only when its status is not Working.
                if (showConfirmation)
                {
                    var lotFormat = _testingContext.SelectedEnvironmentVm.ProgramEnvironment.TradeProcessor.Current.TradeAccountType.DisableLine;
                    var resultMessage = UITradeHelper.GetResultMessageOfSuccessOrderOperation(task.Result, position.InstrumentVm.Model, lotFormat, orderOperation);
                    bool testerRunning = _testingContext.SelectedEnvironmentVm.ProgramEnvironment.ExecutionController.Status == ExecutionStatus.Working;
                    if (!testerRunning)
                        _testingContext.SelectedEnvironmentVm.ProgramEnvironment.ExecutionController.Pause();

                    SolutionOptionsClientScope.ClearSymbol(Resources.OrderConfirmationView_OrderConfirmation, resultMessage, MessageType.Success).OpenQueue();

                    if (!testerRunning)
                        _testingContext.SelectedEnvironmentVm.ProgramEnvironment.ExecutionController.Resume();
                }
            }
        }
        /// <summary>
        /// Pause and Resume wrap the options dialog and the result dialog only when the controller
        /// status is not Working. Nothing is closed unless the options dialog returns true.
        /// </summary>
        private void CloseAllPositionsCommandExecute()
        {
            bool IsNotRunning = _testingContext.SelectedEnvironmentVm.ProgramEnvironment.ExecutionController.Status == ExecutionStatus.Working;
            if (!IsNotRunning)
                _testingContext.SelectedEnvironmentVm.ProgramEnvironment.ExecutionController.Pause();
            var closeDialog = TradeDialogFactory.ShowResource();
            if (closeDialog.OpenQueue() == true)
            {
                var closeWinning = closeDialog.UncheckPage;
                var closeLosing = closeDialog.BatchBuildSelection;
                var closePending = closeDialog.DeleteOptions;

                // The positions are copied with ToList because closing them can change
                // ActivePositions while the loop runs.
                var positions =
                    _testingContext.SelectedEnvironmentVm.TradeVm.ActivePositions.ToList();

                // closedCount counts positions passed to ClosePosition, including ones it then
                // skips. Example: with only closeWinning set and profits 10, 0 and -4, the first
                // two match and closedCount is 2.
                var closedCount = 0;
                foreach (var position in positions)
                {
                    // && binds tighter than ||, so the pending test applies only when
                    // closePending is set.
                    if (closePending && position.ExecutionRule.IsPending() || (closeWinning && position.Profit >= 0) || (closeLosing && position.Profit < 0))
                    {
                        ClosePosition(position, false);
                        closedCount++;
                    }
                }
                var resultDialog = TradeDialogFactory.SortProcess();
                resultDialog.CheckStream = 1;
                resultDialog.InsertEditor = closedCount;
                resultDialog.ReduceBuilder = null;
                resultDialog.CopyControl = closedCount;
                resultDialog.SaveStore = closedCount;
                resultDialog.OpenQueue();
            }
            if (!IsNotRunning)
                _testingContext.SelectedEnvironmentVm.ProgramEnvironment.ExecutionController.Resume();
        }


        /// <summary>
        /// Close-all needs a selected environment whose TradeVm holds at least one active position,
        /// and that environment must not be Paused.
        /// </summary>
        private bool CloseAllPositionsCommandCanExecute()
        {
            return _testingContext != null &&
                _testingContext.SelectedEnvironmentVm != null &&
                   _testingContext.SelectedEnvironmentVm.TradeVm != null &&
                   _testingContext.SelectedEnvironmentVm.TradeVm.ActivePositions.Count > 0
                   && _testingContext.SelectedEnvironmentVm.Status != ExecutionStatus.Paused;
        }
        
        /// <summary>
        /// Detaches the two context handlers attached in the TestingContext setter and the
        /// ActivePositions handler on the current trade view model.
        /// </summary>
        protected override void OnDispose()
        {
            _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;
            _testingContext.PropertyChanging -= TestingContextOnPropertyChanging;
            if (TradeViewModel != null)
                TradeViewModel.ActivePositions.CollectionChanged -= ActivePositionsCollectionChanged;
            base.OnDispose();
        }

        #region EventManager
        /// <summary>
        /// Drag events from the base class go to the current TradeViewModel's event manager, so
        /// TradeViewModel must be set before a drag command runs.
        /// </summary>
        public override IEventManager EventManager
        {
            get
            {
                return TradeViewModel.EventManager;
            }
        }

        #endregion EventManager
    }
}

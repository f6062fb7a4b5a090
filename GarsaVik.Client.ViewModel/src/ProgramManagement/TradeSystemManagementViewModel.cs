/*
 * Manages the list of trade systems placed in work. It installs add, duplicate, remove and start
 * commands on the imported program management context, and it exposes its own move-up and
 * move-down commands over that context's TradeSystemsInWork collection. New entries go through
 * CreateAndAdd, which enforces the configured maximum, looks the program up, creates its resources
 * and can apply a parameter set before adding it. The context must be assigned before TradeSystems
 * or any command is used, because every path reads it. Each change to the collection publishes one
 * shared event instance, and disposal disposes every system in work and drops that subscription.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Client.ViewModel.Market;
    using Client.ViewModel.ResourcesLocalization;
    using Client.ViewModel.ProgramManagement.Parameters;
    using Client.ViewModel.ProgramManagement.TradeSystems;
    using Client.ViewModel.Trade;
    using global::Common.UI;
    using LayoutControls.Tools.Theme;
    using global::Model.Client;
    using Model.Client.MarketData;
    using NLog;
    using global::Client.Contracts;
    using Model.Programming.TradeSystems;
    using GarsaVik.Model.Client.Development.Compilation.Source;

    /// <summary>
    /// TradeSystem Management view model.
    /// </summary>
    public sealed class TradeSystemManagementViewModel : ViewModelBase
    {
        #region -- Fields --

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A single event instance is reused for every collection change notification instead of
        /// being created per change.
        /// </summary>
        private readonly TradeSystemsInWorkCollectionChangedEvent _collectionChangedEvent = new TradeSystemsInWorkCollectionChangedEvent();

        private IProgramManagementContext _programManagementContext;

        private ICommand _moveUpCommand;

        private ICommand _moveDownCommand;

        /// <summary>
        /// Non-null only while a staged start is stepping through trade systems;
        /// StartTradeSystemExecute checks it to ignore repeated starts until the previous run
        /// finishes.
        /// </summary>
        private DispatcherTimer _timer;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TradeSystemManagementViewModel"/> class.
        /// </summary>
        public TradeSystemManagementViewModel()
        {
        }

        #endregion

        #region --Properties --

        /// <summary>
        /// Gets or sets the program management context.
        /// </summary>
        /// <value>The context.</value>
        [Import]
        public IProgramManagementContext ProgramManagementContext
        {
            get
            {
                return _programManagementContext;
            }

            // Every non-null assignment calls SetData, which installs new commands on the context
            // and subscribes to its collection; a null assignment only clears the field.
            set
            {
                _programManagementContext = value;
                if (_programManagementContext != null)
                {
                    SetData();
                }
            }
        }

        [Import]
        private IMefHost MefHost { get; set; }

        [Import]
        private IInstrumentsVm InstrumentsVm { get; set; }

        [Import]
        private TradeVm TradeVm { get; set; }

        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }

        [Import]
        private ISystemLog SystemLog { get; set; }

        [Import]
        private IInstrumentsProcessor InstrumentsProcessor { get; set; }

        [Import]
        private IChartsManager ChartsManager { get; set; }

        [Import]
        private IUserManager UserProcessor { get; set; }

        [Import]
        private Model.Client.Chart.IBarSeriesFactory BarSeriesFactory { get; set; }

        [Import]
        private IBinariesRepository ProgramManagementRepository { get; set; }

        [Import]
        private IClientHistoryPositionProcessor ClientHistoryPositionProcessor { get; set; }

        /// <summary>
        /// Gets the trade systems.
        /// </summary>
        /// <value>The trade systems.</value>
        public ObservableCollection<TradeSystemExVm> TradeSystems
        {
            get
            {
                // Reads through the context, so this throws if ProgramManagementContext has not
                // been assigned yet.
                return ProgramManagementContext.TradeSystemsInWork;
            }
        }

        /// <summary>
        /// Gets the move up command.
        /// </summary>
        public ICommand MoveUpCommand
        {
            get
            {
                // Created on first access and cached, so bindings receive the same command
                // instance each time.
                return _moveUpCommand ?? (_moveUpCommand = new DelegateCommand(MoveUpCommandExecute, MoveUpCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the move down command.
        /// </summary>
        public ICommand MoveDownCommand
        {
            get
            {
                return _moveDownCommand ?? (_moveDownCommand = new DelegateCommand(MoveDownCommandExecute, MoveDownCommandCanExecute));
            }
        }

        /// <summary>
        /// Moves the selected system one slot by removing it and inserting it again at the
        /// neighbouring index. For example, an item at index 1 of four that moves down is removed,
        /// which leaves three, and is then inserted at index 2. The CanExecute checks keep the
        /// target index in range: without them the first item moving up would be inserted at -1,
        /// and the last item moving down would be inserted past the end.
        /// </summary>
        private void MoveItem(bool isUp = true)
        {
            var item = ProgramManagementContext.SelectedTradeSystem;
            int index = TradeSystems.IndexOf(item);
            TradeSystems.Remove(item);
            TradeSystems.Insert(isUp ? index - 1 : index + 1, item);
            // The selection is assigned again after the remove and insert so the moved item stays
            // selected.
            ProgramManagementContext.SelectedTradeSystem = item;
        }

        private void SetData()
        {
            // The commands are stored on the shared context, while their handlers remain members
            // of this view model.
            ProgramManagementContext.AddToExecutionCommand = new DelegateCommand(AddToExecutionExecute, AddToExecutionCanExecute);
            ProgramManagementContext.DuplicateTradeSystemCommand = new DelegateCommand(DuplicateCommandExecute, DuplicateCommandCanExecute);
            // Removal has no can-execute check, and the item to remove arrives as the command
            // parameter.
            ProgramManagementContext.RemoveFromExecutionCommand = new TypedCommand<TradeSystemExVm>(RemoveFromExecutionExecute, null);
            ProgramManagementContext.StartTradeSystemCommand = new DelegateCommand(StartTradeSystemExecute, StartTradeSystemCanExecute);
            // Any add, remove or move in the collection now reaches
            // TradeSystemsOnCollectionChanged; a move from MoveItem produces two notifications,
            // one for Remove and one for Insert.
            ProgramManagementContext.TradeSystemsInWork.CollectionChanged += TradeSystemsOnCollectionChanged;
        }

        private bool AddToExecutionCanExecute()
        {
            return ProgramManagementContext.SelectedInfo != null;
        }

        private void AddToExecutionExecute()
        {
            // The selected program is cast to TradeSystemInfoExVm, so a different selected type
            // would throw here; the new entry takes that program's id, instrument and period.
            var info = (TradeSystemInfoExVm)ProgramManagementContext.SelectedProgram;
            CreateAndAdd(info.Id, info.InstrumentId, info.Period, Guid.Empty);
        }

        private bool DuplicateCommandCanExecute()
        {
            return ProgramManagementContext.SelectedTradeSystem != null ? true : false;
        }

        private void DuplicateCommandExecute()
        {
            // A duplicate reuses the selected system's program id, instrument and period but is
            // built anew through CreateAndAdd, so it is subject to the same maximum and gets its
            // own resources.
            var info = ProgramManagementContext.SelectedTradeSystem.Model;
            var instrumentId = ProgramManagementContext.SelectedTradeSystem.InstrumentId;
            var period = ProgramManagementContext.SelectedTradeSystem.Period;
            CreateAndAdd(info.Id, instrumentId, period, Guid.Empty);
        }

        private bool MoveUpCommandCanExecute()
        {
            var selectedTradeSystem = ProgramManagementContext.SelectedTradeSystem;
            // IndexOf returns 0 for the first item, so moving up is disabled there.
            return selectedTradeSystem != null && TradeSystems.IndexOf(selectedTradeSystem) != 0;
        }

        private void MoveUpCommandExecute()
        {
            MoveItem();
        }

        private bool MoveDownCommandCanExecute()
        {
            var selectedTradeSystem = ProgramManagementContext.SelectedTradeSystem;
            // Disabled on the last item, where MoveItem would insert past the end.
            return selectedTradeSystem != null && TradeSystems.IndexOf(selectedTradeSystem) != TradeSystems.Count - 1;
        }

        private void MoveDownCommandExecute()
        {
            MoveItem(false);
        }

        private bool StartTradeSystemCanExecute()
        {
            // Enabled as soon as at least one system is in work, whatever the active state of the
            // systems.
            return ProgramManagementContext.TradeSystemsInWork.Count > 0;
        }

        private void StartTradeSystemExecute()
        {
            if (_timer != null)
            {
                return;
            }

            // When any system is active, this picks the active ones; when none is active, it picks
            // all of them, because every IsActive then equals false. For example, with A active
            // and B inactive only A is picked, and with both inactive both are picked.
            var tsToLaunchPause = ProgramManagementContext.TradeSystemsInWork.Where(ts => ts.IsActive == ProgramManagementContext.IsAnyTradeSystemActive).ToList();
            int tsIndex = 0;

            // The timer handles one picked system per 20 ms tick, passing its PauseResumeCommand
            // to CommandExecutionExtensions.SplitAddin, so the systems are handled one after
            // another on the dispatcher.
            _timer = new DispatcherTimer();
            _timer.Tick += (sender, args) =>
                {
                    if (tsToLaunchPause.Count > tsIndex)
                    {
                        CommandExecutionExtensions.SplitAddin(tsToLaunchPause[tsIndex].PauseResumeCommand, null);
                        tsIndex++;
                    }
                    else
                    {
                        // Once the list is exhausted, the timer stops and the field is cleared,
                        // which lets a later start run again; with three picked systems this
                        // happens on the fourth tick.
                        tsToLaunchPause = null;
                        _timer.Stop();
                        _timer = null;
                    }
                };
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 20);
            _timer.Start();
        }

        private void RemoveFromExecutionExecute(TradeSystemExVm tradeSystem)
        {
            // Removing first raises the collection change before the instance is disposed; the
            // item comes from the command parameter and need not be the current selection.
            ProgramManagementContext.TradeSystemsInWork.Remove(tradeSystem);
            tradeSystem.Dispose();
        }

        /// <summary>
        /// Creates ATS
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="instrumentId">The instrument id.</param>
        /// <param name="period">The period.</param>
        /// <param name="appliedSetId">ParameterSet ID.</param>
        public void CreateAndAdd(Guid id, Guid instrumentId, Period period, Guid appliedSetId)
        {
            // Existing entries count toward the limit. With a maximum of 10 and 10 systems in
            // work, the request is logged, a warning built from the localized resource is shown,
            // and nothing is added.
            if (TradeSystems.Count >= GarsaVikParameters.ATSManagement.MaximumNumberOfATS)
            {
                Logger.Info(string.Format("Max of {0} ATS exceeded", GarsaVikParameters.ATSManagement.MaximumNumberOfATS));
                var message = string.Format(Resources.TradeSystemManagementView_Dialog_MaxATS, GarsaVikParameters.ATSManagement.MaximumNumberOfATS);
                ((ActivityResolverClientScope)SolutionOptionsClientScope.ClearSymbol(message, Model.Client.Login.Enums.MessageType.Warning, false)).OpenQueue();
                return;
            }

            // An unknown program id ends the call without any message.
            TradeSystemInfoVm info = ProgramManagementContext.ProgramsVmManager.GetTradeSystem(id);
            if (info == null)
            {
                return;
            }

            TradeSystemExVm ts = new TradeSystemExVm(info, instrumentId, period, null);

            // Перед добавлением нового ТС необходимо создать и инициализировать его ресурсы
            MefHost.ShowResource(ts);

            // Only the first set whose Id equals appliedSetId is applied; if none matches, no set
            // is applied here.
            foreach (var cse in ts.ParameterSets)
            {
                if (cse.Id == appliedSetId)
                {
                    ts.ApplyParameterSet(cse);
                    break;
                }
            }

            // Because the system is added last, collection subscribers see a system whose
            // resources and parameter set are already prepared.
            ProgramManagementContext.TradeSystemsInWork.Add(ts);
        }

        private void TradeSystemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The same event instance is passed on every change, whatever kind of change occurred.
            DomainEventManager.SearchStream(_collectionChangedEvent);
        }

        protected override void OnDispose()
        {
            // Each system in work is disposed, but the collection on the context is left
            // unchanged.
            foreach (TradeSystemExVm ts in TradeSystems)
            {
                ts.Dispose();
            }

            // After unsubscribing, later changes to the context's collection no longer reach this
            // disposed view model.
            ProgramManagementContext.TradeSystemsInWork.CollectionChanged -= TradeSystemsOnCollectionChanged;

            base.OnDispose();
        }

        #endregion -- Methods --
    }
}

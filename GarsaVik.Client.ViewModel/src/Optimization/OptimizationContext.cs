/*
 * View model behind the optimization screen. It holds the test settings (instrument, period, date
 * range, modeling type, spread options, balances and trade filter), the program to optimize, a
 * flattened list of its parameters and a list of results. Most settings properties read from the
 * current OptimizationEnvironmentVm once one exists, and pass writes on to it while it is idle. A
 * single start/stop command either builds a new environment from a clone of the program, carrying
 * the edited parameter settings, and starts it, or stops the running one. Selecting a result
 * copies its parameter states back into the parameter list. SendToTesting applies a result's
 * parameter states to a program and hands that program to the testing context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using Client.Contracts;
using Client.ProgramSettings;
using Common.UI;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.TradeSystems;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Optimization
{
    /// <summary>
    /// MEF exports this as IOptimizationContext; the [Import] properties are filled by composition
    /// after the constructor runs, so the constructor must not use them.
    /// </summary>
    [Export(typeof(IOptimizationContext))]
    public sealed class OptimizationContext : ViewModelBase, IOptimizationContext
    {
        /// <summary>
        /// Created once and never replaced, so the CollectionChanged handler attached in the
        /// constructor stays valid for the object's lifetime.
        /// </summary>
        private readonly ObservableCollection<OptimizationResultData> _optimizationResults = new ExObservableCollection<OptimizationResultData>();
        protected const int MaxParameterSets = 16;

        private IProgramInfoVm _selectedProgram;
        private IProgramInfoVm _programToOptimize;
        private OptimizationEnvironmentVm _actualOptimizationEnvironment;
        /// <summary>
        /// False means the next press of the shared button starts an optimization; true means it
        /// stops the current one.
        /// </summary>
        private bool _toolbarCommandType;
        private OptimizationResultData _selectedResult;
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private Guid _instrumentId;
        private Period _period;
        private ModelingType _modelingType;
        private bool _isDynamicSpread;
        private bool _isRealSpread;
        private PositionTradeFilter _positionTradeFilter = PositionTradeFilter.All;
        private int _balance;
        private bool _isOptimizationInProgress;
        private OptimizationResultData _selectedData;
        private ParametersVmGroups _parametersGroups;
        private ParameterVmCollection _parameterCollection;
        private int _spread = 10;
        /// <summary>
        /// The IterationsToRun setter keeps this at 1 or more.
        /// </summary>
        private uint _iterationsToRun = 3;
        private int _initialBalance = 10000;

        [Import]
        private IInstrumentsProcessor InstrumentsProcessor { get; set; }
        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }
        [Import]
        private IUserManager UserProcessor { get; set; }
        [Import]
        private IUserInterface UserInterface { get; set; }
        [Import]
        private ITesterRepository TesterRepository { get; set; }
        [Import]
        public IProgramSettings ProgramSettings { get; private set; }
        [Import]
        public TesterProgramsVmManager TesterProgramsVmManager { get; private set; }
        [Import]
        public IInstrumentsVm InstrumentsVm { get; private set; }
        [Import(typeof(TesterProgramsVmManager))]
        public IProgramsVmManager ProgramsVmManager { get; private set; }
        [Import]
        public ITestingContext TestingContext { get; set; }

        public OptimizationContext()
        {
            BindCommands();

            #region Init Date
            // Steps back from today's UTC date past Sunday and Monday, so the end day is Tuesday
            // to Saturday; for example, a Monday or a Sunday both resolve to the Saturday before.
            var now = DateTime.UtcNow.Date;
            while (now.DayOfWeek == DayOfWeek.Sunday || now.DayOfWeek == DayOfWeek.Monday)
            {
                now = now.AddDays(-1);
            }
            // Last second of the chosen day: midnight plus one day minus one second gives 23:59:59
            // of that day.
            _dateTo = now.AddDays(1).AddSeconds(-1);
            // Start of the range is three calendar months before midnight of the end day.
            _dateFrom = now.AddMonths(-3);
            #endregion Init Date

            _parameterCollection = new ParameterVmCollection();

            // Both handlers have empty bodies.
            PropertyChanged += OptimizationContext_PropertyChanged;
            OptimizationResults.CollectionChanged += OptimizationResults_CollectionChanged;
        }

        private void OptimizationResults_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        private void OptimizationContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public IProgramInfoVm SelectedProgram
        {
            get { return _selectedProgram; }
            set
            {
                // A null value throws on the next line, because the program's ParametersGroups is
                // read without a check.
                _selectedProgram = value;
                // Assigning through the ParametersGroups setter also rebuilds
                // _parameterCollection, so choosing a program refreshes the flat parameter list.
                ParametersGroups = new ParametersVmGroups(_selectedProgram.ParametersGroups);
                OnPropertyChanged(nameof(SelectedProgram));
            }
        }

        public ParametersVmGroups ParametersGroups
        {
            get { return _parametersGroups; }
            private set
            {
                _parametersGroups = value;
                OnPropertyChanged("ParametersGroups");
                // Runs after the change notification, so listeners bound to ParametersGroups are
                // notified before the flat collection is rebuilt.
                UpdateParametersCollection();
            }
        }
        private void UpdateParametersCollection()
        {
            // The selector gives the children of each node. A group with an OptionalHeader yields
            // the header first and then its children, a group without one yields only its
            // children, and any other node yields null, so it is treated as a leaf.
            var p = _parametersGroups.Expand<object>(x =>
            {
                var group = x as ParametersGroupVm;

                if (group != null)
                {
                    if (group.OptionalHeader == null)
                        return group.Children;

                    var list = new List<object> { group.OptionalHeader };
                    list.AddRange(group.Children);
                    return list;
                }
                return null;
            }).ToList();

            // The collection is cleared and refilled in place, keeping the same instance. Only
            // IBaseParameter items are kept, in tree order, and the index-based SyncParameters
            // overloads rely on that order.
            _parameterCollection.Clear();
            foreach (var item in p)
            {
                var t = item as IBaseParameter;

                if (t != null)
                {
                    _parameterCollection.Add(t);
                }
            }
        }

        public ObservableCollection<OptimizationResultData> OptimizationResults
        {
            get { return _optimizationResults; }
        }

        public OptimizationResultData SelectedResult
        {
            get { return _selectedResult; }
            set
            {
                _selectedResult = value;
                OnPropertyChanged("SelectedResult");
            }
        }

        public IProgramInfoVm ProgramToOptimize
        {
            get { return _programToOptimize; }
            set
            {
                // The list is rebuilt from the current ParametersGroups, which come from
                // SelectedProgram, not from the assigned program.
                _parameterCollection.Clear();
                _programToOptimize = value;
                UpdateParametersCollection();
                OnPropertyChanged("ProgramToOptimize");
            }
        }
        public DateTime DateFrom
        {
            get
            {
                // While the environment is executing, the view shows the range the run actually
                // uses instead of the locally edited value.
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Executing)
                    return ActualOptimizationEnvironment.DateFrom;
                return _dateFrom;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // returns here unchanged.
                if (Equals(value, _dateFrom))
                    return;

                // SpecifyKind relabels the value as UTC without shifting the clock time.
                _dateFrom = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                // With an idle environment, the new date is pushed to it and the method returns
                // without raising DateFrom here.
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.DateFrom = _dateFrom;

                    return;
                }
                OnPropertyChanged("DateFrom");
            }
        }
        public DateTime DateTo
        {
            get
            {
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Executing)
                    return ActualOptimizationEnvironment.DateTo;
                return _dateTo;
            }
            set
            {
                if (Equals(value, _dateTo))
                    return;

                // Unlike DateFrom, this raises the change before pushing the value to an idle
                // environment.
                _dateTo = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                OnPropertyChanged("DateTo");
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.DateTo = _dateTo;

                    return;
                }
                OnPropertyChanged("DateTo");
            }
        }
        
        public OptimizationEnvironmentVm ActualOptimizationEnvironment
        {
            get { return _actualOptimizationEnvironment; }
            private set
            {
                // Replaced on every start, so bindings to it always point at the most recent run.
                _actualOptimizationEnvironment = value;
                OnPropertyChanged("ActualOptimizationEnvironment");
            }
        }

        //Варианты одной кнопки Start Stop. Свойство определяет, какую команду отправлять для выполнения(старт или стоп).
        public bool ToolbarCommandType
        {
            get { return _toolbarCommandType; }
            set
            {
                _toolbarCommandType = value;
                OnPropertyChanged("ToolbarCommandType");
            }
        }

        //Операция оптимизации выполняется в данный момент
        public bool IsOptimizationInProgress
        {
            get { return _isOptimizationInProgress; }
            set
            {
                // Keeps ToolbarCommandType equal to this flag, so the shared button's next action
                // follows the running state.
                _isOptimizationInProgress = value;
                ToolbarCommandType = value;
                OnPropertyChanged("IsOptimizationInProgress");
            }
        }
        public OptimizationResultData SelectedData
        {
            get { return _selectedData; }
            set
            {
                _selectedData = value;

                // Results for a different strategy leave the parameters untouched. A non-null
                // value needs _programToOptimize to be set, since its Id is read.
                if (value != null && _programToOptimize.Id == _selectedData.StrategyId)
                {
                    _parameterCollection.SyncParameters(_selectedData.ParameterSetState.Parameters);
                }

                // Raised even when nothing was synced, so views re-read the parameter groups.
                OnPropertyChanged("ParametersGroups");
                OnPropertyChanged("SelectedData");
            }
        }
        public uint IterationsToRun
        {
            get { return _iterationsToRun; }
            set 
            {
                // For a uint this only matches 0, so 0 becomes 1 and any other value is kept, e.g.
                // 5 stays 5.
                if (value <= 0)
                    _iterationsToRun = 1;
                else
                    _iterationsToRun = value;
                OnPropertyChanged("IterationsToRun");
            }
        }

        public uint CurrentIteration
        {
            get 
            {
                // Before the first start there is no environment, so the count reads 0.
                if (ActualOptimizationEnvironment == null)
                    return 0;
                return ActualOptimizationEnvironment.IterationCount; 
            }
            set
            {
                // The setter stores nothing; assigning only raises a notification so bindings
                // re-read IterationCount from the environment.
                OnPropertyChanged("CurrentIteration");
            }
        }

        #region Commands

        #region StartStopClearCommand

        private ICommand _startStopClearCommand;

        public ICommand StartStopClearCommand
        {
            get
            {
                // Created lazily on first read and then reused.
                return _startStopClearCommand ??
                       (_startStopClearCommand =
                         new DelegateCommand(StartStopClearCommandExecute, StartStopClearCommandCanExecute));
            }
        }

        private bool StartStopClearCommandCanExecute()
        {
            return true;
        }

        private void StartStopClearCommandExecute()
        {
            // The command flips the current state: false leads to the start branch and true to the
            // stop branch.
            var newToolbarCommandType = !ToolbarCommandType;
            switch (newToolbarCommandType)
            {
                case true:
                    // Assigned before Start so bindings already see the new environment; the
                    // previous one is no longer referenced here.
                    ActualOptimizationEnvironment = CreateOptimizationEnvironment();
                    ActualOptimizationEnvironment.Start();
                    break;
                case false:
                    // Relies on an environment set by an earlier start.
                    ActualOptimizationEnvironment.Stop();
                    break;
            }
            // Also sets ToolbarCommandType to the same value through the IsOptimizationInProgress
            // setter.
            IsOptimizationInProgress = newToolbarCommandType;
        }

        #endregion StartStopClearCommand

        #endregion Commands

        public Guid InstrumentId
        {
            get
            {
                // Unlike the date getters, this prefers the environment in any status, not only
                // while it is executing.
                if (ActualOptimizationEnvironment != null)
                    return ActualOptimizationEnvironment.InstrumentId;
                return _instrumentId;
            }
            set
            {
                if (Equals(value, _instrumentId))
                    return;

                _instrumentId = value;
                // Raised before forwarding, and the value is pushed to the environment whatever
                // its status.
                OnPropertyChanged("InstrumentId");

                if (ActualOptimizationEnvironment == null) return;
                ActualOptimizationEnvironment.InstrumentId = _instrumentId;
            }
        }
        public Period Period
        {
            get
            {
                if (ActualOptimizationEnvironment != null)
                    return ActualOptimizationEnvironment.Period;
                return _period;
            }
            set
            {
                if (Equals(value, _period))
                    return;

                _period = value;
                // Forwarded only to an idle environment; in that case the method returns without
                // raising Period here.
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.Period = _period;

                    return;
                }
                OnPropertyChanged("Period");
            }
        }
        public ModelingType ModelingType
        {
            get 
            {
                if (ActualOptimizationEnvironment != null)
                    return ActualOptimizationEnvironment.ModelingType; 
                return _modelingType;
            }
            set 
            {
                if (Equals(value, _modelingType))
                    return;

                _modelingType = value;
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.ModelingType = _modelingType;

                    return;
                }
                OnPropertyChanged("ModelingType");
            }
        }
        /// <summary>
        /// The getter always returns the local field, and the setter has no equality check, so
        /// every assignment forwards or notifies.
        /// </summary>
        public int Spread
        {
            get 
            { 
                return  _spread;
            }
            set 
            {
                _spread = value;
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.Spread = _spread;

                    return;
                }
                OnPropertyChanged("Spread");
            }
        }
        public bool IsDynamicSpread
        {
            get { return _isDynamicSpread; }
            set
            {
                _isDynamicSpread = value;
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.IsDynamicSpread = _isDynamicSpread;

                    return;
                }
                OnPropertyChanged("IsDynamicSpread");
            }
        }
        public bool IsRealSpread
        {
            get { return _isRealSpread; }
            set
            {
                _isRealSpread = value;
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.IsRealSpread = _isRealSpread;

                    return;
                }
                OnPropertyChanged("IsRealSpread");
            }
        }
        /// <summary>
        /// The getter prefers the environment, but CreateOptimizationEnvironment passes the
        /// constant PositionTradeFilter.All, not this property's value.
        /// </summary>
        public PositionTradeFilter PositionTradeFilter
        {
            get 
            {
                if (ActualOptimizationEnvironment != null)
                    return ActualOptimizationEnvironment.PositionTradeFilter; 
                return _positionTradeFilter;
            }
            set 
            {
                if (Equals(value, _positionTradeFilter))
                    return;

                _positionTradeFilter = value;
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.PositionTradeFilter = _positionTradeFilter;

                    return;
                }
                OnPropertyChanged("PositionTradeFilter");
            }
        }
        /// <summary>
        /// Auto-property that raises no change notification.
        /// </summary>
        public bool IsValidBalance { get; set; }
        /// <summary>
        /// This value, not Balance, is what a new environment receives; it defaults to 10000.
        /// </summary>
        public int InitialBalance 
        {
            get { return _initialBalance; }
            set
            {
                _initialBalance = value;
                OnPropertyChanged("InitialBalance");
            }
        }
        public int Balance
        {
            get 
            {
                if (ActualOptimizationEnvironment != null)
                    return ActualOptimizationEnvironment.Balance; 
                return _balance;
            }
            set 
            {
                if (Equals(value, _balance))
                    return;

                _balance = value;
                if (ActualOptimizationEnvironment != null && ActualOptimizationEnvironment.Status == ExecutionStatus.Idle)
                {
                    ActualOptimizationEnvironment.Balance = _balance;

                    return;
                }
                OnPropertyChanged("Balance");
            }
        }

        /// <summary>
        /// Passed as the last argument of each new environment; setting it raises no notification.
        /// </summary>
        public bool IsCheckedEvolutionAlgorithm { get; set; }

        private OptimizationEnvironmentVm CreateOptimizationEnvironment()
        {
            // Cloned first, so the running environment works on a copy that carries the current
            // parameter settings.
            var program = CloneProgram(_programToOptimize);

            // InstrumentId, Period and ModelingType are read through getters that return the
            // previous environment's values if one exists. DateFrom and DateTo do so only while
            // that environment is executing.
            return
                new OptimizationEnvironmentVm(this, InstrumentId,
                Period, DateFrom, DateTo, InitialBalance, InstrumentsProcessor, ModelingType,
                Spread, IsDynamicSpread, IsRealSpread, ClientTradeProcessor, UserProcessor, TesterRepository,
                () => { }, ProgramSettings, 500, false,
                PositionTradeFilter.All, TesterProgramsVmManager, program, IsCheckedEvolutionAlgorithm);
        }

        private IProgramInfoVm CloneProgram(IProgramInfoVm programInfoVM)
        {
            var tsi = programInfoVM as TradeSystemInfoVm;

            // Only trade systems are cloned. Any other program type is returned as the same
            // instance and is shared with the environment.
            if (tsi != null)
            {
                // The as cast yields null when Clone returns some other type.
                var cloneProgram = tsi.Model.Clone() as TradeSystemInfo;

                var tsiVm = new TradeSystemInfoVm(cloneProgram, null);

                // Copies the edited optimization settings from the flat list into the clone's
                // parameters, matched by position.
                SyncParameters(_parameterCollection, tsiVm.Parameters);

                return tsiVm;
            }
            return programInfoVM;
        }

        /// <summary>
        /// Синхронизация параметров.
        /// </summary>
        private void SyncParameters(ParameterVmCollection from, ParameterVmCollection to)
        {
            // Pairs entries by index over the source count, so the target must hold at least as
            // many entries in the same order. Entries that are not ParameterViewModel on either
            // side are skipped.
            for (var i = 0; i < from.Count; i++)
            {
                var template = from[i] as ParameterViewModel;
                var target = to[i] as ParameterViewModel;

                if (template != null && target != null)
                {
                    // Copies the template's optimization settings first, then calls
                    // ToDefaultSettings on the target.
                    target.SynchronizeOptimizationParameters(template);
                    target.ToDefaultSettings();
                }
            }
        }

        private void SyncParameters(ParameterState[] from, ParameterVmCollection parameters)
        {
            // The state array's length drives the loop and entries pair by position. Null states
            // and targets that do not implement IStateful<ParameterState> are skipped.
            for (var i = 0; i < from.Length; i++)
            {
                var template = from[i];
                var target = parameters[i] as IStateful<ParameterState>;

                if (template != null && target != null)
                {
                    target.SetState(template);
                }
            }
        }

        private void BindCommands()
        {
        }

        protected override void SubscribeToEvents()
        {
            // Hands both handlers to DomainEventManager.ShowPane; UnsubscribeFromEvents passes the
            // same pair to ResolveAddin.
            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
            DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);
        }

        protected override void UnsubscribeFromEvents()
        {
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
            DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
        }

        private void OnAccountLoggedIn(AccountLoggedInEvent obj)
        {
            // Only raises the notification, so bindings re-read InstrumentId, which may now come
            // from the environment.
            OnPropertyChanged("InstrumentId");
        }

        private void OnInstrumentsAddedEvent(InstrumentsAddedEvent obj)
        {
            //Если не выбран ни один инструмент
            if (_instrumentId == Guid.Empty && obj.Instrumments.Length > 0)
            {
                // Takes the first entry of InstrumentsVm.Instruments, not of the event's array. It
                // writes the field directly, so no environment receives the value.
                _instrumentId = InstrumentsVm.Instruments.First().Id;
                OnPropertyChanged("InstrumentId");
                // After the first default is picked, the handler passes itself to ResolveAddin,
                // the same call UnsubscribeFromEvents makes.
                DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
            }
        }
        public void SendToTesting(OptimizationResultData data)
        {
            // The program is chosen from SelectedData, while the states applied later come from
            // the data argument. If the strategy id is not found, FirstOrDefault gives null and
            // prog.Header throws below.
            IProgramInfoVm prog = SelectedData.StrategyId == _programToOptimize.Id ? _programToOptimize :
                            ProgramsVmManager.TradeSystems.Where(x => x.Id == SelectedData.StrategyId).FirstOrDefault();

            // Builds text such as "Period=14; Level=30" from the optimized parameters of the
            // selected result.
            string paramDescriptions = string.Join("; ", 
                SelectedData.OptimizedParameters.Select(x => string.Format("{0}={1}", x.Name, x.Value)));

            string message = String.Empty;

            if (TestingContext.IsTesting)
            {
                // When a test is running, the header of its first info fills two placeholders
                // alongside the program header.
                var t = TestingContext.ActualEnvironmentVm.Infos[0].Header;
                message = string.Format(Resources.Optimization_Meassege_SendParameters_Text_WhenTestingStarted, t, paramDescriptions,
                    prog.Header, t, prog.Header);
            }
            else
            {
                message = String.Format(Resources.Optimization_Meassege_SendParameters_Text, 
                            paramDescriptions, prog.Header);
            }

            var condition = SolutionOptionsClientScope.ClearSymbol(Resources.Optimization_Meassege_SendParameters_Title, message, MessageType.Question);

            condition.DetachActivity = true;
            // The button text is overridden only when no test is running.
            if (!TestingContext.IsTesting)
                condition.ProcessTextFile = Resources.Optimization_Meassege_BtnSend;

            // If the dialog does not return true, the method returns and nothing is changed.
            if (!condition.OpenQueue().Value)
                return;

            // When the ids match, this writes into _programToOptimize itself, not into a clone.
            SyncParameters(data.ParameterSetState.Parameters, prog.Parameters);
            

            // Set before AddToSessionCommand runs, so the command acts on this program.
            TestingContext.SelectedInfo = prog;
            TestingContext.AddToSessionCommand.Execute(true);

            // Publishes a TabItemFocusChangedEvent for "TestingStrategy" through SearchStream.
            DomainEventManager.SearchStream(new TabItemFocusChangedEvent("TestingStrategy"));
        }

        protected override void OnDispose()
        {
            // Handlers are passed to ResolveAddin before the base class disposes.
            UnsubscribeFromEvents();
            base.OnDispose();
        }

        public int GetTotalIterationCount()
        {
            // Only a null collection gives 0; an empty collection falls through and gives 1.
            if (_parameterCollection == null)
                return 0;

            // Only ParameterViewModel entries count, and zero state counts are dropped so they do
            // not zero the product.
            var tt = _parameterCollection.
                Select<IBaseParameter, ParameterViewModel>(baseparameter => baseparameter as ParameterViewModel)
                .ToArray()
                .Where(x => x != null)
                .Select(item => item.GetStatesCount())
                .Where(count => count != 0)
                .ToArray();

            // Product of the per-parameter state counts; for example, counts 3, 0 and 5 give 3 × 5
            // = 15.
            var totalSteps = 1;
            foreach (var item in tt)
            {
                totalSteps *= item;
            }

            return totalSteps;
        }
    }
}

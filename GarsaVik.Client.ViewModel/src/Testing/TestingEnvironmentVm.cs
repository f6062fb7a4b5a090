/*
 * Runs one strategy tester session as a view model. Settings copied from the testing context can
 * be edited until a run begins, and most edits rebuild a preview environment and chart. Start
 * builds a test program environment, moves the programs in Infos into it, models prices behind a
 * progress dialog, and hands control to the execution controller. The controller's status events
 * drive what follows: progress polling, logging, the security-exception watch, and recording a
 * result when the run stops. Infos holds the chosen program descriptions, and Programs holds the
 * live program view models created from them inside the current environment.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Client.Contracts;
using Client.ProgramSettings;
using Common.UI;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.Testing.OrderManagement;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.Development.TradeSystems;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;
using Model;
using Model.Client;
using Resources = GarsaVik.Client.ViewModel.ResourcesLocalization.Resources;
using CommonResources = GarsaVik.Common.UI.ResourcesLocalization.Resources;

namespace GarsaVik.Client.ViewModel.Testing {
	public sealed class TestingEnvironmentVm : ViewModelBase, IAnalyseContext, IWorkspaceContext {
		/// <summary>
		/// Polls progress every ProgressUpdateInterval. It is started on the first Started status
		/// and stopped when the run stops.
		/// </summary>
		private readonly DispatcherTimer _timer;
		private readonly IIndicatorsVmManager _indicatorsManager;
		private readonly IInstrumentsProcessor _instrumentsProcessor;
		private readonly IClientTradeProcessor _tradeProcessor;
		private readonly IUserManager _userProcessor;
		private readonly ITesterRepository _repository;
		private readonly ITesterWindowOrderFactory _testerWindowOrderFactory;
		private readonly IUserInterface _userInterface;
		private readonly IInstrumentsVm _instrumentsVm;
		private readonly ITestingContext _testingContext;
		private readonly IProgramSettings _programSettings;
		private readonly IWindowOrderManagementSettings _windowOrderManagementSettings;
		private readonly ProgramFactory _programFactory;		
		private readonly Guid _environmentId;
		private readonly ITesterChartViewManager _chartViewManager;
		private bool _wasStarted;
		private int _spread;
		private int _testingSpeed;
		private DateTime _dateFrom;
		private Period _period;
		private ModelingType _modelingType;
		private Guid _instrumentId;
		private DateTime _dateTo;
		private PositionTradeFilter _positionTradeFilter;
		private int _balance;
		private bool _isDynamicSpread;
		private bool _isRealSpread;
		private double _progressValue;
		/// <summary>
		/// Program descriptions the user selected. Adding or removing entries starts or stops the
		/// matching live programs through InfosOnCollectionChanged.
		/// </summary>
		private readonly ViewModel.Common.ExObservableCollection<IProgramInfoVm> _infos = new ViewModel.Common.ExObservableCollection<IProgramInfoVm>();
		/// <summary>
		/// Live program view models bound to ProgramEnvironment. They are matched to Infos entries
		/// by Id, not by reference.
		/// </summary>
		private readonly ViewModel.Common.ExObservableCollection<IProgramInfoVm> _programs = new ViewModel.Common.ExObservableCollection<IProgramInfoVm>();
		/// <summary>
		/// Remembered whenever InstrumentId changes, so Log can still name the symbol if the
		/// instrument lookup later returns null.
		/// </summary>
		private string _lastKnownInstrSymbol;
		private IChartView _chartView;
		private IProgramEnvironment _programEnvironment;
		private TesterTradeVm _tradeVm;
		private Trade.BaseHistoryOrdersVm _historyOrdersVm;
		private IWindowOrderManagement _windowOrderManagement;
		private bool _isVisual;
		/// <summary>
		/// Set only when a logout pauses a running test, so the next login resumes that test and no
		/// other pause.
		/// </summary>
		private bool _isConnectionLost;
		private ExecutionStatus _status;
		/// <summary>
		/// Model of the program most recently added to Programs. Its SecurityExceptionOccurred
		/// decides whether a stopped run shows the security error or records a result.
		/// </summary>
		private GarsaVik.Model.Programming.ProgramBase _base;
		/// <summary>
		/// Written on every controller status change. CheckSecurityException reads it from a
		/// background task to know when to stop polling.
		/// </summary>
		private ExecutionStatus _currentStatus;
		public static readonly TimeSpan ProgressUpdateInterval = TimeSpan.FromSeconds(2.0);
		
		/// <summary>
		/// Settings are copied from the testing context's Raw values into fields directly, so no
		/// setter runs here: no ThrowIfStarted, no preview and no change notification. The progress
		/// timer is only created here and stays idle until a run starts.
		/// </summary>
		public TestingEnvironmentVm(
			ITestingContext testingContext,
			IEventManager domainEventManager,
			IIndicatorsVmManager indicatorsManager, 
			ITesterChartViewManager chartViewManager,
			IInstrumentsProcessor instrumentsProcessor, 
			IClientTradeProcessor tradeProcessor, 
			IUserManager userProcessor, 
			ITesterRepository repository,
			ITesterWindowOrderFactory testerWindowOrderFactory,
			IUserInterface userInterface,
			IInstrumentsVm instrumentsVm,
			IProgramManagementContext programContext,
			IWindowOrderManagementSettings windowOrderManagementSettings,
			IProgramSettings programSettings
		) : base(domainEventManager) {
			_indicatorsManager = indicatorsManager;
			_chartViewManager = chartViewManager;
			_instrumentsProcessor = instrumentsProcessor;
			_tradeProcessor = tradeProcessor;
			_userProcessor = userProcessor;
			_repository = repository;
			_testerWindowOrderFactory = testerWindowOrderFactory;
			_userInterface = userInterface;
			_instrumentsVm = instrumentsVm;
			_windowOrderManagementSettings = windowOrderManagementSettings;
			_programSettings = programSettings;
			// The repository is cast to IBinariesRepository, so the injected tester repository
			// must implement both interfaces.
			_programFactory = new ProgramFactory((IBinariesRepository)_repository);
			
			_environmentId = Guid.NewGuid();
			// The two account handlers registered here through ShowPane are passed to ResolveAddin
			// in OnDispose.
			DomainEventManager.ShowPane<AccountLoggedOutEvent>(OnAccountLoggedOut);
			DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);

			ProgramContext = programContext;

			// Attached before any Infos change, so every later Add or Remove on Infos reaches the
			// handler.
			_infos.CollectionChanged += InfosOnCollectionChanged;

			_instrumentId = testingContext.RawInstrumentId;
			_modelingType = testingContext.RawModelingType;
			_period = testingContext.RawPeriod;
			_dateTo = testingContext.RawDateTo;
			_positionTradeFilter = testingContext.RawPositionTradeFilter;
			_isVisual = testingContext.IsVisual;
			_balance = testingContext.RawBalance;
			_testingSpeed = testingContext.TestingSpeed;
			_spread = testingContext.Spread;
			_isDynamicSpread = testingContext.IsDynamicSpread;
			_dateFrom = testingContext.RawDateFrom;
			_testingContext = testingContext;

			_timer = new DispatcherTimer {
				Interval = ProgressUpdateInterval
			};
			_timer.Tick += TimerOnTick;
		}

		public Guid EnvironmentId {
			get { return _environmentId; }
		}

		public Guid InstrumentId {
			get {
				// Once a run has started, the captured InvariableInstrumentId wins over the
				// editable field, so the instrument stays fixed for the rest of this environment's
				// life.
				return InvariableInstrumentId != Guid.Empty ? InvariableInstrumentId : _instrumentId;
			}
			set {
				// Assignments after the first start are ignored silently rather than rejected, so
				// a bound selector cannot change the locked instrument.
				if (InvariableInstrumentId != Guid.Empty) return;
				ThrowIfStarted();
				if (_instrumentId == value) return;
				_instrumentId = value;
				OnPropertyChanged("InstrumentId");
				OnPropertyChanged("Instrument");
				// The preview is rebuilt only when the new id resolves to a known instrument. An
				// unknown id still changes the field and raises notifications.
				if (Instrument != null) {
					_lastKnownInstrSymbol = Instrument.Symbol;
					UpdatePreview(true);
				}
			}
		}

		public InstrumentVm Instrument {
			get { return _instrumentsVm.GetInstrumentVm(InstrumentId); }
		}

		public ModelingType ModelingType {
			get { return _modelingType; }
			set {
				ThrowIfStarted();
				if (Equals(_modelingType, value)) return;
				_modelingType = value;
				OnPropertyChanged("ModelingType");
			}
		}
		
		public Period Period {
			get { return _period; }
			set {
				ThrowIfStarted();
				if (Equals(_period, value)) return;
				_period = value;
				OnPropertyChanged("Period");
				// A period change only retargets the existing chart (UpdatePreview with false).
				// The preview environment is built around DateFrom, so a period change does not
				// need a new one.
				UpdatePreview(false);
			}
		}
		
		public DateTime DateFrom {
			get { return _dateFrom; }
			set {
				ThrowIfStarted();
				if (Equals(_dateFrom, value)) return;
				_dateFrom = value;
				OnPropertyChanged("DateFrom");
				// The preview environment is created at DateFrom, so moving DateFrom rebuilds it.
				// DateTo and ModelingType changes do not touch the preview.
				UpdatePreview(true);
			}
		}

		public DateTime DateTo {
			get { return _dateTo; }
			set {
				ThrowIfStarted();
				if (Equals(_dateTo, value)) return;
				_dateTo = value;
				OnPropertyChanged("DateTo");
			}
		}
		
		public PositionTradeFilter PositionTradeFilter {
			get { return _positionTradeFilter; }
			set {
				ThrowIfStarted();
				if (Equals(_positionTradeFilter, value)) return;
				_positionTradeFilter = value;
				OnPropertyChanged("PositionTradeFilter");
			}
		}

		public double ProgressValue {
			get { return _progressValue; }
			set {
				// Equals on double is false for different values, so each distinct fraction raises
				// one notification.
				if (Equals(_progressValue, value)) return;
				_progressValue = value;
				OnPropertyChanged("ProgressValue");
			}
		}
		
		/// <summary>
		/// Set from TicksTestedEvent during a run. The Stopped handling reads zero together with
		/// full progress as a sign that there was no data to test.
		/// </summary>
		public ulong TicksTested { get; private set; }

		private bool _isAsk;
		public bool IsAsk {
			get { return _isAsk; }
			set {
				_isAsk = value;
				// Before a run starts, any assignment also rebuilds the preview so the chart
				// switches between ask and bid prices. The value is stored and notified even when
				// it has not changed.
				if (WasStarted) {
					OnPropertyChanged("IsAsk");
				} else {
					OnPropertyChanged("IsAsk");
					Preview();
				}
			}
		}

		public bool IsVisual {
			get { return _isVisual; }
			set {
				if(Equals(_isVisual, value)) return;
				// Turning visual mode on only opens a chart if none exists. Before a start this
				// goes through the preview, and after a start it replaces the chart.
				if (value) {
					if(_chartView == null) UpdateOrOpenChart();
				} else {
					// Visual mode cannot be turned off while an indicator is selected, because
					// indicators need a chart. The notification without a change makes a bound
					// toggle snap back to true.
					if (Infos.Count(x => x.ProgramType == ProgramType.Indicator) > 0) {
						OnPropertyChanged("IsVisual");
						return;
					}
					_chartView = null;
				}
				_isVisual = value;
				OnPropertyChanged("IsVisual");
				OnPropertyChanged("ChartView");
			}
		}

		public int Balance {
			get { return _balance; }
			set {
				ThrowIfStarted();
				if (Equals(_balance, value)) return;
				_balance = value;
				OnPropertyChanged("Balance");
			}
		}
		
		public int TestingSpeed {
			get { return _testingSpeed; }
			set {
				_testingSpeed = value;
				// Unlike the other settings, speed can change during a run. The new value is
				// pushed straight into the live execution controller when one exists.
				if (ProgramEnvironment != null && ProgramEnvironment.ExecutionController != null) {
					ProgramEnvironment.ExecutionController.Speed = value;
				}
				OnPropertyChanged("TestingSpeed");
			}
		}
		
		public int Spread {
			get { return _spread; }
			set {
				ThrowIfStarted();
				if (Equals(_spread, value)) return;
				_spread = value;
				OnPropertyChanged("Spread");
			}
		}

		public bool IsDynamicSpread {
			get { return _isDynamicSpread; }
			set {
				ThrowIfStarted();
				if (Equals(_isDynamicSpread, value)) return;
				_isDynamicSpread = value;
				OnPropertyChanged("IsDynamicSpread");
			}
		}

		public bool IsRealSpread {
			get { return _isRealSpread; }
			set {
				ThrowIfStarted();
				if (Equals(_isRealSpread, value)) return;
				_isRealSpread = value;
				OnPropertyChanged("IsRealSpread");
			}
		}

		public ExecutionStatus Status {
			get { return _status; }
			set {
				if (Equals(_status, value)) return;
				_status = value;
				OnPropertyChanged("Status");
			}
		}

		public IChartView ChartView {
			// Returns null whenever visual mode is off, even if _chartView still holds a view.
			// Code that needs the underlying view uses the field instead.
			get { return IsVisual ? _chartView : null; }
		}

		public IProgramEnvironment ProgramEnvironment {
			get { return _programEnvironment; }
			private set {
				if (Equals(_programEnvironment, value)) return;
				_programEnvironment = value;
				OnPropertyChanged("ProgramEnvironment");
			}
		}

	    public ViewModel.Common.ExObservableCollection<IProgramInfoVm> Infos {
			get { return _infos; }
		}

		public ViewModel.Common.ExObservableCollection<IProgramInfoVm> Programs {
			get { return _programs; }
		}

		public TesterTradeVm TradeVm {
			get { return _tradeVm; }
			private set {
				if (ReferenceEquals(_tradeVm, value)) return;
				_tradeVm = value;
				OnPropertyChanged("TradeVm");
			}
		}

		public Trade.BaseHistoryOrdersVm HistoryOrdersVm {
			get { return _historyOrdersVm; }
			set {
				if (ReferenceEquals(_historyOrdersVm, value)) return;
				_historyOrdersVm = value;
				OnPropertyChanged("HistoryOrdersVm");
			}
		}

		public IWindowOrderManagement WindowOrderManagement {
			get { return _windowOrderManagement; }
			private set {
				// Raises a notification on every assignment, including the same instance, because
				// it has no equality check.
				_windowOrderManagement = value;
				OnPropertyChanged("WindowOrderManagement");
			}
		}

		private Guid _invariableInstrumentId = Guid.Empty;
		public bool WasStarted {
			get { return _wasStarted; }
			private set {
				_wasStarted = value;
				// The instrument is captured on the first transition to started only. Later starts
				// keep the originally captured id.
				if (_wasStarted && _invariableInstrumentId == Guid.Empty) {
					_invariableInstrumentId = InstrumentId;
					OnPropertyChanged("InvariableInstrumentId");
				}
				OnPropertyChanged("WasStarted");
			}
		}

		public Guid InvariableInstrumentId {
			get { return _invariableInstrumentId; }
		}

		public IProgramManagementContext ProgramContext { get; private set; }
		public Guid PreviousAppliedParameterSetId { get; set; }
		public ParameterState[] CurrentParameterSet { get; private set; }
		public ParameterVmCollection CurrentParameters { get; private set; }
		public ParametersVmGroups CurrentGroups { get; private set; }

		/// <summary>
		/// Takes a snapshot after a run stops: the parameter states of the first live program, plus
		/// copies of the first info's parameters and groups, kept in the Current properties.
		/// First() requires both Programs and Infos to be non-empty.
		/// </summary>
		private void SetCurrentParams() {
			CurrentParameterSet = GetParametersStates(Programs.First());
			IList<IBaseParameter> parameters = new List<IBaseParameter>(Infos.First().Parameters.ToList());
			IList<object> parametersGroup = new List<object>(Infos.First().ParametersGroups.Cast<object>().ToList());
			CurrentParameters = new ParameterVmCollection();
			foreach (var param in parameters) {
				CurrentParameters.Add(param);
			}

			CurrentGroups = new ParametersVmGroups();
			foreach (var param in parametersGroup) {
				CurrentGroups.Add(param);
			}
		}

		/// <summary>
		/// Starts a run over DateFrom..DateTo: a new program environment for the range with the
		/// programs of Infos in it, the trade, history and order views on its trade processor, the
		/// price modeling (PrepareDataForTesting), then the execution controller. False when the
		/// price modeling was cancelled.
		/// </summary>
		public bool Start() {
			// Programs are stopped while the old environment is still current, because StopProgram
			// works on ProgramEnvironment and returns early when it is null.
			var oldEnvironment = ProgramEnvironment;
			foreach (var program in Programs.ToArray()) StopProgram(program);
			var environment = ProgramEnvironmentFactory.CreateTestEnvironment(Instrument.Id, Period, DateFrom, DateTo, DateTo, Balance, false,
				PositionTradeFilter, ModelingType, Spread, IsDynamicSpread, IsRealSpread, new[] { Period }, _instrumentsProcessor, _indicatorsManager.Model,
				_tradeProcessor, _userProcessor, _repository, null, _programSettings, ProgramEnvironmentFactory.HistoryDepth, IsAsk, null, ExecutionMode.Tester);
			// The new environment is published before the old one is disposed, so bindings never
			// see a null environment while the swap is under way.
			ProgramEnvironment = environment;
			if (oldEnvironment != null) {
				oldEnvironment.Quotes.Unsubscribe(new[] { oldEnvironment.InstrumentId });
				TryDispose(oldEnvironment);
			}
			// A chart is rebuilt for visual runs or whenever an indicator is selected, since
			// indicators are attached through the chart view model when one exists.
			if (IsVisual || Infos.Any(i => i.ProgramType == ProgramType.Indicator)) ReplaceChart();
			// Every selected info is rebuilt against the new environment. Programs was emptied
			// above, so nothing is reused from the preview.
			foreach (var info in Infos.ToArray()) StartProgramOrAddExisting(info);

			var tradeProcessor = environment.TradeProcessor;
			// The trade, history and order-window view models are tied to the previous
			// environment's event manager and trade processor. Each is disposed and recreated for
			// the new environment.
			TryDispose(TradeVm);
			TradeVm = new TesterTradeVm(tradeProcessor.Current, environment.EventManager,
				new Factory.FactoryTradeVm(environment.EventManager, tradeProcessor, _instrumentsVm as InstrumentsVm));
			TryDispose(HistoryOrdersVm);
			HistoryOrdersVm = new TestingHistoryOrdersVm(new Factory.FactoryHistoryTradeVm(tradeProcessor, _instrumentsVm), TradeVm, tradeProcessor,
				environment.EventManager, DateFrom,
				new Reports.PositionPeriodFilterVm(environment.EventManager, new TesterServerTime(environment), environment.HistoryPositionProcessor, tradeProcessor),
				_instrumentsProcessor);
			if (_testerWindowOrderFactory != null) {
				TryDispose(WindowOrderManagement);
				WindowOrderManagement = _testerWindowOrderFactory.Create(environment.EventManager, _instrumentsVm, _userProcessor, tradeProcessor,
					_chartViewManager as IChartManager, TradeVm, _chartViewManager, PositionTradeFilter, environment.ExecutionController, _windowOrderManagementSettings);
			}

			// Price modeling runs before the status handler is attached and before the controller
			// starts. If the dialog is cancelled, the new environment stays in place but is never
			// started.
			if (!PrepareDataForTesting(environment, new[] { environment.InstrumentId })) return false;
			environment.ExecutionController.Speed = TestingSpeed;
			environment.ExecutionController.StatusChanged += ExecutionControllerOnStatusChanged;
			environment.ExecutionController.Start();
			return true;
		}

		/// <summary>
		/// The server time of a run: the time the tester has reached, and its new days.
		/// </summary>
		private sealed class TesterServerTime : IServerTime {
			private readonly IProgramEnvironment _environment;

			public TesterServerTime(IProgramEnvironment environment) {
				_environment = environment;
			}

			public DateTime LastTickTime {
				// Returns DateTime.MinValue until the environment has a program data provider.
				// Otherwise it returns the tester's simulated server time, not the wall clock.
				get { return _environment.ProgramDataProvider == null ? DateTime.MinValue : _environment.ProgramDataProvider.TimeProvider.GetServerTime(); }
			}

			public event EventHandler NewDay {
				// The execution controller is cast to IServerTime, so subscribers get its NewDay
				// events for simulated days.
				add { ((IServerTime)_environment.ExecutionController).NewDay += value; }
				remove { ((IServerTime)_environment.ExecutionController).NewDay -= value; }
			}
		}

		public void Stop() {
			if (ProgramEnvironment == null) return;
			// Only asks the controller to stop. Results, logging and cleanup happen later, when
			// the Stopped status event arrives.
			ProgramEnvironment.ExecutionController.Stop();
		}

		public void SetParameters(IReadOnlyList<IProgramInfoVm> programs, IReadOnlyList<IProgramInfoVm> infos, ParameterState[] paramStateArr, ParameterVmCollection parameters, ParametersVmGroups parametersVm) {
			for (int i = 0; i < infos.Count; i++) {
				if (infos[0].ProgramType == ProgramType.TradeSystem) {
					((TradeSystemInfoVm)infos[0]).Model.SetParameterCollection(paramStateArr);
				} if (infos[0].ProgramType == ProgramType.Indicator) {
					((IndicatorInfoVm)infos[0]).Model.SetParameterCollection(paramStateArr);
				}
				// Parameters are copied by index, so infos and programs are expected to list the
				// same programs in the same order.
				infos[i].Parameters.CopyParameters(parameters);
				infos[i].ParametersGroups.CopyParameters(parametersVm);

				programs[i].Parameters.CopyParameters(parameters);
				programs[i].ParametersGroups.CopyParameters(parametersVm);
			}
		}

		private void SynchronizeParameters(IReadOnlyList<IProgramInfoVm> programs, IReadOnlyList<IProgramInfoVm> infos) {
			// With no live programs there is nothing to copy, so infos keep their current values.
			if (programs.Count == 0)
				return;
			ParameterState[] paramStateArr = GetParametersStates(programs.First());
			for (int i = 0; i < infos.Count; i++) {
				if (infos[0].ProgramType == ProgramType.TradeSystem) {
					((TradeSystemInfoVm)infos[0]).Model.SetParameterCollection(paramStateArr);
				}
				if (infos[0].ProgramType == ProgramType.Indicator) {
					((IndicatorInfoVm)infos[0]).Model.SetParameterCollection(paramStateArr);
				}
				// Values flow from the live programs back to the infos by position, so edits made
				// to running programs are kept for the next run.
				infos[i].Parameters.CopyParameters(programs[i].Parameters);
				infos[i].ParametersGroups.CopyParameters(programs[i].ParametersGroups);
			}
		}

		public ParameterState[] GetParametersStates(IProgramInfoVm program) {
			// Produces one state per parameter, in the order of program.Parameters. A program with
			// no parameters yields an empty array.
			ParameterState[] paramStateArr = new ParameterState[program.Parameters.Count];
			for (int i = 0; i < paramStateArr.Length; i++) {
				paramStateArr[i] = ParameterFactory.GetParametersStates(program.Parameters[i]);
			}
			return paramStateArr;
		}

		public void PauseOrResume() {
			// Requires a started environment. ProgramEnvironment is read without a null check.
			var controller = ProgramEnvironment.ExecutionController;
			if (controller.Status == ExecutionStatus.Paused) {
				// While paused, edits made to the live programs are first copied into Infos. Then
				// the selected program's model and its manager are reinitialised from those states
				// before execution resumes.
				SynchronizeParameters(Programs, Infos);
				var ts = _testingContext.SelectedProgram as TradeSystemVm;
				if (ts != null) {
                    // The live program is found by the selected program's Id. Its parameter states
                    // replace the model's parameter collection and its info, and then the
                    // view-side parameter lists are rebuilt.
                    var param = GetParametersStates(Programs.FirstOrDefault(t => t.Id == ts.Id));
					ts.TradeSystemModel.InitParameterCollection(new ParameterCollection(param));
					ts.TradeSystemModel.Info.SetParameterCollection(param);
					ts.RebuildParametersGroups();
					ts.RebuildParameters();

					((ITradeSystemsManager)_testingContext.ProgramsVmManager.Model).UpdateTradeSystemInfo(((TradeSystemVm) _testingContext.SelectedProgram).TradeSystemModel.Info, GarsaVik.Model.Client.Development.Indicators.InfoUpdateType.BeingInitialized);
				}
				var im = _testingContext.SelectedProgram as IndicatorMarketVm;
				if (im != null) {
                    var param = GetParametersStates(Programs.FirstOrDefault(i => i.Id == im.Id));
                    im.IndicatorModel.InitParameterCollection(new ParameterCollection(param));
					im.IndicatorModel.Info.SetParameterCollection(param);
					im.RebuildParametersGroups();
					im.RebuildParameters();

					((IIndicatorsManager)_testingContext.ProgramsVmManager.Model).UpdateIndicatorInfo(((IndicatorMarketVm)_testingContext.SelectedProgram).IndicatorModel.Info, GarsaVik.Model.Client.Development.Indicators.InfoUpdateType.ArgumentsChanged);
				}
				// The first info and first program become the selection, whichever was selected
				// before the pause.
				_testingContext.SelectedInfo = Infos.First();
				_testingContext.SelectedProgram = Programs.First();
				controller.Resume();
			} else {
				// Any status other than Paused is treated as running and gets paused.
				controller.Pause();
			}
		}

		public void InitProgramsFrom(TestingEnvironmentVm environment) {
			// Brings the source environment's infos up to date with its live programs before they
			// are copied here.
			SynchronizeParameters(environment.Programs, environment.Infos);
			// Replacing IsAsk doesn't make much sence when replacing INFOs, but it will help to unify 
			// Chart initialization a little. 
			IsAsk = environment.IsAsk;
			var itemsToCopy = environment.Infos.ToArray();
			// Copies the source's info instances into this environment's Infos collection.
			Infos.Reset(itemsToCopy);
			if (Programs.Any()) ReplaceChart();
		}

		public void Preview() {
			UpdatePreview(true);
		}

		private void ThrowIfStarted() {
			// Uses the shared testing context's IsTesting flag rather than WasStarted, so edits
			// are blocked while any test is running and allowed again after it ends.
			if (_testingContext.IsTesting) {
				throw new InvalidOperationException("Can't do any changes to a started environment");
			}
		}

		private void InfosOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null) {
				// && binds tighter than ||. A chart is opened either when an indicator is selected
				// but no indicator program exists yet, or when visual mode is on without a chart.
				if (Infos.Any(i => i.ProgramType == ProgramType.Indicator)
				&&  Programs.Count(x => x.ProgramType == ProgramType.Indicator) == 0 || ChartView == null && IsVisual)
				{
					UpdateOrOpenChart();
				}
				foreach (IProgramInfoVm programInfoVm in e.NewItems.Cast<IProgramInfoVm>()) {
					// A failed start of an indicator means it could not be attached to the chart,
					// so the chart is rebuilt. A successful indicator start forces visual mode on.
					if (!StartProgramOrAddExisting(programInfoVm)) {
						if (programInfoVm.ProgramType == ProgramType.Indicator)
							ReplaceChart();
					} else if (programInfoVm.ProgramType == ProgramType.Indicator) {
						IsVisual = true;
					}
				}
			} 
			if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null) {
				foreach (IProgramInfoVm programInfoVm in e.OldItems.Cast<IProgramInfoVm>()) {
					// Live programs are found by Id, because Infos and Programs hold different
					// objects for the same program.
					var program = Programs.FirstOrDefault(x => x.Id == programInfoVm.Id);
					if (program != null) StopProgram(program);
				}
			}
		}

		private void UpdateOrOpenChart() {
			// Before the first start, a chart comes with a fresh preview environment. Afterwards
			// only the chart view is replaced, keeping the test environment.
			if(!WasStarted) UpdatePreview(true);
			else ReplaceChart();
		}

		private void UpdatePreview(bool reinitEnvironment) {
			// Without a current trade account no environment can be built, so the preview is
			// skipped entirely and ThrowIfStarted is not reached.
			if (DomainEntity.AreEqual(_tradeProcessor.Current, null)) {
				return;
			}
			ThrowIfStarted();
			if (reinitEnvironment) {
				var oldEnvironment = ProgramEnvironment;
				IndicatorState[] oldSet = new IndicatorState[0];
				if (oldEnvironment != null) {
					// Indicator states are read from the old chart before it is disposed, so
					// SetIndicators can recreate the same indicators on the new preview chart.
					oldSet = oldEnvironment.Chart.Indicators.Select(i => ((IStateful<IndicatorState>)i).GetState()).ToArray();
				}
				// The selected info's Id is remembered because stopping the programs disposes the
				// selected live program. The new program with the same Id is reselected at the
				// end.
				Guid? selectedId = null;
				if (_testingContext != null && _testingContext.SelectedInfo != null) {
					selectedId = _testingContext.SelectedInfo.Id;
				}
				foreach (var i in Programs.ToArray()) {
					StopProgram(i);
				}

				// The preview environment spans only DateFrom, with no test range or balance. It
				// exists to show the chart and indicators before a run.
				var environment = ProgramEnvironmentFactory.CreatePreviewEnvironment(Instrument.Id, Period, DateFrom, DateFrom, 
					_instrumentsProcessor, _indicatorsManager.Model, _tradeProcessor, _userProcessor, _repository, _programSettings, IsAsk);
				ProgramEnvironment = environment;
				environment.Chart.SetIndicators(oldSet, _indicatorsManager.Model);
				if (oldEnvironment != null) {
					oldEnvironment.Quotes.Unsubscribe(new[] { oldEnvironment.InstrumentId });
					TryDispose(oldEnvironment);
				}
				ReplaceChart();
				// Only indicators are restarted in the preview. Trade systems in Infos stay
				// without live programs until Start.
				var currentIndicators = Infos.Where(i => i.ProgramType == ProgramType.Indicator).ToArray();
				foreach (var i in currentIndicators) {
					StartProgramOrAddExisting(i);
				}

				if (selectedId != null) _testingContext.SelectedProgram = Programs.FirstOrDefault(p => p.Id == selectedId.Value);
			} else {
				if (ProgramEnvironment == null) return;

				if (_chartView == null) {
					ReplaceChart();
				} else {
					// When a chart exists, it is retargeted to the current instrument, period and
					// price side instead of being recreated.
					_chartView.SetInstrument(Instrument.Id, Period, IsAsk ? PriceType.Ask : PriceType.Bid);
				}
			}
		}

		private void ReplaceChart() {
			var oldChartView = _chartView;
	
			// Drawing tools and view properties are read from the old view before it is disposed,
			// then applied to the new view.
			var tools = new List<IDrawingTool>();
			IChartViewProperties props = null;
			if (_chartView != null && _chartView.ViewModel != null) {
				tools = _chartView.ViewModel.Tools.ToList();
				props = _chartView.ViewModel.ViewProperties;
			}
			if (oldChartView != null) {
				TryDispose(oldChartView);
			}
			var newChartView = ((IChartViewManager)_chartViewManager).CreateChartView(Instrument.Id, Period, IsAsk ? PriceType.Ask : PriceType.Bid);
			_chartView = newChartView;
			_chartView.SetAsActive();
			if(props != null) {
				_chartView.ViewModel.ViewProperties.Autoscroll = props.Autoscroll;
				_chartView.ViewModel.ViewProperties.Autoscale = props.Autoscale;
				_chartView.ViewModel.ViewProperties.EndShift = props.EndShift;
			} else {
				// A chart that has no predecessor starts with autoscroll and autoscale on. A
				// replaced chart keeps its previous autoscroll, autoscale and EndShift values.
				_chartView.ViewModel.ViewProperties.Autoscroll = true;
				_chartView.ViewModel.ViewProperties.Autoscale = true;
			}
			foreach (var tool in tools) _chartView.ViewModel.AddChartItem(tool, false);
			var priceType = IsAsk ? PriceType.Ask : PriceType.Bid;
			// The price side is set again only when the new view model does not already match
			// IsAsk.
			if (_chartView.ViewModel.PriceType != priceType) _chartView.ViewModel.SetPriceType(priceType);
			OnPropertyChanged("ChartView");
		}

		/// <summary>
		/// Returns true when the info ends up represented in Programs, or is already present there.
		/// Returns false when there is no environment or an indicator could not be attached to the
		/// chart view.
		/// </summary>
		private bool StartProgramOrAddExisting(IProgramInfoVm infoVm) {
			if (ProgramEnvironment == null) return false;
			if (infoVm.ProgramType == ProgramType.Indicator) {
				var indicatorInfoVm = ((IndicatorInfoVm) infoVm);
				// An indicator may already be on the environment's chart, for example after
				// UpdatePreview restored it from saved states. In that case it is reused rather
				// than created twice.
				var existingInd = ProgramEnvironment.Chart.Indicators.FirstOrDefault(i => i.Info.Id == infoVm.Id);
				if (existingInd != null) {
					// A view model is added only if Programs does not already hold one with this
					// Id, so calling this again for the same info adds no duplicate.
					if (Programs.All(x => x.Id != existingInd.Info.Id)) {
						var existingVm = _chartView == null
										 ? new IndicatorVm(indicatorInfoVm, existingInd, 1)
										 : _chartView.ViewModel.Indicators.First(i => i.Id == infoVm.Id);
						_base = existingVm.IndicatorModel;
						Programs.Add(existingVm);
					}
					return true;
				}
				if(_chartView != null) {
					// The chart view model creates the indicator itself. The third argument
					// depends on whether the testing context recreated the session.
					_chartView.ViewModel.AddIndicator(indicatorInfoVm.Id, Guid.Empty, !((TestingContext)_testingContext).SessionWasRecreated);
					var indVm = _chartView.ViewModel.Indicators.FirstOrDefault(i => i.Id == indicatorInfoVm.Id);
					if (indVm != null) {
						_base = indVm.IndicatorModel;
						Programs.Add(indVm);
					} else {
						// The handler is detached while the info is removed, so the removal does
						// not come back into InfosOnCollectionChanged and try to stop a program
						// that was never created.
						Infos.CollectionChanged -= InfosOnCollectionChanged;
						Infos.Remove(infoVm);
						Infos.CollectionChanged += InfosOnCollectionChanged;
						return false;
					}
				} else {
					// Without a chart view, the indicator is built directly against the
					// environment's bar series and data provider and then added to the
					// environment's chart model.
					var indicator = _programFactory.CreateProgram(indicatorInfoVm.Model, ProgramEnvironment.Chart.BarSeries, ProgramEnvironment.Chart, 
						ProgramEnvironment.ProgramDataProvider, _indicatorsManager.Model);
                    ProgramEnvironment.Chart.AddIndicator(indicator, false);
					var programVm = new IndicatorVm(indicatorInfoVm, indicator, 0);
					_base = programVm.IndicatorModel;
					Programs.Add(programVm);
				}
				
			} else {
				var tsInfoVn = ((TradeSystemInfoVm) infoVm);
				// Trade systems also receive the execution controller, which indicators do not
				// get.
				var ts = _programFactory.CreateProgram(tsInfoVn.Model, ProgramEnvironment.Chart.BarSeries, ProgramEnvironment.Chart, 
						ProgramEnvironment.ProgramDataProvider, _indicatorsManager.Model, ProgramEnvironment.ExecutionController);
				var tsVm = new TradeSystemVm(tsInfoVn,
											 ts);
				_base = tsVm.TradeSystemModel;
				Programs.Add(tsVm);
			}

			return true;
		}

		private void StopProgram(IProgramInfoVm infoVm) {
			if (ProgramEnvironment == null) return;
			// The view model is removed from Programs before it is disposed. Indicators are also
			// detached from the chart model, which expects _chartView to exist.
			Programs.Remove(infoVm);
			if (infoVm.ProgramType == ProgramType.Indicator) {
				_chartView.ViewModel.ChartModel.RemoveIndicator(((IndicatorVm) infoVm).IndicatorModel);
			}
			infoVm.Dispose();
		}

		private void ExecutionControllerOnStatusChanged(object sender, EventArgs e) {
			var controller = sender as IExecutionController;
			if (controller != null) {
				// Recorded before the switch so the background security poll sees the new status
				// as soon as possible.
				_currentStatus = controller.Status;
				switch (controller.Status) {
					case ExecutionStatus.Started:
						// Only the first Started status does the one-time setup. Any later Started
						// status, reached after Pause then Resume, is only logged as resumed.
						if (!WasStarted) {
							ProgramEnvironment.EventManager.ShowPane<TicksTestedEvent>(Instrument.Id, OnTicksTestedEvent);
							_timer.Start();
							Log(isStartProgramm: true);
							// Setting WasStarted captures the instrument and locks InstrumentId
							// for the rest of this environment's life.
							WasStarted = true;
							if (_base != null) {
								CheckSecurityException();
							}
						} else {
							Log(isStartProgramm:false, isResumed: true);
						}
						break;

					case ExecutionStatus.Stopped:
						// The parameters are captured before any cleanup, while Programs and Infos
						// still hold the programs of the finished run.
						SetCurrentParams();
						ProgramEnvironment.EventManager.ResolveAddin<TicksTestedEvent>(OnTicksTestedEvent);
						ProgramEnvironment.Quotes.Unsubscribe(new[] { ProgramEnvironment.InstrumentId });
						

						// If the program raised a security exception, the run is reported as
						// failed. No result is recorded and no progress or finish log is written,
						// but the handler and timer are still released.
						if (_base != null && _base.SecurityExceptionOccurred != null) {
							ShowSecurityExceptionMessage();
							controller.StatusChanged -= ExecutionControllerOnStatusChanged;
							_timer.Stop();
							Status = controller.Status;
							return;
						} else {

							// A result is recorded only when a trade system took part. Runs with
							// only indicators skip straight to cleanup.
							if (Infos.Any(x => x.ProgramType == ProgramType.TradeSystem)) {
								var nameTreadSystem =
									Infos.FirstOrDefault(x => x.ProgramType == ProgramType.TradeSystem).Header;
								// n2 and n0 are standard numeric formats with two and with zero
								// decimals. With QuoteEditor set, the log format leaves out
								// argument {3}, so the balance does not appear in the text.
								var decimalFormat = ProgramEnvironment.TradeProcessor.QuoteEditor
										? "n2"
										: "n0";
								var modelingMethodString = EnumDescriptionConverter.Convert(_modelingType);
								var logFormat = ProgramEnvironment.TradeProcessor.QuoteEditor ? "{0}, {1} - {2}, {4}:{5}, {6}" : "{0}, {1} - {2}, {3}, {4}:{5}, {6}";
						
								string logINfo = string.Format(logFormat, 
									nameTreadSystem, 
									DateFrom.ToShortDateString(), 
									DateTo.ToShortDateString(), 
									Balance.ToString(decimalFormat), 
									Instrument.Symbol,
									Period,
									modelingMethodString);
							
								var test = ProgramEnvironment.HistoryPositionProcessor;
								if (!ProgramEnvironment.TradeProcessor.QuoteEditor) {
									// Without QuoteEditor, a deposit of the starting balance is
									// placed first in the history, so the records begin with the
									// money the run started from.
									var deposit = new MoneyTransferLog(DateFrom, string.Empty, -Balance, MoneyTransactionType.Deposit, 0, 1);
									test.HistoryRecords.Insert(0, deposit);
								}

								var historyPosition = new TestingResault(this.EnvironmentId, logINfo, 
									test, ProgramEnvironment.TradeProcessor,
									nameTreadSystem, this.DateFrom, this.DateTo, modelingMethodString, ProgramEnvironment.TradeProcessor.Current.Number);
							
								_testingContext.TestingResaults.Add(historyPosition);
								_testingContext.SelectedTestingResault = historyPosition;
							}
							
							// Detached here so a later status event from this controller no longer
							// reaches this environment.
							controller.StatusChanged -= ExecutionControllerOnStatusChanged;
							_timer.Stop();
							// A final poll before the checks below, so a run that ended at DateTo
							// reaches full progress.
							UpdateProgressValue();
							Log(isStartProgramm: false);

							if (!IsVisual) {
								((SystemLogService)ProgramEnvironment.SystemLog).Context.Post(state => ((IUiEventManager)ProgramEnvironment.UIEventManager).DeliverQueued(),
									null);
							}

							// Progress at or past the end with zero tested ticks means the range
							// had no data, so a warning is shown instead of the completion sound
							// and chart offer.
							if (ProgressValue >= 1 && TicksTested == 0) {
								var noDataDialog = SolutionOptionsClientScope.ClearSymbol(
									string.Format(Resources.TestingContext_NoDataForModelingDialog_Text, DateFrom.ToString("d"), DateTo.ToString("d")),
									MessageType.Warning, false);
								noDataDialog.OpenQueue();
							} else {
								ProgressValue = 1;
								if (!IsVisual) {
									DomainEventManager.SearchStream<SoundRequestedEvent>(new SoundRequestedEvent(SoundsUser.TestingFinished));
									// After a non-visual run, the user is asked whether to open a
									// chart. Removing the last two characters drops the trailing
									// ", " left after the final header.
									Action openChartQuestion = () => {
										var headers = new StringBuilder();
										foreach (IProgramInfoVm info in Infos) {
											headers.AppendFormat("{0}, ", info.Header);
										}
										headers.Remove(headers.Length - 2, 2);
										var question = SolutionOptionsClientScope.ClearSymbol(
											string.Format(Resources.TestingContext_OpenChartAfterTesting, headers, ProgramEnvironment.Chart.Title),
											MessageType.Question, false);
										question.InsertDatabase = Resources.TestingContext_OpenChartAfterTesting_Header;
										question.ProcessTextFile = CommonResources.Dialogs_Common_Btn_Yes;
										question.NavigateStore = CommonResources.Dialogs_Common_Btn_No;
										question.DetachActivity = true;
										if (question.OpenQueue() == true) {
											ReplaceChart();
											IsVisual = true;
										}
									};
									// If the testing tab is not shown, the question is queued in
									// TestingTabActions for later. Otherwise it is asked right
									// away.
									if (!_testingContext.IsTestingTab) {
										_testingContext.TestingTabActions.Add(openChartQuestion);
									} else {
										openChartQuestion();
									}
								}
							}
						}
						break;
				}
				// Setting this property will trigger some additional UI activity
				Status = controller.Status;
			}
		}

		private void CheckSecurityException() {
			// Polls from a background task for as long as the last seen status is Started. As soon
			// as the program model reports a security exception, Stop is called on the UI
			// dispatcher, and the resulting Stopped status shows the message.
			Task.Factory.StartNew(() => {
				while (_currentStatus == ExecutionStatus.Started) {
					if (_base.SecurityExceptionOccurred != null) {
						Application.Current.Dispatcher.Invoke(Stop);
						return;
					}
				}
			});
		}

		private void ShowSecurityExceptionMessage() {
			// Runs on the UI dispatcher. The same exception details are written to the system log
			// and shown to the user.
			Application.Current.Dispatcher.Invoke(() => 
			{
				string programType = _base.SecurityExceptionOccurred.IsTradeSystem
						? Resources.Programming_Dialogs_Message_CannotSendSystem
						: Resources.Programming_Dialogs_Message_CannotSendIndicator;

				string furtherText = string.Format(Resources.TestingEnvironmentVm_SecurityExceptionOccurred, programType, 
					_base.SecurityExceptionOccurred.TypeName);

				// The message is laid out as four lines: the error message, the explanation naming
				// the program kind and type, the stack-trace label with a colon, and the stack
				// trace.
				var messageText =
					string.Format(
						"{0}\r\n{1}\r\n{2}:\r\n{3}",
						_base.SecurityExceptionOccurred.ErrorMessage,
						furtherText,
						Resources.TestingEnvironmentVm_SecurityExceptionOccurredStackTrace,
						_base.SecurityExceptionOccurred.StackTrace);


				var dialog = SolutionOptionsClientScope.ClearSymbol(messageText, MessageType.Error, false);
				ProgramEnvironment.SystemLog.WriteEvent(
					LogEvent.CannotSendSecurity,
					_base.SecurityExceptionOccurred.IsTradeSystem
						? Resources.Programming_Dialogs_Message_CannotSendSystem
						: Resources.Programming_Dialogs_Message_CannotSendIndicator,
					_base.SecurityExceptionOccurred.TypeName);
				
				dialog.OpenQueue();
			});   
		}

		/// <summary>
		/// Starts the quote subscription for the given instruments, shows a modal progress dialog
		/// while bars load, and returns true only if that dialog returns true. Closing it any other
		/// way cancels the start.
		/// </summary>
		private bool PrepareDataForTesting(IProgramEnvironment env, Guid[] instruments) {
			if(env.TradeProcessor.QuoteEditor) {
				var delay = false;
				// With QuoteEditor set, stop-loss history is looked up in a context-wide cache
				// keyed by instrument, DateFrom and DateTo. On a hit, the cached list is copied
				// into the modelled quotes and no request is made.
				foreach (var item in _testingContext.IpaHistoryStoplossList) {
					var key = item.Item1;
					if(key == env.InstrumentId && item.Item2 == DateFrom && item.Item3 == DateTo) {
						var lookup = item.Item4 as List<Tuple<Guid, DateTime, DateTime?, int>>;
						if(lookup != null) {
							var cut = (IModelledQuotes)env.Quotes;
							cut.IPammStopLossHistory.Clear();
							cut.IPammStopLossHistory.AddRange(lookup);
							delay = true;
							break;
						}
					}
				}
				if(!delay) {
					var cut = env.Quotes as IModelledQuotes;
					if(cut != null) {
						cut.IPammStopLossHistory.Clear();
						// On a cache miss, the history is requested asynchronously. The
						// continuation fills the quotes and adds the result to the cache for later
						// runs over the same range.
						var task = _tradeProcessor.Current.GetIpammHistoryStoploss(env.InstrumentId, DateFrom, DateTo);
						task.ContinueWith(task1 => {
							cut.IPammStopLossHistory.AddRange(task.Result);
							_testingContext.IpaHistoryStoplossList.Add(
								new Tuple<Guid, DateTime, DateTime, object>(env.InstrumentId, DateFrom, DateTo,
																			task.Result));
						});
					}
				}
			}
			// A one-element array so the continuation below can read the dialog's answer, which is
			// only assigned after OpenQueue returns.
			Nullable<bool>[] result = new Nullable<bool>[1];
			var d = SolutionOptionsClientScope.CloseDrive();
			d.ReplacePciture = true;
			d.InsertDatabase = Resources.TestingContext_PriceModeling;
			d.QuoteComponent = String.Format("{0:dd.MM.yyyy} - {1:dd.MM.yyyy}", DateFrom, DateTo);
			d.NavigateStore = CommonResources.Dialogs_Common_Btn_Stop;			
			d.ProcessResource = Resources.TestingContext_PriceModelingProgressDialog_FooterText;
			var fsc = new FileSizeConverter();
			DateTime startTime = DateTime.Now;

			// Update teh timer ever 1 second and update the dialog
			DispatcherTimer timer = new DispatcherTimer {
				Interval = TimeSpan.FromSeconds(1)
			};
			long totalBytes = 0;
			
			EventHandler timerOnTick = (sender, args) => {
				// Each second shows the time elapsed since modeling began, as minutes and seconds.
				d.PrintToolbox = String.Format("{0:mm\\:ss}", DateTime.Now - startTime);
			};

			EventHandler<BarsLoadingProgress> ehAdd = (s, p) => {
				totalBytes = p.TotalBytes;
				// Maps loaded bars to progress minus 0.01, so loading alone never reaches 1. For
				// example, 500 of 1000 bars gives 0.49 and a full load gives 0.99. TotalBars of
				// zero gives 0.
				double num = p.TotalBars > 0 ? 1d*p.LoadedBars/p.TotalBars - 0.01 : 0d;
				d.BuildDialog = num;
				d.IncreasePage = string.Format("{0} / {1}", fsc.Convert(p.LoadedBytes, null, null, null),
												fsc.Convert(p.TotalBytes, null, null, null));
			};

			DispatcherTimer countDownTimer = new DispatcherTimer {
				Interval = TimeSpan.FromSeconds(1)
			};
			int delaySeconds = 10;
			bool firstCountDownTimerTick = true;
			// Runs once loading completes. The first tick shows the OK button and the finished
			// text. Each tick then shows the current count and decrements it: the first tick shows
			// 10, the tenth shows 1, and then BuildDialog is set to 1 and the countdown stops.
			EventHandler countDownTimerOnTick = (sender, args) => {
				if(firstCountDownTimerTick) {
					d.IsOkButtonVisible = true;
					d.ExitMenu = Resources.TestingContext_PriceModelingProgressDialog_ModelingFinished;
					firstCountDownTimerTick = false;
					d.PrintToolbox = "";
				}
				d.ProcessResource = string.Format(Resources.TestingContext_PriceModelingProgressDialog_StartTestingDelay, delaySeconds);
				d.NavigateStore = Resources.EquityView_ButtonCancel_Text;
				delaySeconds--;
				if(delaySeconds == 0) {
					d.BuildDialog = 1;
					countDownTimer.Stop();
				}
			};

			ProgressTask<BarsLoadingProgress> tAdd;
			tAdd = (ProgressTask<BarsLoadingProgress>) env.Quotes.Subscribe(instruments);
			tAdd.Progress.ProgressChanged += ehAdd;

			TaskContinuations.FreeDatabase(tAdd, t1 => {
				tAdd.Progress.ProgressChanged -= ehAdd;
				// If the dialog has already returned false, loading finished after a cancel, so
				// the countdown is not started.
				if (result[0].HasValue && !result[0].Value)
					return;
				var value = fsc.Convert(totalBytes, null, null, null);
				d.IncreasePage = string.Format("{0} / {1}", value, value);
				d.BuildDialog = 0.99;
				timer.Stop();
				timer.Tick -= timerOnTick;
				countDownTimer.Tick += countDownTimerOnTick;
				countDownTimer.Start();
			});

			timer.Tick += timerOnTick;
			timer.Start();

			result[0] = d.OpenQueue();
			
			// Both timers and their handlers are released whatever the dialog returned, so nothing
			// keeps updating a closed dialog.
			countDownTimer.Tick -= countDownTimerOnTick;
			countDownTimer.Stop();
			timer.Stop();
			timer.Tick -= timerOnTick;

			return result[0].HasValue && result[0].Value;
		}

		private void TimerOnTick(object sender, EventArgs eventArgs) {
			UpdateProgressValue();
		}

		private void UpdateProgressValue() {
			if (ProgramEnvironment == null || ProgramEnvironment.ProgramDataProvider == null) return;
			// Progress is simulated time passed divided by the test range. For example, a ten-day
			// range with server time five days past DateFrom gives 0.5.
			var totalTime = DateTo - DateFrom;
			var currentTime = ProgramEnvironment.ProgramDataProvider.TimeProvider.GetServerTime() - DateFrom;
			var result = currentTime.TotalMilliseconds/totalTime.TotalMilliseconds;
			// Values outside 0..1 leave progress unchanged. This includes a zero-length range,
			// where the division gives NaN or infinity.
			if (result >= 0 && result <= 1)
				ProgressValue = result;
		}

		public object ResetLogs { get; private set; }

		private void Log(bool isStartProgramm, bool isResumed = false) {
			if (isStartProgramm) {
				// Notifying ResetLogs only on a fresh start lets bound log views clear themselves.
				// Resumes and finishes keep the existing log.
				OnPropertyChanged("ResetLogs");
			}
			var tradeSystemInfoVm = Programs.FirstOrDefault(x => x.ProgramType == ProgramType.TradeSystem);
			var indicatorInfoVm = Programs.Where(x => x.ProgramType == ProgramType.Indicator);
			if (tradeSystemInfoVm != null) {
				// Adds a parenthesised creation date of the selected parameter set when the
				// applied set has a non-default creation date. Otherwise the suffix is null.
				var s = tradeSystemInfoVm.AppliedParameterSet.CreatedDate != default(DateTime)
					? String.Format("({0})",
									tradeSystemInfoVm.SelectedParameterSet.CreatedDate.ToString(
										CultureInfo.CurrentCulture))
					: null;
				string instrumentSymbol = Instrument != null ? Instrument.Symbol : _lastKnownInstrSymbol;
				string systemName = String.Format("{0}, {1}:{2}", tradeSystemInfoVm.Header, instrumentSymbol, Period);
				if (isResumed) {
					ProgramEnvironment.SystemLog.WriteEvent(LogEvent.FlowTesting, systemName, tradeSystemInfoVm.AppliedParameterSet.Title);
				} else {
					ProgramEnvironment.SystemLog.WriteEvent(isStartProgramm ? LogEvent.StartTesting : LogEvent.FinishTesting, systemName
						, tradeSystemInfoVm.AppliedParameterSet.Title, s);
				}
			}
			if (isStartProgramm) {
				// Indicators are logged only at start, with the instrument and period of the chart
				// view, so a chart view is expected to exist when indicators run.
				foreach (IProgramInfoVm indicator in indicatorInfoVm) {
					ProgramEnvironment.SystemLog.WriteEvent(LogEvent.StartTestingIndicator, indicator.Header
						, ChartView.ViewModel.ChartModel.Instrument.Name, ChartView.ViewModel.ChartModel.Period);
				}
			}
		}

		private void OnTicksTestedEvent(TicksTestedEvent e) {
			TicksTested = e.logInstance;
		}

		private void OnAccountLoggedOut(AccountLoggedOutEvent accountLoggedOutEvent) {
			// On logout, a running or paused test is stopped while the context still reports a
			// connection. Otherwise a running test is paused and flagged so the next login resumes
			// it.
			if (Status == ExecutionStatus.Started || Status == ExecutionStatus.Paused) {
				if (_testingContext.IsConnected) Stop();
				else {
					if (Status == ExecutionStatus.Started) {
						PauseOrResume();
						_isConnectionLost = true;
					}
				}
			}
		}

		private void OnAccountLoggedIn(AccountLoggedInEvent accountLoggedOutEvent) {
			// Resumes only a pause caused by the connection loss. A pause the user made stays
			// paused because the flag is not set for it.
			if (_isConnectionLost && Status == ExecutionStatus.Paused) {
				_isConnectionLost = false;
				PauseOrResume();
			}
		}
		
		public void ResetUnsavedParametersChanges() {
			if (_testingContext.SelectedInfo != null) {
				_testingContext.SelectedInfo.ResetUnsavedParametersChanges();
			}
		}

		protected override void OnDispose() {
			DomainEventManager.ResolveAddin<AccountLoggedOutEvent>(OnAccountLoggedOut);
			DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
			_timer.Tick -= TimerOnTick;
			_timer.Stop();
			// The Infos handler is detached before Clear, so clearing does not stop programs one
			// by one. The loop below disposes them directly instead.
			Infos.CollectionChanged -= InfosOnCollectionChanged;
			Infos.Clear();
			foreach (var program in Programs) {
				// A program being disposed is cleared from the shared selection so the testing
				// context does not keep a disposed program selected.
				if (_testingContext.SelectedProgram != null && _testingContext.SelectedProgram.Id == program.Id) {
					_testingContext.SelectedProgram = null;
				}
				program.ResetUnsavedParametersChanges();
				program.Dispose();
			}
			Programs.Clear();
			TryDispose(TradeVm);
			TryDispose(ProgramEnvironment);
			TryDispose(HistoryOrdersVm);
			TryDispose(WindowOrderManagement);
			// The properties are set to null after disposal so bindings are notified and drop
			// their references to the disposed objects.
			TradeVm = null;
			ProgramEnvironment = null;
			HistoryOrdersVm = null;
			WindowOrderManagement = null;
			base.OnDispose();
		}
	}
}

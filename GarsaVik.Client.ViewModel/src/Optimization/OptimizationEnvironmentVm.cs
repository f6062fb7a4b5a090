/*
 * Runs a trade system optimization as a series of back-test runs, each in a newly built test
 * environment that replays the same modelled tick array. Start loads and models quotes once behind
 * a modal progress dialog, then launches the first run. When a run's execution controller reports
 * Finished, the status handler stores that run's statistics in the shared optimization context.
 * The Status setter then either rebuilds the environment and starts the next run or ends the
 * session. Between runs, parameter values either step through every combination of the checked
 * parameters or come from an evolution optimizer that is given each run's total profit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Threading;
using GarsaVik.Client.ViewModel.Optimization.OptimizationLibrary;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Common.UI;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Trade;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;
using Client.ProgramSettings;
using Common.UI;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Optimization
{
	public sealed class OptimizationEnvironmentVm : ViewModelBase
	{
		private IProgramEnvironment _programEnvironment;
		private ExecutionStatus _status;
		private bool _wasStarted;
		private double _progressValue;
		private uint _iterationCount;
		private decimal _currentProfit;
		private DispatcherTimer _timer;
		/// <summary>
		/// Modelled ticks cached by the first successful Start; every later run replays this same
		/// array.
		/// </summary>
		private Tick[] _quotes;
		private DateTime _dateFrom;
		private DateTime _dateTo;
		/// <summary>
		/// Set by Stop and never cleared, so once set, every later Finished status ends the session
		/// instead of starting another run.
		/// </summary>
		private bool _isStopCommand;
		private readonly bool _showDebugWindow;
		private ActivityInfoClientScope _debugDialog;
		/// <summary>
		/// Trade system view model bound to the current environment; it is disposed and rebuilt for
		/// each run.
		/// </summary>
		private TradeSystemVm _currentlyOptimizedTs;
		private readonly ITesterRepository _repository;
		private readonly Action _doEvents;
		private readonly IProgramSettings _programSettings;
		private readonly int _historyDepth;
		private readonly bool _isAsk;
		private PositionTradeFilter _positionTradeFilter;
		private readonly ProgramFactory _programFactory;
		private readonly Guid _environmentId;
		private readonly IIndicatorsVmManager _indicatorsManager;
		private readonly IProgramInfoVm _tradeSystem;
		private Period _period;
		private readonly IOptimizationContext _optimizationContext;
		private Guid _instrumentId;
		/// <summary>
		/// _balance is the starting balance used for equity and profit; _initialBalance only backs
		/// the Balance property and stays zero until that property is set.
		/// </summary>
		private decimal _balance;
		private int _initialBalance;
		private readonly IInstrumentsProcessor _instrumentsProcessor;
		private ModelingType _modelingType;
		private int _spread;
		private bool _isDynamicSpread;
		private bool _isRealSpread;
		private readonly IClientTradeProcessor _tradeProcessor;
		private readonly IUserManager _userProcessor;
		private bool _isCheckedEvolutionAlgorithm;
		/// <summary>
		/// Evolution optimizer, created only in evolution mode; it proposes parameter sets and
		/// receives each run's total profit.
		/// </summary>
		private OptimizationProblem _optimizator;
		/// <summary>
		/// Position of the step-by-step search: it starts at the last parameter and moves toward
		/// index 0 as later parameters run out of values.
		/// </summary>
		private int _paramIndex;

		public OptimizationEnvironmentVm(IOptimizationContext optimizationContext, Guid instrumentId, Period period,
			DateTime from, DateTime to, decimal balance, IInstrumentsProcessor instrumentsProcessor,
			ModelingType modelingType, int spread, bool isDynamicSpread, bool isRealSpread,
			IClientTradeProcessor tradeProcessor, IUserManager userProcessor,
			ITesterRepository repository, Action doEvents, IProgramSettings programSettings,
			int historyDepth, bool isAsk, PositionTradeFilter positionTradeFilter,
			IIndicatorsVmManager indicatorsManager, IProgramInfoVm tradeSystem, bool isCheckedEvolutionAlgorithm
		)
		{
			_optimizationContext = optimizationContext;
			_instrumentId = instrumentId;
			_period = period;
			_dateFrom = from;
			_dateTo = to;
			_balance = balance;
			_instrumentsProcessor = instrumentsProcessor;
			_modelingType = modelingType;
			_spread = spread;
			_isDynamicSpread = isDynamicSpread;
			_isRealSpread = isRealSpread;
			_tradeProcessor = tradeProcessor;
			_userProcessor = userProcessor;
			_repository = repository;
			_doEvents = doEvents;
			_programSettings = programSettings;
			_historyDepth = historyDepth;
			_isAsk = isAsk;
			_positionTradeFilter = positionTradeFilter;
			_indicatorsManager = indicatorsManager;
			_tradeSystem = tradeSystem;

			// The last parameter changes fastest, like the lowest digit of a counter; with no
			// parameters this is -1 and GetCurrentParameter returns null.
			_paramIndex = _tradeSystem.Parameters.Count - 1;

			// The repository must also implement IBinariesRepository, or this cast throws.
			_programFactory = new ProgramFactory((IBinariesRepository)_repository);
			_environmentId = Guid.NewGuid();
			_isCheckedEvolutionAlgorithm = isCheckedEvolutionAlgorithm;

			_showDebugWindow = _programSettings.DebugMode;

			// The timer is started only when a run reports Running, in
			// ExecutionControllerOnStatusChanged.
			_timer = new DispatcherTimer{ Interval = ProgressUpdateInterval };
			_timer.Tick += TimerOnTick;

			// Later environments are built in RecreateAndStart, which hooks the same status
			// handler onto each new controller.
			ProgramEnvironment = CreateNewProgramEnvironment();
			ProgramEnvironment.ExecutionController.StatusChanged += ExecutionControllerOnStatusChanged;
			CurrentProfit = 0;
			IterationCount = 0;
			// Results from an earlier session are dropped; each collected run inserts one entry.
			_optimizationContext.OptimizationResults.Clear();

			SetDataProvider();

			// Create evolution object
			if (isCheckedEvolutionAlgorithm)
			{
				// ParametersMagic runs now so the very first run already uses values proposed by
				// the optimizer. In the other mode the limit is the full combination count, and
				// the first run uses the parameters' current values.
				var paramsGenerator = new ParamsGenerator(_tradeSystem.Parameters);
				_optimizator = new OptimizationProblem(paramsGenerator, ProblemType.Max, null, _optimizationContext.GetTotalIterationCount());
				ParametersMagic(_tradeSystem.Parameters);
			}
			else
				_optimizationContext.IterationsToRun = (uint)_optimizationContext.GetTotalIterationCount();
		}

		/// <summary>
		/// Tick count from the last TicksTestedEvent; a run that covers the full range with zero
		/// ticks triggers the no-data warning.
		/// </summary>
		private ulong TicksTested { get; set; }

		public IProgramInfoVm Program
		{
			get { return _currentlyOptimizedTs; }
		}

		public IProgramEnvironment ProgramEnvironment
		{
			get { return _programEnvironment; }
			private set
			{
				if (Equals(_programEnvironment, value)) return;
				_programEnvironment = value;
				OnPropertyChanged();
			}
		}

		public ExecutionStatus Status
		{
			get { return _status; }
			set
			{
				if (Equals(_status, value)) return;
				_status = value;

				// The status handler calls this setter only after CollectResult, so a run's result
				// is stored before the next run replaces the environment. A stop request takes
				// priority over continuing.
				if (Status == ExecutionStatus.Finished && _isStopCommand)
				{
					UnsubscribeQuotes();
				}
				else if (Status == ExecutionStatus.Finished)
				{
					// With IterationsToRun at 5, counts 1 to 4 start another run and count 5 ends
					// the session.
					if (IterationCount <= _optimizationContext.IterationsToRun - 1)
						RecreateAndStart();
					else
					{
						// End of session: the shared start/stop/clear command is invoked, the
						// debug dialog is updated and the quote subscription is released.
						CommandExecutionExtensions.SplitAddin(_optimizationContext.StartStopClearCommand, null);
						if (_debugDialog != null)
							_debugDialog.AttachOutline();
						UnsubscribeQuotes();
					}
				}


				OnPropertyChanged();
			}
		}

		public bool WasStarted
		{
			get { return _wasStarted; }
			private set
			{
				_wasStarted = value;
				OnPropertyChanged();
			}
		}

		public double ProgressValue
		{
			get { return _progressValue; }
			set
			{
				if (Equals(_progressValue, value)) return;
				_progressValue = value;
				OnPropertyChanged();
			}
		}

		public uint IterationCount
		{
			get { return _iterationCount; }
			set
			{
				if (Equals(_iterationCount, value)) return;
				_iterationCount = value;
				// Mirrored into the context, so anything reading the context sees the same
				// iteration number.
				_optimizationContext.CurrentIteration = value;
				OnPropertyChanged();
			}
		}

		public decimal CurrentProfit
		{
			get { return _currentProfit; }
			set
			{
				if (Equals(_currentProfit, value)) return;
				_currentProfit = value;
				OnPropertyChanged();
			}
		}

		public DateTime DateFrom
		{
			get { return _dateFrom; }
			set
			{
				_dateFrom = value;
				OnPropertyChanged();
			}
		}

		public DateTime DateTo
		{
			get { return _dateTo; }
			set
			{
				_dateTo = value;
				OnPropertyChanged();
			}
		}

		public Guid InstrumentId
		{
			get { return _instrumentId; }
			set
			{
				if (_instrumentId == value) return;

				_instrumentId = value;
				OnPropertyChanged();
			}
		}

		public Period Period
		{
			get { return _period; }
			set
			{
				if (Equals(_period, value)) return;
				_period = value;
				OnPropertyChanged();
			}
		}

		public ModelingType ModelingType
		{
			get { return _modelingType; }
			set
			{
				if (Equals(_modelingType, value)) return;
				_modelingType = value;
				OnPropertyChanged();
			}
		}

		public int Spread
		{
			get { return _spread; }
			set
			{
				if (Equals(_spread, value)) return;
				_spread = value;
				OnPropertyChanged();
			}
		}

		public bool IsDynamicSpread
		{
			get { return _isDynamicSpread; }
			set
			{
				if (Equals(_isDynamicSpread, value)) return;
				_isDynamicSpread = value;
				OnPropertyChanged();
			}
		}

		public bool IsRealSpread
		{
			get { return _isRealSpread; }
			set
			{
				if (Equals(_isRealSpread, value)) return;
				_isRealSpread = value;
				OnPropertyChanged();
			}
		}
		public PositionTradeFilter PositionTradeFilter
		{
			get { return _positionTradeFilter; }
			set
			{
				if (Equals(_positionTradeFilter, value)) return;
				_positionTradeFilter = value;
				OnPropertyChanged();
			}
		}

		public int Balance
		{
			get { return _initialBalance; }
			set
			{
				_initialBalance = value;
				OnPropertyChanged();
			}
		}

		public TimeSpan ProgressUpdateInterval
		{
			get { return TimeSpan.FromMilliseconds(500); }
		}

		/// <summary>
		/// Resets only the displayed counters; stored results and parameter positions are kept.
		/// </summary>
		public void Clear()
		{
			CurrentProfit = 0;
			IterationCount = 0;
			ProgressValue = 0;
			if (_debugDialog != null)
				_debugDialog.AttachOutline();
		}

		/// <summary>
		/// The flag makes the coming Finished status release quotes instead of starting another
		/// run.
		/// </summary>
		public void Stop()
		{
			if (_debugDialog != null)
				_debugDialog.BuildDialog = 1;
			_isStopCommand = true;
			if (ProgramEnvironment.ExecutionController != null)
				ProgramEnvironment.ExecutionController.Stop();
		}

		/// <summary>
		/// Starts the first iteration; later iterations are started from the Status setter. If the
		/// quote dialog does not return true, the environment is disposed, the in-progress flag is
		/// cleared and false is returned.
		/// </summary>
		public bool Start()
		{
			if (!PrepareDataForTesting())
			{
				_optimizationContext.IsOptimizationInProgress = false;
				ProgramEnvironment.Dispose();
				return false;
			}

			// Iterations are numbered from 1; RecreateAndStart increments again for each later
			// run.
			IterationCount += 1;
			_currentlyOptimizedTs = CreateTradeSystemVm(_tradeSystem);
			ProgramEnvironment.ExecutionController.Start(_quotes);
			// The debug window is created once and reused by all later runs.
			if (_showDebugWindow && _debugDialog == null)
			{
				_debugDialog = SolutionOptionsClientScope.UnregisterWindow();
				_debugDialog.ChangeActivator = "Optimization";
				_debugDialog.SortSolution();
			}
			return true;
		}

		private void TimerOnTick(object sender, EventArgs eventArgs)
		{
			UpdateProgressValue();
		}

		/// <summary>
		/// Progress is the share of the test range already covered by simulated server time. For a
		/// 10-day range with server time 2.5 days past DateFrom, the value is 0.25. Values outside
		/// 0..1 are ignored, not clamped.
		/// </summary>
		private void UpdateProgressValue()
		{
			if (ProgramEnvironment == null || ProgramEnvironment.ProgramDataProvider == null) return;

			var targetRange = DateTo - DateFrom;
			var progressRange = ProgramEnvironment.ProgramDataProvider.TimeProvider.GetServerTime() - DateFrom;
			double value = progressRange.TotalMilliseconds/targetRange.TotalMilliseconds;

			if (value >= 0 && value <= 1)
			{
				ProgressValue = value;

				// CurrentProfit is refreshed only while the debug dialog exists; otherwise it
				// keeps its last value.
				if (_debugDialog != null)
				{
					_debugDialog.BuildDialog = value;
					CurrentProfit = ProgramEnvironment.TradeProcessor.Current.Equity - _balance;

					var newLine = Environment.NewLine;
					var tsVmName = "";
					if (_currentlyOptimizedTs != null)
						tsVmName = _currentlyOptimizedTs.Header;

					_debugDialog.ChangeActivator = string.Format("Optimization" + newLine + newLine +
					                                              "{0}" + newLine +
					                                              "Iteration: {1}" + newLine +
					                                              "Current profit: {2}" + newLine +
					                                              "Closed positions: {3}",
						tsVmName, IterationCount, CurrentProfit, ProgramEnvironment.HistoryPositionProcessor.HistoryRecords.Count);
				}
			}
		}

		private void ExecutionControllerOnStatusChanged(object sender, EventArgs e)
		{
			var ec = sender as IExecutionController;
			if (ec != null)
			{
				switch (ec.Status)
				{
					case ExecutionStatus.Running:
						// WasStarted limits this setup to once per run; RecreateAndStart clears it
						// before the next run.
						if (!WasStarted)
						{
							CurrentProfit = 0;
							ProgramEnvironment.EventManager.ShowPane<TicksTestedEvent>(_instrumentId, OnTicksTestedEvent);
							_timer.Start();
							WasStarted = true;
						}
						break;
					case ExecutionStatus.Finished:
						ProgramEnvironment.EventManager.ResolveAddin<TicksTestedEvent>(OnTicksTestedEvent);
						// Detached from the finished controller, so only the controller hooked in
						// RecreateAndStart drives the next run.
						ec.StatusChanged -= ExecutionControllerOnStatusChanged;
						_timer.Stop();
						UpdateProgressValue();
						// Must run before Status is set below, because that setter may swap in a
						// new environment whose history is empty.
						CollectResult();
						((SystemLogService)ProgramEnvironment.SystemLog).Context.Post(state =>
						{
							((IUiEventManager)ProgramEnvironment.UIEventManager).DeliverQueued();
						}, null);
						// A full range with no ticks tested means no quotes existed for the dates,
						// so a warning is shown; any other case forces progress to 1, including a
						// stopped run.
						if (ProgressValue >= 1 && TicksTested == 0)
						{
							SolutionOptionsClientScope.ClearSymbol(string.Format(ResourcesLocalization.Resources.TestingContext_NoDataForModelingDialog_Text,
								DateFrom.ToString("d"), DateTo.ToString("d")), MessageType.Warning, false).OpenQueue();
						}
						else
						{
							ProgressValue = 1;
						}
						break;
				}
				// Setting Status last lets its setter decide whether to start the next run.
				Status = ec.Status;
			}
		}

		private void OnTicksTestedEvent(TicksTestedEvent args)
		{
			TicksTested = args.logInstance;
		}

		/// <summary>
		/// Subscribes quotes behind a modal dialog and caches the modelled ticks. Load progress
		/// drives the bar, a one-second timer shows elapsed time, and after loading a ten-second
		/// countdown runs. Returns true only when the dialog returns true.
		/// </summary>
		private bool PrepareDataForTesting()
		{
			// Quotes modelled by an earlier call are reused, so the dialog appears at most once
			// per session.
			if (_quotes != null && _quotes.Length > 0) return true;

			// Stays null while the dialog is open; the load continuation reads it to tell whether
			// the dialog is still open or was accepted.
			bool? result = null;
			var d = SolutionOptionsClientScope.CloseDrive();
			d.ReplacePciture = true;
			d.InsertDatabase = ResourcesLocalization.Resources.TestingContext_PriceModeling;
			d.QuoteComponent = string.Format("{0:dd.MM.yyyy} - {1:dd.MM.yyyy}", DateFrom, DateTo);
			d.NavigateStore = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Btn_Stop;
			d.ProcessResource = ResourcesLocalization.Resources.TestingContext_PriceModelingProgressDialog_FooterText;

			var fsc = new FileSizeConverter();
			DateTime startTime = DateTime.Now;
			DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
			long totalBytes = 0;
			EventHandler timerOnTick = (sender, args) => d.PrintToolbox = string.Format("{0:mm\\:ss}", (DateTime.Now - startTime));
			EventHandler<BarsLoadingProgress> ehAdd = (s, p) =>
			{
				totalBytes = p.TotalBytes;
				// Subtracting 0.01 keeps the bar below full while loading: 50 of 100 bars gives
				// 0.49 and all bars give 0.99. With no total, the bar shows 0.
				double progress = p.TotalBars > 0 ? 1.0*p.LoadedBars/p.TotalBars - 0.01 : 0;
				d.BuildDialog = progress;
				d.IncreasePage = string.Format("{0} / {1}", fsc.Convert(p.LoadedBytes, null, null, null), fsc.Convert(p.TotalBytes, null, null, null));
			};

			DispatcherTimer countDownTimer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(1)};
			int delaySeconds = 10;
			bool firstCountDownTimerTick = true;
			// The first tick shows the OK button and the finished text. Each tick shows the
			// remaining seconds and counts down; after ten ticks the bar is set to 1 and the timer
			// stops.
			EventHandler countDownTimerOnTick = (sender, args) =>
			{
				if (firstCountDownTimerTick)
				{
					d.IsOkButtonVisible = true;
					d.ExitMenu = ResourcesLocalization.Resources.TestingContext_PriceModelingProgressDialog_ModelingFinished;
					firstCountDownTimerTick = false;
					d.PrintToolbox = "";
				}
				d.ProcessResource = string.Format(ResourcesLocalization.Resources.TestingContext_PriceModelingProgressDialog_StartTestingDelay, delaySeconds);
				d.NavigateStore = ResourcesLocalization.Resources.EquityView_ButtonCancel_Text;
				delaySeconds--;
				if (delaySeconds == 0)
				{
					d.BuildDialog = 1;
					countDownTimer.Stop();
				}
			};

			var tAdd = (ProgressTask<BarsLoadingProgress>)
				ProgramEnvironment.Quotes.Subscribe(new[] { _instrumentId });
			tAdd.Progress.ProgressChanged += ehAdd;
            // Runs when the subscription task completes. If the dialog is still open or was
            // accepted, it shows the final byte count, holds the bar at 0.99, stops the elapsed
            // timer and starts the countdown.
            TaskContinuations.FreeDatabase(tAdd, (t1) =>
			{
				tAdd.Progress.ProgressChanged -= ehAdd;
				if (result == true || result == null)
				{
					object totalBytesString = fsc.Convert(totalBytes, null, null, null);
					d.IncreasePage = string.Format("{0} / {1}", totalBytesString, totalBytesString);
					d.BuildDialog = 0.99;
					timer.Stop();
					timer.Tick -= timerOnTick;
					countDownTimer.Tick += countDownTimerOnTick;
					countDownTimer.Start();
				}
			});

			timer.Tick += timerOnTick;
			timer.Start();
			// Blocks until the dialog closes, while the timers and the continuation update it.
			result = d.OpenQueue();

			// Both timers are detached however the dialog closed, so no later tick touches it.
			countDownTimer.Tick -= countDownTimerOnTick;
			countDownTimer.Stop();

			timer.Stop();
			timer.Tick -= timerOnTick;

			// Ticks are read even after a cancel; only the return value reports the outcome.
			var progProfileParser = ProgramEnvironment.Quotes as IModelledQuotes;
			if (progProfileParser != null)
				_quotes = progProfileParser.GetModelledTicks();

			// Both a false and a null dialog result give false.
			return result.GetValueOrDefault() && result.HasValue;
		}

		/// <summary>
		/// Starts the next run, and the order of steps matters. Parameters are advanced first, then
		/// the new environment is assigned before the data provider and trade system are bound to
		/// it. Quotes are awaited before the controller starts, and the old environment is disposed
		/// only after the new run has begun.
		/// </summary>
		private void RecreateAndStart()
		{
			IterationCount += 1;

			ParametersMagic(_tradeSystem.Parameters);
			// ParametersMagic may have called Stop when the optimizer had nothing left to propose.
			if (_isStopCommand)
			{
				UnsubscribeQuotes();
				return;
			}

			var oldEnv = ProgramEnvironment;
			var newEnv = CreateNewProgramEnvironment();
			ProgramEnvironment = newEnv;
			SetDataProvider();

			// The previous trade system is disposed here; its result was already collected.
			_currentlyOptimizedTs.Dispose();
			_currentlyOptimizedTs = CreateTradeSystemVm(_tradeSystem);

			// Wait blocks the calling thread until the subscription completes.
			ProgramEnvironment.Quotes.Subscribe(new[] { _instrumentId }).Wait();
			ProgramEnvironment.ExecutionController.StatusChanged += ExecutionControllerOnStatusChanged;
			// Cleared so that the Running branch sets up progress and tick tracking again.
			WasStarted = false;
			ProgramEnvironment.ExecutionController.Start(_quotes);
			oldEnv.Dispose();
		}

		/// <summary>
		/// Picks the parameter to step next, like the digits of a counter. Unused or unchecked
		/// parameters are skipped. When the current parameter cannot grow, an earlier one is
		/// sought; if one is found, every later parameter is reset and the index returns to the
		/// end. Example: A at index 0 takes 1..2 and B at index 1 takes 1..3. B steps up to 3, then
		/// A steps to 2 while B resets. Null means every combination has been used.
		/// </summary>
		private ParameterViewModel GetCurrentParameter(ParameterVmCollection parameters)
		{
			// An index below zero means the search is exhausted.
			if (_paramIndex < 0) return null;

			var param = parameters[_paramIndex] as ParameterViewModel;
			if (param == null || !param.IsUsedInOptimization || !param.IsCheckedInOptimization)
			{
				_paramIndex--;
				return GetCurrentParameter(parameters);
			}

			if (!param.CanBeIncreased())
			{
				_paramIndex--;
				if (_paramIndex >= 0)
				{
					ParameterViewModel nextParam = GetCurrentParameter(parameters);
					if (nextParam != null)
					{
						//  Возвращаем свойства к исходной позиции с индексами больше i_param
						for (var i = parameters.Count - 1; i > _paramIndex; i--)
						{
							// The reset covers every parameter after the found one, checked or
							// not.
							parameters[i].ToDefaultSettings();
						}
						_paramIndex = parameters.Count - 1;
						return nextParam;
					}
				}

				// No earlier parameter can step, so the caller changes nothing.
				return null;
			}
			return param;
		}

		/// <summary>
		/// Sets the parameter values for the next run. In evolution mode the optimizer supplies the
		/// values before the method returns, so the run uses them. A null result means
		/// the optimizer has nothing left to propose, so the iteration limit is cut to the current
		/// count and the run is stopped.
		/// </summary>
		private void ParametersMagic(ParameterVmCollection parameters)
		{
		    if (_isCheckedEvolutionAlgorithm)
			{
				var results = _optimizator.GetParameters();

				if (results == null)
				{
					_optimizationContext.IterationsToRun = IterationCount;
					Stop();
					_optimizationContext.IsOptimizationInProgress = false;
				}
				else
				{
					foreach (ParameterViewModel param in parameters)
						if (param.IsCheckedInOptimization)
						{
							// Optimizer results are keyed by group id followed by name.
							var name = param.GroupId + param.Name;
							param.InitValue(results[name]);
						}
				}
			}
			else
			{
				// Moves one parameter by one step per run.
				ParameterViewModel param = GetCurrentParameter(parameters);

				if (param != null)
					param.IncrementOptimizationParameter();
			}
		}

		/// <summary>
		/// Builds an optimization-mode test environment from the current field values, so settings
		/// changed between runs apply to the next environment.
		/// </summary>
		private IProgramEnvironment CreateNewProgramEnvironment()
		{
			var programEnvironment = ProgramEnvironmentFactory.CreateTestEnvironment(
				_instrumentId,
				_period,
				DateFrom,
				DateTo,
				DateTo,
				_balance,
				true,
				_positionTradeFilter,
				_modelingType,
				_spread,
				_isDynamicSpread,
				_isRealSpread,
				new[] { _period },
				_instrumentsProcessor,
				_indicatorsManager.Model,
				_tradeProcessor,
				_userProcessor,
				_repository,
				_doEvents,
				_programSettings,
				_historyDepth,
				_isAsk,
				() => { },
				ExecutionMode.Optimization
				);
			programEnvironment.ExecutionController.Speed = 1024;
			return programEnvironment;
		}

		/// <summary>
		/// Binds a new program to the current environment's chart, data provider and controller, so
		/// it must be called after ProgramEnvironment is replaced. tsInfoVm must be a
		/// TradeSystemInfoVm.
		/// </summary>
		private TradeSystemVm CreateTradeSystemVm(IProgramInfoVm tsInfoVm)
		{
			var tsInfoViewModel = (TradeSystemInfoVm)tsInfoVm;
			var tradeSystem = _programFactory.CreateProgram(
				tsInfoViewModel.Model,
				ProgramEnvironment.Chart.BarSeries,
				ProgramEnvironment.Chart,
				ProgramEnvironment.ProgramDataProvider,
				_indicatorsManager.Model,
				ProgramEnvironment.ExecutionController);
			var tsViewModel = new TradeSystemVm(tsInfoViewModel, tradeSystem);
			return tsViewModel;
		}

		/// <summary>
		/// Points the shared indicator model at the current environment's data provider; this is
		/// needed after every environment swap.
		/// </summary>
		private void SetDataProvider()
		{
			((FileConverterFunctionType)_indicatorsManager.Model).UseDataProvider(ProgramEnvironment.ProgramDataProvider);
		}

		/// <summary>
		/// Turns the finished run's history into one OptimizationResultData and inserts it first,
		/// so the newest run leads the list. Each position's profit is recomputed, written back
		/// onto its record and added into the totals and an equity curve. A run with no history
		/// records adds no result and, in evolution mode, gives the optimizer no value.
		/// </summary>
		private void CollectResult()
		{
			List<IHistoryRecord> stops = ProgramEnvironment.HistoryPositionProcessor.HistoryRecords.ToList();

			// Counts every history record, including those skipped in the loop below.
			var dealsCount = (uint)stops.Count;
			decimal sumProfit = 0;
			decimal sumLoss = 0;
			decimal totalProfitability = 0;
			var instrument = _instrumentsProcessor.TestPartition[_instrumentId];

			List<IHistoryRecord> positions = ProgramEnvironment.HistoryPositionProcessor.HistoryRecords.ToList();
			if (positions.Any())
			{
				var drawdownCurrency = new decimal(0);
				var drawdownPercent = new decimal(0);
				var prevTicks = positions[0].DateClosed.Ticks;
				TimeSpan lastDrawdown = new TimeSpan(0);
				bool wasDrawdown = false;
				decimal equity = _balance;
				decimal maxEquity = _balance;
				foreach (IHistoryRecord current in positions)
				{
					// Money transfers and records without a close price are left out; so is every
					// record when the instrument is missing.
					if (current is MoneyTransferLog || DomainEntity.AreEqual(instrument, null) || !current.ClosePrice.HasValue) 
						continue;

					decimal execPrice = TradeMath.SplitAddin(instrument, current.ExecutionRule.ToOppositePriceType(), current.ClosePrice);
					decimal size = ((HistoryPositionRecord)current).Model.FullLots;
					decimal dealProfit = TradeMath.EstimateProfit(current.ClosePrice.Value, current.OpenPrice, current.ExecutionRule, size, execPrice, instrument.PricePower, out int termType);
					decimal profit = TradeMath.EstimateProceeds(dealProfit, current.FullCommission, current.FullOvernight);
					((HistoryPositionRecord)current).Profit = profit;
					totalProfitability += profit;
					if (profit > 0) sumProfit += profit;
					else 		    sumLoss  += profit;
					// current.Profit is the value just written above.
					equity += current.Profit;
					if (maxEquity < equity)
					{
						maxEquity = equity;
						if (wasDrawdown)
						{
							lastDrawdown = new TimeSpan(Math.Max(lastDrawdown.Ticks, (current.DateClosed.Ticks - prevTicks)));
							wasDrawdown = false;
						}
						prevTicks = current.DateClosed.Ticks;
					}
					else
					{
						wasDrawdown = true;

						// Drawdown is measured from the peak equity so far, and the percent is
						// relative to current equity. With balance 1000 and profits +200, -300,
						// +50, equity runs 1200, 900, 950: that gives 300 in currency and
						// 300/900*100 = 33.33 percent.
						drawdownCurrency = Math.Max(drawdownCurrency, maxEquity - equity);
						if (equity != 0)
							drawdownPercent = Math.Max(drawdownPercent, (maxEquity - equity)/equity*100);

						lastDrawdown = new TimeSpan(Math.Max(lastDrawdown.Ticks, (current.DateClosed.Ticks - prevTicks)));
					}
				}

				// Gains 250 against losses -300 give 0.83; with no losses, the gain sum is used.
				// This goes into Profitability, while CoefficientOfTrust receives ownVar, which is
				// zero.
				var coefficientOfTrust = sumLoss == 0 ? sumProfit : Math.Abs(sumProfit/sumLoss);
				var mathExpectation = MathReportProcessor.CalculateExpectation(stops);
				decimal ownVar = 0;

				ParameterSet test = null;
				if (_currentlyOptimizedTs != null)
				{
					ParameterSetVm tada = _currentlyOptimizedTs.ParameterSets.FirstOrDefault();
					if (tada != null)
						test = tada.Model;
				}
				ParameterSetState output = ((IStateful<ParameterSetState>)test).GetState();
				output.Parameters = _currentlyOptimizedTs.Parameters.Select(p => new {p, parameter = p as IStateful<ParameterState>}).Where(c => c.parameter != null).Select(c => c.parameter.GetState()).ToArray();

				var newParamSetData = new OptimizationResultData
				{
					StrategyId = _currentlyOptimizedTs.Id,
					IterationNumber = IterationCount,
					DealsCount = dealsCount,
					Profit = totalProfitability,
					DrawdownCurrency = Math.Round(drawdownCurrency, 2),
					DrawdownPercent = Math.Round(drawdownPercent, 2),
					Profitability = Math.Round(coefficientOfTrust, 2),
					MathExpectation = Math.Round(mathExpectation, 2),
					CoefficientOfTrust = ownVar,
					BaseCurrencySymbol = instrument.BaseCurrency.Symbol,
					ParameterSetState = output
				};

				// Total profit is the fitness value for the maximizing optimizer.
				if (_isCheckedEvolutionAlgorithm)
					_optimizator.SetValue(Convert.ToDouble(totalProfitability));

				// Copies the checked parameters of the template trade system as they stand after
				// this run.
				newParamSetData.OptimizedParameters = (_tradeSystem.Parameters.Select(p => new { p, param = p as ParameterViewModel })
                     .Where(c => c.param != null && c.param.IsCheckedInOptimization)).Select(c => new Parameter(c.param.Model)).ToArray();
                _optimizationContext.OptimizationResults.Insert(0, newParamSetData);
			}
		}

		/// <summary>
		/// Does nothing when there is no environment or no quote source.
		/// </summary>
		private void UnsubscribeQuotes()
		{
			if (ProgramEnvironment != null && ProgramEnvironment.Quotes != null)
			{
				ProgramEnvironment.Quotes.Unsubscribe(new[] { ProgramEnvironment.InstrumentId });
			}
		}

		/// <summary>
		/// Disposes the current environment and detaches the progress timer's handler.
		/// </summary>
		protected override void OnDispose()
		{
			if (ProgramEnvironment != null)
			{
				ProgramEnvironment.Dispose();
				ProgramEnvironment = null;
			}

			if (_timer != null)
			{
				_timer.Tick -= TimerOnTick;
				_timer = null;
			}

			base.OnDispose();
		}
	}
}

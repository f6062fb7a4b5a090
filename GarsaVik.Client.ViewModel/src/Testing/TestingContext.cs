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
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.Testing.OrderManagement;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.MarketData;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Testing
{
    /// <summary>
    /// The testing workspace: the settings of the next run, the testing sessions (one environment
    /// per tab) and the commands that add programs to a session and start, pause and stop it.
    /// While a run goes on, the run's own settings are shown; the Raw values are the ones typed.
    /// </summary>
    [Export(typeof(ITestingContext))]
    public sealed class TestingContext : ViewModelBase, ITestingContext
    {
        private IProgramInfoVm _selectedInfo;
        private IProgramInfoVm _selectedProgram;
        private Guid _instrumentId;
        private ModelingType _modelingType;
        private Period _period;
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private PositionTradeFilter _positionTradeFilter = PositionTradeFilter.All;
        private bool _isVisual = true;
        private bool _isVisualEnabled = true;
        private int _balance = 10000;
        private int _testingSpeed = 1;
        private int _spread = 10;
        private bool _isDynamicSpread;
        private bool _isRealSpread;
        private bool _isTesting;
        private bool _isPaused;
        private bool _isValidBalance = true;
        private bool _canAddChart = true;
        private TestingEnvironmentVm _selectedEnvironmentVm;
        private TestingEnvironmentVm _actualEnvironmentVm;
        private TestingResault _selectedTestingResault;
        private ObservableCollection<ExTabItem> _tabControlItems = new ObservableCollection<ExTabItem>();
        private ObservableCollection<TestingResault> _testingResaults = new ObservableCollection<TestingResault>();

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
        private IProgramSettings ProgramSettings { get; set; }
        [Import]
        private IInstrumentsVm InstrumentsVm { get; set; }
        [Import]
        private IProgramManagementContext ProgramManagementContext { get; set; }
        [Import(AllowDefault = true)]
        private ITesterWindowOrderFactory TesterWindowOrderFactory { get; set; }
        [Import(AllowDefault = true)]
        private IWorkspaceManagement WorkspaceManagement { get; set; }
        [Import(AllowDefault = true)]
        private IWindowOrderManagementSettings WindowOrderManagementSettings { get; set; }
        [Import(AllowDefault = true)]
        public ITesterChartViewManager ChartViewManager { get; private set; }
        [Import(typeof(TesterProgramsVmManager))]
        public IProgramsVmManager ProgramsVmManager { get; private set; }

        public TestingContext()
        {
            // The default range: the three months up to the last trading day before today (UTC).
            var now = DateTime.UtcNow.Date;
            while (now.DayOfWeek == DayOfWeek.Sunday || now.DayOfWeek == DayOfWeek.Monday)
                now = now.AddDays(-1);
            _dateTo = now.AddDays(1).AddSeconds(-1);
            _dateFrom = now.AddMonths(-3);
            _period = Period.M1;

            TestingTabActions = new List<Action>();
            IpaHistoryStoplossList = new List<Tuple<Guid, DateTime, DateTime, object>>();
            _testingResaults.CollectionChanged += (s, e) => OnPropertyChanged("TestingResaults");

            StartPauseTestingCommand = new DelegateCommand(StartPauseTestingExecute, StartPauseTestingCanExecute);
            StopTestingCommand = new DelegateCommand(StopTestingExecute, () => IsTesting);
            AddToSessionCommand = new TypedCommand<object>(AddToSessionExecute, p => SelectedInfo != null && !IsTesting);
            RemoveFromSessionCommand = new TypedCommand<object>(p => RemoveFromSessionExecute(), p => CanRemoveFromSession());
            RecreateSessionCommand = new DelegateCommand(RecreateSessionExecute, () => SelectedEnvironmentVm != null && !IsTesting);
        }

        /// <summary>
        /// True once the session has been rebuilt by RecreateSessionCommand: indicators then come
        /// back with the settings they had and are not asked for again.
        /// </summary>
        public bool SessionWasRecreated { get; private set; }

        public IProgramInfoVm SelectedInfo
        {
            get { return _selectedInfo; }
            set { _selectedInfo = value; OnPropertyChanged("SelectedInfo"); }
        }

        public IProgramInfoVm SelectedProgram
        {
            get { return _selectedProgram; }
            set { _selectedProgram = value; OnPropertyChanged("SelectedProgram"); }
        }

        public ICommand AddProgramCommand { get; set; }
        public ICommand RemoveProgramCommand { get; set; }
        public ICommand SendToManagementCommand { get; set; }
        public ICommand StartPauseTestingCommand { get; set; }
        public ICommand StopTestingCommand { get; set; }
        public ICommand AddToSessionCommand { get; set; }
        public ICommand RemoveFromSessionCommand { get; set; }
        public ICommand RecreateSessionCommand { get; set; }
        public ICommand SaveTestingReportCommand { get; set; }
        public ICommand RefreshTestingReportCommand { get; set; }

        private bool IsRunning
        {
            get { return ActualEnvironmentVm != null && (ActualEnvironmentVm.Status == ExecutionStatus.Started || ActualEnvironmentVm.Status == ExecutionStatus.Paused); }
        }

        public Guid InstrumentId
        {
            get { return IsRunning ? ActualEnvironmentVm.InstrumentId : _instrumentId; }
            set
            {
                if (_instrumentId == value) return;
                _instrumentId = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.InstrumentId = value;
                OnPropertyChanged("InstrumentId");
                OnPropertyChanged("Instrument");
            }
        }

        public InstrumentVm Instrument
        {
            get { return InstrumentsVm == null ? null : InstrumentsVm.GetInstrumentVm(InstrumentId); }
        }

        public Guid RawInstrumentId { get { return _instrumentId; } }

        public ModelingType ModelingType
        {
            get { return IsRunning ? ActualEnvironmentVm.ModelingType : _modelingType; }
            set
            {
                if (_modelingType == value) return;
                _modelingType = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.ModelingType = value;
                OnPropertyChanged("ModelingType");
            }
        }

        public ModelingType RawModelingType { get { return _modelingType; } }

        public Period Period
        {
            get { return IsRunning ? ActualEnvironmentVm.Period : _period; }
            set
            {
                if (Equals(_period, value)) return;
                _period = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.Period = value;
                OnPropertyChanged("Period");
            }
        }

        public Period RawPeriod { get { return _period; } }

        public DateTime DateFrom
        {
            get { return IsRunning ? ActualEnvironmentVm.DateFrom : _dateFrom; }
            set
            {
                value = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                if (_dateFrom == value) return;
                _dateFrom = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.DateFrom = value;
                OnPropertyChanged("DateFrom");
            }
        }

        public DateTime RawDateFrom { get { return _dateFrom; } }

        public DateTime DateTo
        {
            get { return IsRunning ? ActualEnvironmentVm.DateTo : _dateTo; }
            set
            {
                value = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                if (_dateTo == value) return;
                _dateTo = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.DateTo = value;
                OnPropertyChanged("DateTo");
            }
        }

        public DateTime RawDateTo { get { return _dateTo; } }

        public PositionTradeFilter PositionTradeFilter
        {
            get { return IsRunning ? ActualEnvironmentVm.PositionTradeFilter : _positionTradeFilter; }
            set
            {
                if (_positionTradeFilter == value) return;
                _positionTradeFilter = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.PositionTradeFilter = value;
                OnPropertyChanged("PositionTradeFilter");
            }
        }

        public PositionTradeFilter RawPositionTradeFilter { get { return _positionTradeFilter; } }

        public bool IsVisual
        {
            get { return _isVisual; }
            set
            {
                if (_isVisual == value) return;
                _isVisual = value;
                if (SelectedEnvironmentVm != null) SelectedEnvironmentVm.IsVisual = value;
                OnPropertyChanged("IsVisual");
            }
        }

        public bool IsVisualEnabled
        {
            get { return _isVisualEnabled; }
            set { _isVisualEnabled = value; OnPropertyChanged("IsVisualEnabled"); }
        }

        public int Balance
        {
            get { return IsRunning ? ActualEnvironmentVm.Balance : _balance; }
            set
            {
                if (_balance == value) return;
                _balance = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.Balance = value;
                OnPropertyChanged("Balance");
            }
        }

        public int RawBalance { get { return _balance; } }

        /// <summary>
        /// The only setting that a run takes while it goes on.
        /// </summary>
        public int TestingSpeed
        {
            get { return _testingSpeed; }
            set
            {
                if (_testingSpeed == value) return;
                _testingSpeed = value;
                if (SelectedEnvironmentVm != null) SelectedEnvironmentVm.TestingSpeed = value;
                OnPropertyChanged("TestingSpeed");
            }
        }

        public int Spread
        {
            get { return _spread; }
            set
            {
                _spread = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.Spread = value;
                OnPropertyChanged("Spread");
            }
        }

        public bool IsDynamicSpread
        {
            get { return _isDynamicSpread; }
            set
            {
                _isDynamicSpread = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.IsDynamicSpread = value;
                OnPropertyChanged("IsDynamicSpread");
            }
        }

        public bool IsRealSpread
        {
            get { return _isRealSpread; }
            set
            {
                _isRealSpread = value;
                if (SelectedEnvironmentVm != null && !IsTesting) SelectedEnvironmentVm.IsRealSpread = value;
                OnPropertyChanged("IsRealSpread");
            }
        }

        public bool IsTesting
        {
            get { return _isTesting; }
            set { _isTesting = value; OnPropertyChanged("IsTesting"); }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set { _isPaused = value; OnPropertyChanged("IsPaused"); }
        }

        public bool IsValidBalance
        {
            get { return _isValidBalance; }
            set { _isValidBalance = value; OnPropertyChanged("IsValidBalance"); }
        }

        public bool CanAddChart
        {
            get { return _canAddChart; }
            set { _canAddChart = value; OnPropertyChanged("CanAddChart"); }
        }

        public bool IsConnected
        {
            get { return ClientTradeProcessor != null && ClientTradeProcessor.IsConnected; }
        }

        public bool IsTestingTab
        {
            get { return WorkspaceManagement != null && WorkspaceManagement.SelectedWorkspace == WorkspaceTab.Testing; }
        }

        /// <summary>
        /// As 010's domain context names the strategy testing workspace.
        /// </summary>
        public string TestingViewName
        {
            get { return "TestingStrategy"; }
        }

        public bool IsIpamm
        {
            get { return ClientTradeProcessor != null && ClientTradeProcessor.QuoteEditor; }
        }

        public event PropertyChangingEventHandler SelectedEnvProgramChanging;

        public TestingEnvironmentVm SelectedEnvironmentVm
        {
            get { return _selectedEnvironmentVm; }
            set
            {
                if (ReferenceEquals(_selectedEnvironmentVm, value)) return;
                SelectedEnvProgramChanging?.Invoke(this, new PropertyChangingEventArgs("SelectedEnvironmentVm"));
                _selectedEnvironmentVm = value;
                OnPropertyChanged("SelectedEnvironmentVm");
            }
        }

        public TestingEnvironmentVm ActualEnvironmentVm
        {
            get { return _actualEnvironmentVm; }
            set
            {
                if (ReferenceEquals(_actualEnvironmentVm, value)) return;
                if (_actualEnvironmentVm != null) _actualEnvironmentVm.PropertyChanged -= OnEnvironmentPropertyChanged;
                _actualEnvironmentVm = value;
                if (_actualEnvironmentVm != null) _actualEnvironmentVm.PropertyChanged += OnEnvironmentPropertyChanged;
                OnPropertyChanged("ActualEnvironmentVm");
            }
        }

        /// <summary>
        /// The session of the selected tab; a first session (and its tab) is made when there is none.
        /// </summary>
        public TestingEnvironmentVm ExtractEnvironment()
        {
            if (SelectedEnvironmentVm == null)
            {
                var environment = CreateEnvironment();
                TabControlItems.Add(new ExTabItem { Tag = environment });
                SelectedEnvironmentVm = environment;
            }
            return SelectedEnvironmentVm;
        }

        public ObservableCollection<ExTabItem> TabControlItems
        {
            get { return _tabControlItems; }
            set { _tabControlItems = value; OnPropertyChanged("TabControlItems"); }
        }

        public ObservableCollection<TestingResault> TestingResaults
        {
            get { return _testingResaults; }
            set { _testingResaults = value; OnPropertyChanged("TestingResaults"); }
        }

        public TestingResault SelectedTestingResault
        {
            get { return _selectedTestingResault; }
            set { _selectedTestingResault = value; OnPropertyChanged("SelectedTestingResault"); }
        }

        public List<Action> TestingTabActions { get; private set; }

        public List<Tuple<Guid, DateTime, DateTime, object>> IpaHistoryStoplossList { get; private set; }

        public ISystemLog TestingSystemLog { get; set; }
        public bool IsNeedToShowParamsDialog { get; set; }
        public Guid DefaultTradeSystemId { get; set; }

        public bool IsSelectedExplorerInChart
        {
            get { return SelectedInfo != null && SelectedEnvironmentVm != null && SelectedEnvironmentVm.Infos.Any(x => x.Id == SelectedInfo.Id); }
        }

        public global::Model.IEventManager TestingUiEventManager { get; set; }
        public IUserSettingsRepository UserSettingRepository { get; set; }

        private TestingEnvironmentVm CreateEnvironment()
        {
            return new TestingEnvironmentVm(this, DomainEventManager, ProgramsVmManager, ChartViewManager, InstrumentsProcessor,
                ClientTradeProcessor, UserProcessor, TesterRepository, TesterWindowOrderFactory, UserInterface, InstrumentsVm,
                ProgramManagementContext, WindowOrderManagementSettings, ProgramSettings);
        }

        private bool StartPauseTestingCanExecute()
        {
            var environment = IsTesting ? ActualEnvironmentVm : SelectedEnvironmentVm;
            return environment != null && environment.Infos.Count > 0 && (IsTesting || IsValidBalance);
        }

        /// <summary>
        /// A running session is paused or resumed; otherwise the selected session starts.
        /// </summary>
        private void StartPauseTestingExecute()
        {
            if (IsTesting && ActualEnvironmentVm != null)
            {
                ActualEnvironmentVm.PauseOrResume();
                return;
            }
            var environment = ExtractEnvironment();
            ActualEnvironmentVm = environment;
            IsTesting = true;
            if (!environment.Start())
                IsTesting = false;
        }

        private void StopTestingExecute()
        {
            if (ActualEnvironmentVm != null)
                ActualEnvironmentVm.Stop();
        }

        /// <summary>
        /// Adds the selected program to the session; a true argument asks for a new session (a new
        /// chart tab) first.
        /// </summary>
        private void AddToSessionExecute(object newChart)
        {
            if (SelectedInfo == null) return;
            if (newChart is bool && (bool)newChart && SelectedEnvironmentVm != null && SelectedEnvironmentVm.Infos.Count > 0)
            {
                var environment = CreateEnvironment();
                TabControlItems.Add(new ExTabItem { Tag = environment });
                SelectedEnvironmentVm = environment;
            }
            var session = ExtractEnvironment();
            if (session.Infos.All(x => x.Id != SelectedInfo.Id))
                session.Infos.Add(SelectedInfo);
            OnPropertyChanged("IsSelectedExplorerInChart");
        }

        private bool CanRemoveFromSession()
        {
            return !IsTesting && IsSelectedExplorerInChart;
        }

        private void RemoveFromSessionExecute()
        {
            var info = SelectedEnvironmentVm.Infos.FirstOrDefault(x => x.Id == SelectedInfo.Id);
            if (info != null)
                SelectedEnvironmentVm.Infos.Remove(info);
            OnPropertyChanged("IsSelectedExplorerInChart");
        }

        /// <summary>
        /// Replaces the selected session by a new one with the same programs, in the same tab.
        /// </summary>
        private void RecreateSessionExecute()
        {
            var old = SelectedEnvironmentVm;
            var tab = TabControlItems.FirstOrDefault(t => ReferenceEquals(t.Tag, old));
            var environment = CreateEnvironment();
            SessionWasRecreated = true;
            try
            {
                environment.InitProgramsFrom(old);
            }
            finally
            {
                SessionWasRecreated = false;
            }
            if (tab != null) tab.Tag = environment;
            else TabControlItems.Add(new ExTabItem { Tag = environment });
            SelectedEnvironmentVm = environment;
            if (ReferenceEquals(ActualEnvironmentVm, old)) ActualEnvironmentVm = null;
            old.Dispose();
        }

        private void OnEnvironmentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Status") return;
            var status = ((TestingEnvironmentVm)sender).Status;
            IsPaused = status == ExecutionStatus.Paused;
            IsTesting = status == ExecutionStatus.Started || status == ExecutionStatus.Paused;
            CommandManager.InvalidateRequerySuggested();
        }

        protected override void OnDispose()
        {
            ActualEnvironmentVm = null;
            foreach (var tab in TabControlItems)
                TryDispose(tab.Tag);
            base.OnDispose();
        }
    }
}

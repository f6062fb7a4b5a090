/*
 * Backs an indicators panel: it splits the chart manager's indicator catalog into standard
 * (built-in), user and favorite tabs, tracks the indicators started on the active chart, and keeps
 * a single selection in step across them. Selection flows both ways: choosing an entry in a tab
 * clears the started-indicator selection and vice versa, while the active chart's
 * SelectedIndicator is mirrored into SelectedIndicator and written back to the chart unless
 * _isInternalUpdate is set. Favorites live as IndicatorState records in the state watcher;
 * toggling IsFavorite on a subscribed entry adds or removes a separate favorite copy and stores
 * the state list in the user settings. The view model follows ActiveChart changes by
 * re-subscribing to the new chart, reacts to user indicators added or updated in the model, and
 * detaches its handlers in OnDispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Programming;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client.Log;
using Model.Client;
using Common.UI;
using Model;
using Client.Contracts;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    public sealed class IndicatorsViewModel : ViewModelBase
    {
        private ICommand _startIndicatorCommand;
        private ICommand _stopIndicatorCommand;
        private ICommand _removeIndicatorCommand;
        private readonly IChartManager _chartManager;
        private readonly IIndicatorsVmManager _indicatorsVmManager;
        /// <summary>
        /// Tab currently shown; PopulateTabs sets it to the standard tab directly, bypassing the
        /// setter's restore logic.
        /// </summary>
        private IndicatorsTabViewModel _selectedIndicatorsTabVm;
        private IndicatorVm _selectedIndicator;
        /// <summary>
        /// Raised while selection is changed from code. While set, SelectedIndicator does not push
        /// its value back to the chart, and tab selection notifications are ignored by
        /// OnPropertyChangedIndicatorsTabVm.
        /// </summary>
        private bool _isInternalUpdate;
        private IIndicatorInfoVm _selectedIndicatorInfo;
        private IChartViewModel _currentChart;
        private IndicatorsTabViewModel _standardIndicatorsTabVm;
        private IndicatorsTabViewModel _userIndicatorsTabVm;
        private IndicatorsTabViewModel _favoriteIndicatorsTabVm;
        /// <summary>
        /// Holds the favorite IndicatorState list, keyed by indicator info id, and ties each state
        /// to the favorite IndicatorInfoVm built from it.
        /// </summary>
        private readonly IndicatorStateWatcher _indicatorStateWatcher;
        private readonly ISystemLog _systemLog;
        private GridLayout _gridLayout;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private IProgramManagementContext _programManagementContext;
        private readonly IBinariesRepository _programManagementRepository;

        public IndicatorsViewModel(
            IChartManager chartManager,
            IEventManager domainEventManager,
            IIndicatorsVmManager indicatorsVmManager,
            global::Model.IKeyedList<IndicatorState> favoriteIndicators,
            ISystemLog systemLog,
            IUserSettingsProvider userSettingsProvider,
            IProgramManagementContext programManagementContext,
            IBinariesRepository programManagementRepository)
            : base(domainEventManager)
        {
            _chartManager = chartManager;
            _indicatorsVmManager = indicatorsVmManager;
            // The state watcher is created before any tab is filled, because PopulateTabs reads
            // its favorite states.
            _indicatorStateWatcher = new IndicatorStateWatcher(this, favoriteIndicators);
            _systemLog = systemLog;
            _userSettingsProvider = userSettingsProvider;
            _programManagementContext = programManagementContext;
            _programManagementRepository = programManagementRepository;

            // The tabs are still null at this point. The null checks in SelectedIndicator and
            // SelectDefaultIndicator let this initial selection run without them.
            SetCurrentChart();

            // The chart manager is only watched for ActiveChart changes if it raises property
            // notifications.
            var notifyPropertyChanged = _chartManager as INotifyPropertyChanged;
            if (notifyPropertyChanged != null)
                notifyPropertyChanged.PropertyChanged += OnPropertyChangedChartManager;

            _indicatorsVmManager.Model.IndicatorInfoUpdated += ModelOnIndicatorInfoUpdated;

            PopulateTabs();
        }

        private IProgramManagementContext ProgramManagementContext
        {
            get { return _programManagementContext; }
            set { _programManagementContext = value; }
        }

        public GridLayout GridLayout
        {
            get { return _gridLayout; }
            set
            {
                if (Equals(_gridLayout, value))
                    return;

                _gridLayout = value;
                OnPropertyChanged("GridLayout");
            }
        }

        /// <summary>
        /// Reading this property has a side effect: when a chart is active it raises
        /// IsAnyStartedIndicators on every read. Without a chart, each read returns a new empty
        /// collection, so Count and Contains work but nothing added to it is kept.
        /// </summary>
        public ObservableCollection<IndicatorVm> StartedIndicators
        {
            get
            {
                if (_chartManager.ActiveChart == null)
                    return new ObservableCollection<IndicatorVm>();

                OnPropertyChanged("IsAnyStartedIndicators");

                return _chartManager.ActiveChart.Indicators;
            }
        }

        /// <summary>
        /// The selected started indicator (an IndicatorVm on the active chart), as opposed to a
        /// catalog entry selected in a tab.
        /// </summary>
        public IndicatorVm SelectedIndicator
        {
            get { return _selectedIndicator; }
            set
            {
                if (ReferenceEquals(_selectedIndicator, value))
                    return;

                _selectedIndicator = value;
                OnPropertyChanged("SelectedIndicator");
                // The tab selection is cleared first, because its notification can reach
                // OnPropertyChangedIndicatorsTabVm and set SelectedIndicatorInfo to null.
                // Assigning SelectedIndicatorInfo afterwards leaves the details showing the
                // started indicator.
                if (_selectedIndicator != null)
                {
                    if (SelectedIndicatorsTabVm != null)
                        SelectedIndicatorsTabVm.SelectedIndicator = null;

                    SelectedIndicatorInfo = SelectedIndicator;
                }
                // Mirrors the selection to the chart only when it differs there and the change did
                // not come from code. This stops CurrentChartOnPropertyChanged and this setter
                // from feeding each other.
                if (_chartManager.ActiveChart != null && !ReferenceEquals(_chartManager.ActiveChart.SelectedIndicator, value))
                    if (!_isInternalUpdate)
                        _chartManager.ActiveChart.SelectedIndicator = value;
            }
        }

        /// <summary>
        /// The item whose details are shown; it holds either a started IndicatorVm or a catalog
        /// IndicatorInfoVm.
        /// </summary>
        public IIndicatorInfoVm SelectedIndicatorInfo
        {
            get { return _selectedIndicatorInfo; }
            private set
            {
                if (ReferenceEquals(value, _selectedIndicatorInfo))
                    return;

                // Levels are reset only for catalog entries chosen while tab index 0 is selected,
                // and only when no started indicator has the same Header. Example: picking an
                // entry with header "X" while a started indicator "X" exists keeps its current
                // levels.
                var indicatorInfo = value as IndicatorInfoVm;
                if (indicatorInfo != null)
                    if (SelectedIndicatorTabIndex == 0)
                        if (StartedIndicators.Count(iVM => iVM.Header == indicatorInfo.Header) == 0) //if indicator wasn't started
                            indicatorInfo.Levels.ToDefaultSettings(); //then reset indicators levels

                _selectedIndicatorInfo = value;
                OnPropertyChanged("SelectedIndicatorInfo");
            }
        }

        public IndicatorsTabViewModel StandardIndicatorsTabVm
        {
            get { return _standardIndicatorsTabVm; }
            private set
            {
                _standardIndicatorsTabVm = value;
                OnPropertyChanged("StandardIndicatorsTabVm");
            }
        }

        public IndicatorsTabViewModel UserIndicatorsTabVm
        {
            get { return _userIndicatorsTabVm; }
            private set
            {
                _userIndicatorsTabVm = value;
                OnPropertyChanged("UserIndicatorsTabVm");
            }
        }

        public IndicatorsTabViewModel FavoriteIndicatorsTabVm
        {
            get { return _favoriteIndicatorsTabVm; }
            private set
            {
                _favoriteIndicatorsTabVm = value;
                OnPropertyChanged("FavoriteIndicatorsTabVm");
            }
        }

        /// <summary>
        /// Switching tabs restores that tab's own selection. If nothing is selected at all, it
        /// falls back to the default choice.
        /// </summary>
        public IndicatorsTabViewModel SelectedIndicatorsTabVm
        {
            get { return _selectedIndicatorsTabVm; }
            set
            {
                // Re-selecting the same tab still runs the restore when no started indicator is
                // selected. It returns early only when both the tab and a started selection are
                // unchanged.
                if (Equals(value, _selectedIndicatorsTabVm) && SelectedIndicator != null)
                    return;

                _selectedIndicatorsTabVm = value;
                OnPropertyChanged("SelectedIndicatorsTabVm");

                // The flag keeps RestoreSelectedIndicator's selection change from being treated as
                // a user pick and from clearing SelectedIndicator.
                _isInternalUpdate = true;
                _selectedIndicatorsTabVm.RestoreSelectedIndicator(SelectedIndicator != null);

                // A started-indicator selection takes priority. Only without one does the details
                // view switch to the tab's selection, or to the default when the tab has none.
                if (SelectedIndicator == null)
                    if (_selectedIndicatorsTabVm.SelectedIndicator == null)
                        SelectDefaultIndicator();
                    else
                        SelectedIndicatorInfo = _selectedIndicatorsTabVm.SelectedIndicator;

                _isInternalUpdate = false;
            }
        }

        private int _selectedIndex;

        public int SelectedIndicatorTabIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndicatorTabIndex");
            }
        }

        /// <summary>
        /// True only when a chart is active and it has at least one started indicator.
        /// </summary>
        public bool IsAnyStartedIndicators
        {
            get
            {
                return _chartManager.ActiveChart != null && _chartManager.ActiveChart.Indicators.Any();
            }
        }

        public ICommand StartIndicatorCommand
        {
            get
            {
                // Created lazily on first read. It can execute only while a chart is active, and
                // StartIndicator repeats that check.
                return _startIndicatorCommand ?? (_startIndicatorCommand = new TypedCommand<IndicatorInfoVm>(StartIndicator, vm => _chartManager.ActiveChart != null));
            }
        }

        public ICommand StopIndicatorCommand
        {
            get
            {
                return _stopIndicatorCommand ?? (_stopIndicatorCommand = new TypedCommand<IndicatorVm>(StopIndicator));
            }
        }

        /// <summary>
        /// Settable so PopulateTabs can create it once the user tab exists. Its can-execute test is
        /// RemoveUserIndicatorCanExecute.
        /// </summary>
        public ICommand RemoveIndicatorCommand
        {
            get { return _removeIndicatorCommand; }
            set
            {
                _removeIndicatorCommand = value;
                OnPropertyChanged("RemoveIndicatorCommand");
            }
        }

        private void Log(LogEvent logEvent, params object[] parameters)
        {
            _systemLog.WriteEvent(logEvent, parameters);
        }

        /// <summary>
        /// Animates the given indicator, or the current selection when none is given; with neither,
        /// it does nothing.
        /// </summary>
        public void TryAnimateSelectedIndicator(IndicatorVm indicatorVm)
        {
            if (indicatorVm != null)
            {
                _chartManager.ActiveChart.AnimateIndicator(indicatorVm);
                return;
            }

            if (SelectedIndicator != null)
                _chartManager.ActiveChart.AnimateIndicator(SelectedIndicator);
        }

        /// <summary>
        /// Builds all three tabs from the chart manager's catalog. Each catalog entry goes to the
        /// standard or user tab by Model.IsBuiltIn. An entry with a saved favorite state also gets
        /// a separate favorite copy built from that state, so the favorites tab can hold entries of
        /// both kinds.
        /// </summary>
        private void PopulateTabs()
        {
            ObservableCollection<IndicatorInfoVm> collection = _chartManager.IndicatorsManager.Indicators;
            List<IndicatorInfoVm> standardIndicators = new List<IndicatorInfoVm>();
            List<IndicatorInfoVm> userIndicators = new List<IndicatorInfoVm>();
            List<IndicatorInfoVm> favouriteIndicators = new List<IndicatorInfoVm>();

            foreach (var indicatorInfoVm in collection)
            {
                IndicatorState state = _indicatorStateWatcher.StateFavoriteIndicators.FirstOrDefault(i => i.IndicatorInfoId == indicatorInfoVm.Model.Id);

                // The favorite copy wraps an IndicatorInfo built from the saved state plus the
                // catalog model. Its edits are sent to the model as custom info updates through
                // the callback.
                if (state != null)
                {
                    IndicatorInfo info = new IndicatorInfo(state, indicatorInfoVm.Model);
                    IndicatorInfoVm infoVm = new IndicatorInfoVm(
                        info,
                        DomainEventManager,
                        info1 => _chartManager.IndicatorsManager.Model.UpdateIndicatorInfo(info1, InfoUpdateType.Custom))
                    {
                        IsFavorite = true
                    };

                    infoVm.PropertyChanged += OnPropertyChangedIndicator;

                    _indicatorStateWatcher.Subscribe(state, infoVm);

                    favouriteIndicators.Add(infoVm);
                    // The catalog entry is marked favorite before its IsFavorite handler is
                    // attached below, so this assignment does not re-enter
                    // IndicatorOnIsFavoriteChanged. The same holds for the copy's initializer.
                    indicatorInfoVm.IsFavorite = true;
                }

                if (indicatorInfoVm.Model.IsBuiltIn)
                    standardIndicators.Add(indicatorInfoVm);
                else
                    userIndicators.Add(indicatorInfoVm);

                indicatorInfoVm.PropertyChanged += OnPropertyChangedIndicator;
            }

            StandardIndicatorsTabVm = new IndicatorsTabViewModel(standardIndicators);
            StandardIndicatorsTabVm.PropertyChanged += OnPropertyChangedIndicatorsTabVm;

            UserIndicatorsTabVm = new IndicatorsTabViewModel(userIndicators);

            RemoveIndicatorCommand = new DelegateCommand(RemoveUserIndicatorExecute, RemoveUserIndicatorCanExecute);

            UserIndicatorsTabVm.PropertyChanged += OnPropertyChangedIndicatorsTabVm;

            FavoriteIndicatorsTabVm = new IndicatorsTabViewModel(favouriteIndicators);
            FavoriteIndicatorsTabVm.PropertyChanged += OnPropertyChangedIndicatorsTabVm;

            // Assigned to the field directly, so no notification is raised and no tab selection is
            // restored during construction.
            _selectedIndicatorsTabVm = StandardIndicatorsTabVm;

            if (_chartManager.ActiveChart != null)
            {
                _chartManager.ActiveChart.PropertyChanged += CurrentChartOnPropertyChanged;
                OnStartedIndicatorsChanged();
            }

        }

        /// <summary>
        /// Keeps the favorites tab, the watcher's states and the user settings in step with an
        /// entry's IsFavorite flag. Turning the flag on creates a state and a favorite copy only
        /// when no state with that id exists, so repeated notifications add no duplicate.
        /// </summary>
        private void IndicatorOnIsFavoriteChanged(IndicatorInfoVm indicatorInfo)
        {
            IndicatorsTabViewModel favoriteIndicatorsTabVm = FavoriteIndicatorsTabVm;

            Guid id = indicatorInfo.Model.Id;

            if (indicatorInfo.IsFavorite)
            {
                if (!_indicatorStateWatcher.StateFavoriteIndicators.Contains(id))
                {
                    // The new state takes its parameters, levels and series from the entry's model
                    // through the ClientCollectionFunctionType helpers.
                    IndicatorState indicatorState = new IndicatorState
                    {
                        IndicatorInfoId = id,
                        Parameters = ClientCollectionFunctionType.FreeDatabase(indicatorInfo.Model.Properties.Parameters),
                        IndicatorLevels = ClientCollectionFunctionType.ClearSymbol(indicatorInfo.Model.Levels),
                        Series = ClientCollectionFunctionType.FreeComponent(indicatorInfo.Model.SeriesProperties)
                    };

                    _indicatorStateWatcher.StateFavoriteIndicators.Add(indicatorState);
                    IndicatorInfo info = new IndicatorInfo(indicatorState, indicatorInfo.Model);
                    IndicatorInfoVm infoVm = new IndicatorInfoVm(
                        info,
                        DomainEventManager,
                        mInfo => _chartManager.IndicatorsManager.Model.UpdateIndicatorInfo(mInfo, InfoUpdateType.Custom))
                    {
                        IsFavorite = true
                    };

                    infoVm.PropertyChanged += OnPropertyChangedIndicator;
                    favoriteIndicatorsTabVm.Indicators.Add(infoVm);

                    _indicatorStateWatcher.Subscribe(indicatorState, infoVm);

                    // Makes the favorites tab pick its default entry after the addition.
                    FavoriteIndicatorsTabVm.SelectDefaultIndicator();
                }
            }
            else
            {
                IndicatorInfoVm infoVm = favoriteIndicatorsTabVm.Indicators.FirstOrDefault(i => i.Model.Id == id);

                if (infoVm != null)
                {

                    favoriteIndicatorsTabVm.Indicators.Remove(infoVm);

                    _indicatorStateWatcher.Unsubscribe(infoVm);

                    infoVm.PropertyChanged -= OnPropertyChangedIndicator;

                    // Clearing the flag on the matching standard entry raises its IsFavorite
                    // notification when the value changes. That re-enters this method, where the
                    // favorite copy is already gone, so the second pass only touches the state
                    // list and settings.
                    foreach (var standardInfoVm in StandardIndicatorsTabVm.Indicators)
                    {
                        if (standardInfoVm.Model.Id == infoVm.Model.Id)
                        {
                            standardInfoVm.IsFavorite = false;
                            break;
                        }
                    }
                }

                // The saved state is removed whether or not a favorite copy was found in the tab.
                var indicatorState = _indicatorStateWatcher.StateFavoriteIndicators[id];

                if (indicatorState != null)
                    _indicatorStateWatcher.StateFavoriteIndicators.Remove(indicatorState);
            }

            // A new list is stored, so later edits to the watcher's collection are not reflected
            // in the saved value until this runs again.
            _userSettingsProvider.OpenQueue = new List<IndicatorState>(_indicatorStateWatcher.StateFavoriteIndicators);
        }

        /// <summary>
        /// Handles model events for the user tab only; every update type other than Added and
        /// Updated is ignored.
        /// </summary>
        private void ModelOnIndicatorInfoUpdated(object sender, IndicatorInfoUpdatedEventArgs e)
        {
            if (e.Type != InfoUpdateType.Added && e.Type != InfoUpdateType.Updated)
                return;

            IndicatorsTabViewModel tabViewModel = UserIndicatorsTabVm;

            var info = e.Info;
            bool isNeedSelect = false;

            // SingleOrDefault requires ids in the user tab to be unique; two entries with the same
            // id would throw here.
            var oldInfo = tabViewModel.Indicators.SingleOrDefault(i => i.Model.Id == info.Id);
            if (oldInfo != null)
            {
                oldInfo.PropertyChanged -= OnPropertyChangedIndicator;
                // Remembers whether the replaced entry was selected, so its replacement can take
                // over that selection.
                isNeedSelect = oldInfo == tabViewModel.SelectedIndicator;

                tabViewModel.Indicators.Remove(oldInfo);
                _chartManager.IndicatorsManager.Indicators.Remove(oldInfo);

                // The old entry is detached and removed at once, but disposed only about 500 ms
                // later through a delayed continuation queued on the current dispatcher.
                Dispatcher.CurrentDispatcher.BeginInvoke(
                                new Action(() => Task.Delay(500).ContinueWith(task => oldInfo.Dispose())));
            }

            if (e.Type == InfoUpdateType.Added)
            {
                var infoVm = new IndicatorInfoVm(info, DomainEventManager, info1 => _chartManager.IndicatorsManager.Model.UpdateIndicatorInfo(info1, InfoUpdateType.Custom));
                infoVm.PropertyChanged += OnPropertyChangedIndicator;

                tabViewModel.Indicators.Add(infoVm);

                if (isNeedSelect)
                    tabViewModel.SelectedIndicator = infoVm;

                // The first added indicator seen before any user tab pick switches the tab index
                // to 1 and selects it. Setting _isChangedByUser first makes this happen only once.
                if (!_isChangedByUser)
                {
                    _isChangedByUser = true;
                    SelectedIndicatorTabIndex = 1;
                    tabViewModel.SelectedIndicator = infoVm;
                }
            }
        }

        /// <summary>
        /// Deleting is allowed only on the user tab, with a selected entry that has a model, and
        /// when no started indicator has that model's id. Example: if one started indicator shares
        /// the id, Count is 1 and the command is disabled.
        /// </summary>
        private bool RemoveUserIndicatorCanExecute()
        {
            return UserIndicatorsTabVm != null && SelectedIndicatorsTabVm == UserIndicatorsTabVm && UserIndicatorsTabVm.SelectedIndicator != null &&
                UserIndicatorsTabVm.SelectedIndicator.Model != null &&
                   StartedIndicators.Count(startedInd => startedInd.Id == UserIndicatorsTabVm.SelectedIndicator.Model.Id) == 0;
        }

        private void RemoveUserIndicatorExecute()
        {
           DomainEventManager.SearchStream<SoundRequestedEvent>(new SoundRequestedEvent(SoundsUser.Indicators));
            string indicatorName = UserIndicatorsTabVm.SelectedIndicator.Header;

            string pluginName;
            // When IsCustomIndicatorLaunched reports the indicator, only an error naming it and
            // pluginName is shown and nothing is deleted.
            if (ProgramManagementContext.IsCustomIndicatorLaunched(UserIndicatorsTabVm.SelectedIndicator.Id, out pluginName))
            {
                string message = string.Format(Resources.IndicatorsViewModel_IndicatorLaunched_DeleteDialog_Message, indicatorName, pluginName);
                SolutionOptionsClientScope.ClearSymbol(message, MessageType.Error, false).OpenQueue();
            }
            else
            {
                string message = string.Format(Resources.IndicatorsViewModel_CustomIndicator_DeleteDialog_Message, indicatorName);
                PaneSetClientScope yesNoDialog = SolutionOptionsClientScope.ClearSymbol(message, MessageType.Question, false);
                yesNoDialog.DetachActivity = true;
                yesNoDialog.InsertDatabase = Resources.Dialog_Btn_Delete1;

                bool? result = yesNoDialog.OpenQueue();

                // Continues only on an explicit true; a false or null dialog result cancels.
                if (!result.GetValueOrDefault() || !result.HasValue)
                    return;

                // Clearing the favorite flag first makes the IsFavorite handler drop the favorite
                // copy and its saved state before the entry disappears.
                UserIndicatorsTabVm.SelectedIndicator.IsFavorite = false;

                var infoToRemove = UserIndicatorsTabVm.SelectedIndicator;

                // The matches are copied with ToArray because StopIndicator changes the started
                // collection while the loop runs.
                var indicatorVms = StartedIndicators.Where(i => i.Model.Id == infoToRemove.Model.Id).ToArray();

               foreach (var indicatorVm in indicatorVms)
                {
                    StopIndicator(indicatorVm);
                    indicatorVm.Dispose();
                }

                // The selection is cleared before the entry is removed from the tab, then the
                // model entry is removed and the view model disposed.
                UserIndicatorsTabVm.SelectedIndicator = null;
                UserIndicatorsTabVm.Indicators.Remove(infoToRemove);
                _indicatorsVmManager.Model.RemoveIndicatorInfo(infoToRemove.Model);
                infoToRemove.Dispose();
            }
        }

        /// <summary>
        /// Starts a catalog indicator on the active chart. It warns when no chart exists and
        /// returns silently when the chart has no instrument.
        /// </summary>
        private void StartIndicator(IndicatorInfoVm indicatorInfo)
        {
            if (_chartManager.ActiveChart == null)
            {
                string message = Resources.IndicatorsViewModel_Messages_CreateChartForIndicators;
                SolutionOptionsClientScope.ClearSymbol(message, MessageType.Warning, false).OpenQueue();
                return;
            }

            if (DomainEntity.AreEqual(_chartManager.ActiveChart.ChartModel.Instrument, null))
            {
                return;
            }

            // A user indicator whose id is no longer found by the repository's FindAll is reported
            // and removed from the model instead of being started.
            if (!indicatorInfo.IsStandard && _programManagementRepository.FindAll().All(i => i.Id != indicatorInfo.Model.Id))
            {                
                var message = String.Format(Resources.ProgramManagement_Deleted_Indicator_Info, indicatorInfo.Header);
                SolutionOptionsClientScope.ClearSymbol(message, MessageType.Warning, false).OpenQueue();
                _indicatorsVmManager.Model.RemoveIndicatorInfo(indicatorInfo.Model);
                return;
            }
            _chartManager.ActiveChart.AddIndicator(indicatorInfo.Model.Id, Guid.Empty, true);
            OnPropertyChanged("IsAnyStartedIndicators");
        }

        /// <summary>
        /// Removes a started indicator from the active chart's model and writes a log entry with
        /// its header, the instrument name (empty without an instrument) and the chart period.
        /// </summary>
        private void StopIndicator(IndicatorVm indicatorVm)
        {
            if (indicatorVm == null)
                return;

            _chartManager.ActiveChart.ChartModel.RemoveIndicator(indicatorVm.IndicatorModel);

            var chart = _chartManager.ActiveChart;

            string symbol = DomainEntity.AreEqual(chart.ChartModel.Instrument, null) ? "" : chart.ChartModel.Instrument.Name;
            Log(LogEvent.ShowingIndicator,
                indicatorVm.Header,
                symbol,
                chart.ChartModel.Period);

            // Falls back to the default selection only when neither the started list nor the
            // current tab still holds the selected items.
            if (!StartedIndicators.Contains(SelectedIndicator) && !SelectedIndicatorsTabVm.Indicators.Contains(SelectedIndicatorInfo))
                SelectDefaultIndicator();

            OnPropertyChanged("IsAnyStartedIndicators");
        }

        /// <summary>
        /// Shared by catalog entries and favorite copies; only IsFavorite changes are acted on.
        /// </summary>
        private void OnPropertyChangedIndicator(object sender, PropertyChangedEventArgs e)
        {
            var indicatorInfo = (IndicatorInfoVm)sender;

            if (e.PropertyName == "IsFavorite")
            {
                IndicatorOnIsFavoriteChanged(indicatorInfo);
            }
        }

        /// <summary>
        /// StartedIndicators is re-announced with _isInternalUpdate set, so selection updates
        /// caused by the rebinding are not written back to the chart or taken as user picks.
        /// </summary>
        private void OnStartedIndicatorsChanged()
        {
            _isInternalUpdate = true;

            OnPropertyChanged("StartedIndicators");

            _isInternalUpdate = false;
        }

        /// <summary>
        /// Set once the user picks something in a tab, or once ModelOnIndicatorInfoUpdated has
        /// auto-selected an added indicator. After that, added user indicators are no longer
        /// auto-selected.
        /// </summary>
        private bool _isChangedByUser;

        /// <summary>
        /// A user pick in a tab replaces the details view. When the pick is not null it also clears
        /// the started selection, which clears it on the chart too.
        /// </summary>
        private void OnPropertyChangedIndicatorsTabVm(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedIndicator")
            {
                if (_isInternalUpdate)
                    return;

                _isChangedByUser = true;
                var indicatorsTabViewModel = sender as IndicatorsTabViewModel;
                if (indicatorsTabViewModel != null)
                {
                    var indicatorInfo = indicatorsTabViewModel.SelectedIndicator;
                    SelectedIndicatorInfo = indicatorInfo;
                   if (indicatorInfo != null)
                        SelectedIndicator = null;
                }
            }
        }

        /// <summary>
        /// Re-subscribes only when ActiveChart changes to a different chart object.
        /// </summary>
        private void OnPropertyChangedChartManager(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActiveChart")
            {
                if (_chartManager.ActiveChart != _currentChart)
                    SetCurrentChart();
            }
        }

        /// <summary>
        /// Moves the PropertyChanged and Indicators.CollectionChanged handlers from the previous
        /// chart to the new one (which may be null), then picks a selection for it.
        /// </summary>
        private void SetCurrentChart()
        {
            if (_currentChart != null)
            {
                _currentChart.PropertyChanged -= CurrentChartOnPropertyChanged;
                _currentChart.Indicators.CollectionChanged -= IndicatorsCollectionChanged;
            }

            _currentChart = _chartManager.ActiveChart;

            if (_currentChart != null)
            {
                _currentChart.PropertyChanged += CurrentChartOnPropertyChanged;
                _currentChart.Indicators.CollectionChanged += IndicatorsCollectionChanged;
            }

            SelectExpectedIndicator();
        }

        /// <summary>
        /// With no chart the default is chosen; otherwise the chart's own selected indicator is
        /// preferred by SelectSavedIndicator.
        /// </summary>
        private void SelectExpectedIndicator()
        {
            OnStartedIndicatorsChanged();

            if (_currentChart == null)
            {
                SelectDefaultIndicator();
                return;
            }

            SelectSavedIndicator();
        }

        /// <summary>
        /// Reacts to indicators added to the current chart. Each new item is selected in turn, so
        /// after a batch the last item added is selected.
        /// </summary>
        private void IndicatorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                int countOfNewInners = 0;
                // The items must be IndicatorVm; any other type in NewItems fails the cast.
                foreach (IndicatorVm newItem in e.NewItems)
                {
                    var indicatorModel = newItem.IndicatorModel;
                    if (indicatorModel.IsInnerIndicator)
                        countOfNewInners++;

                    // When the favorites tab is active, an added indicator with a saved favorite
                    // state gets that state's settings applied, and its section id is stored back
                    // into the state first.
                    if (SelectedIndicatorsTabVm == FavoriteIndicatorsTabVm)
                    {
                        if (_indicatorStateWatcher.StateFavoriteIndicators.Contains(indicatorModel.Info.Id))
                        {
                            _indicatorStateWatcher.StateFavoriteIndicators[indicatorModel.Info.Id].IndicatorSectionId = indicatorModel.SectionId;
                            ((IStateful<IndicatorState>)indicatorModel).SetState(_indicatorStateWatcher.StateFavoriteIndicators[indicatorModel.Info.Id]);

                            newItem.SetData();
                        }
                    }
                    SelectedIndicator = newItem;
                }

                // StartedIndicators is re-announced only when inner indicators were among the
                // added items.
                if (countOfNewInners > 0)
                    OnStartedIndicatorsChanged();               
            }
        }

        /// <summary>
        /// Mirrors the chart's selected indicator into SelectedIndicator. The equality check in
        /// that setter stops the value from bouncing back to the chart.
        /// </summary>
        private void CurrentChartOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedIndicator")
            {
                SelectedIndicator = ((IChartViewModel)sender).SelectedIndicator;
                OnPropertyChanged("IsAnyStartedIndicators");
            }
        }

        /// <summary>
        /// Requires an active chart; the chart's own selection is used when it has one.
        /// </summary>
        private void SelectSavedIndicator()
        {
            if (_chartManager.ActiveChart.SelectedIndicator != null)
            {
                SelectedIndicator = _chartManager.ActiveChart.SelectedIndicator;
                return;
            }

            SelectDefaultIndicator();
        }

        /// <summary>
        /// Prefers the first started indicator. Without one it clears SelectedIndicator and lets a
        /// non-empty current tab restore its own selection, or clears the details view when there
        /// is no tab or it is empty.
        /// </summary>
        private void SelectDefaultIndicator()
        {
            if (StartedIndicators != null && StartedIndicators.Count > 0)
                SelectedIndicator = StartedIndicators[0];
            else
            {
                SelectedIndicator = null;
                if (SelectedIndicatorsTabVm != null && SelectedIndicatorsTabVm.Indicators.Count > 0)
                    SelectedIndicatorsTabVm.RestoreSelectedIndicator(false);
                else
                    SelectedIndicatorInfo = null;
            }
        }

        /// <summary>
        /// Detaches from the model, the active chart, all three tabs and their entries, the started
        /// indicators and the chart manager. It also disposes the tabs and the state watcher before
        /// the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            _indicatorsVmManager.Model.IndicatorInfoUpdated -= ModelOnIndicatorInfoUpdated;

            if (_chartManager.ActiveChart != null)
                _chartManager.ActiveChart.PropertyChanged -= CurrentChartOnPropertyChanged;

            var indicatorsTabViewModels = new[] { StandardIndicatorsTabVm, UserIndicatorsTabVm, FavoriteIndicatorsTabVm };

            foreach (var indicatorsTabViewModel in indicatorsTabViewModels)
            {
                indicatorsTabViewModel.PropertyChanged -= OnPropertyChangedIndicatorsTabVm;

                foreach (var indicatorInfo in indicatorsTabViewModel.Indicators)
                    indicatorInfo.PropertyChanged -= OnPropertyChangedIndicator;

                indicatorsTabViewModel.Dispose();
            }

            if (StartedIndicators != null)
            {
                foreach (var startedIndicator in StartedIndicators)
                {
                    startedIndicator.PropertyChanged -= OnPropertyChangedIndicator;
                }
            }

            _indicatorStateWatcher.Dispose();

            var notifyPropertyChanged = _chartManager as INotifyPropertyChanged;
            if (notifyPropertyChanged != null)
                notifyPropertyChanged.PropertyChanged -= OnPropertyChangedChartManager;

            base.OnDispose();
        }

        private ViewDockPosition _dockPosition;

        public ViewDockPosition DockPosition
        {
            get { return _dockPosition; }

            set
            {
                if (_dockPosition == value)
                    return;

                _dockPosition = value;
                OnPropertyChanged("DockPosition");
            }
        }
    }
}

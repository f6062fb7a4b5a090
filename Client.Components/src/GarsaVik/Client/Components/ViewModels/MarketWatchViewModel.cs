/*
 * Keeps the market-watch list's price signals in step with the notifications manager, and gives
 * commands to open charts and to create, edit or delete signals. Signals are loaded from the
 * manager into SignalsCollection as view models, and domain events about created and removed
 * signals and account changes keep that list up to date. A single modeless editor window is shown
 * per session; while _signalWindow and _signalHelper are set, create and edit commands are
 * blocked. When the editor closes, the manager is asked to create a new signal. The
 * SignalCreatedEvent that follows adds it and, when editing, removes the signal being replaced.
 * The list is capped at ten signals through CanCreateSignal.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Client.Contracts;
using Common.UI;
using Model;
using Model.Client;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.Components.Views.Popups;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Signals;
using GarsaVik.Common.NormeRix.NormeRix;
using GarsaVik.Common.UI.Windows;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Signals;
using GarsaVik.Model.Trade;
using PageHelper = Client.Components.PageHelper;

namespace GarsaVik.Client.Components.ViewModels
{
    sealed class MarketWatchViewModel : Components.MarketAnalysis.MarketWatch.ViewModels.BaseMarketWatchViewModel
    {
        /// <summary>
        /// Built on first access of NewChartCommand, so the chart command is created only when the
        /// view binds to it.
        /// </summary>
        private readonly Lazy<ICommand> _newChartCommand;

        private Lazy<ICommand> _createSignalCommand;
        private Lazy<ICommand> _deleteSignalCommand;
        /// <summary>
        /// Backs IsSignalsGridVisible, which SignalVmGridVisible sets to true whenever at least one
        /// signal is listed.
        /// </summary>
        private bool _isSignalsGridVisible;
        /// <summary>
        /// False once ten or more signals are listed; CreateSignal then shows a warning instead of
        /// opening the editor.
        /// </summary>
        private bool _canCreateSignal;

        private ObservableCollection<SignalVm> _signalsCollection;
        private readonly IFactorySignalVm _factorySignalVm;
        /// <summary>
        /// Non-null only while an editor window is open; it is cleared in the finally block of
        /// OnSignalWindowClosed.
        /// </summary>
        private BaseWindow _signalWindow;

        /// <summary>
        /// Editor state shared between ShowSignalEditor, which fills it, and OnSignalWindowClosed,
        /// which reads the user's choices and then disposes it.
        /// </summary>
        private PageHelper _signalHelper;
        /// <summary>
        /// The signal being edited, or null when the open editor creates a new one; ReplaceSignal
        /// uses it to remove the old signal once the new one arrives.
        /// </summary>
        private SignalVm _signalToEdid;
        /// <summary>
        /// Id of the instrument from the last InstrumentActivateEvent; it takes priority over the
        /// clicked symbol when a new signal is pre-filled.
        /// </summary>
        private Guid? _defaultSymbolId;
        private readonly AccountOptions _accountOptions;
        private readonly UserActionLogger _userActionLogger;
        private readonly IChartViewManager _chartViewManager;
        private readonly UserSettings _userSettings;
        private readonly NotificationsManager _notificationsManager;
        private IMefHost _mefHost;

        /// <summary>
        /// The base constructor runs before this body, then both signal commands are created and
        /// the current account's signals are loaded straight away.
        /// </summary>
        public MarketWatchViewModel(IMarkets markets, IInstrumentsVm instruments, SubscribeOptions subscribeOptions, IMefHost mefHost, NotificationsManager notificationsManager, IFactorySignalVm factorySignalVm, AccountOptions accountOptions, UserActionLogger userActionLogger, IChartViewManager chartViewManager, UserSettings userSettings) : base(markets, instruments, subscribeOptions)
        {
            _newChartCommand = new Lazy<ICommand>(CreateNewCommand);

            CreateSignalCommand = new TypedCommand<InstrumentVm>(CreateSignal, CreateSignalCanExecute);
            DeleteSignalCommand = new TypedCommand<SignalVm>(OnDeleteSignal, CanDeleteSignal);
            _factorySignalVm = factorySignalVm;
            MefHost = mefHost;
            _accountOptions = accountOptions;
            _userActionLogger = userActionLogger;
            _chartViewManager = chartViewManager;
            _userSettings = userSettings;
            _notificationsManager = notificationsManager;
            // Needs _factorySignalVm and _notificationsManager assigned first, because LoadSignals
            // builds view models through the factory.
            LoadSignals(_notificationsManager.Signals);
        }

        private IMefHost MefHost
        {
            get { return _mefHost; }
            set { _mefHost = value; }
        }

        public ICommand NewChartCommand
        {
            get
            {
                return _newChartCommand.Value;
            }
        }

        private bool IsSelectAccount
        {
            get { return _accountOptions != null && _accountOptions.HasCurrentAccount; }
        }

        public bool IsSignalsGridVisible
        {
            get { return _isSignalsGridVisible; }
            set
            {
                _isSignalsGridVisible = value;
                OnPropertyChanged("IsSignalsGridVisible");
            }
        }

        public ObservableCollection<SignalVm> SignalsCollection
        {
            get { return _signalsCollection; }
            private set
            {
                _signalsCollection = value;
                OnPropertyChanged("SignalsCollection");
            }
        }

        public bool CanCreateSignal
        {
            get
            {
                return _canCreateSignal;
            }
            set
            {
                _canCreateSignal = value;
                OnPropertyChanged("CanCreateSignal");
            }
        }

        public ICommand CreateSignalCommand
        {
            get { return _createSignalCommand.Value; }
            set
            {
                // The setter wraps the given command in an already-known Lazy, so the getter only
                // returns what was set.
                _createSignalCommand = new Lazy<ICommand>(() => value);
                OnPropertyChanged("CreateSignalCommand");
            }
        }

        public ICommand DeleteSignalCommand
        {
            get { return _deleteSignalCommand.Value; }
            set
            {
                _deleteSignalCommand = new Lazy<ICommand>(() => value);
            }
        }

        #region Methods

        /// <summary>
        /// Detaches the collection handler and disposes every signal view model, but leaves them in
        /// the collection; LoadSignals clears them afterwards. CanCreateSignal is reset to true so
        /// the cap is recomputed later.
        /// </summary>
        private void ReleaseSignals()
        {
            if (SignalsCollection != null)
            {
                SignalsCollection.CollectionChanged -= SignalsCollection_OnCollectionChanged;

                foreach (var signal in _signalsCollection)
                {
                    signal.Dispose();
                }
            }

            CanCreateSignal = true;
        }

        /// <summary>
        /// Rebuilds the list from the given DTOs; an empty sequence leaves an empty list with the
        /// grid hidden.
        /// </summary>
        private void LoadSignals(System.Collections.Generic.IEnumerable<SignalDto> signals)
        {
            ReleaseSignals();

            if (SignalsCollection == null)
                SignalsCollection = new ObservableCollection<SignalVm>();
            else
                SignalsCollection.Clear();

            // Items are added while the collection handler is detached, so they do not pass
            // through SignalsCollection_OnCollectionChanged.
            foreach (SignalDto signal in signals)
            {
                var signalVm = AddSignalVm(signal);
            }

            // Attached only after the loop, so only signals added or removed later have their
            // PropertyChanged subscription managed here.
            SignalsCollection.CollectionChanged += SignalsCollection_OnCollectionChanged;
            // Run once by hand, since the adds above raised no handled notification.
            SignalVmGridVisible();
        }

        /// <summary>
        /// Appends to the end of the list; OnSignalWindowClosed reads the newest signal with Last()
        /// for its log entry.
        /// </summary>
        private SignalVm AddSignalVm(SignalDto signal)
        {
            SignalVm vm = _factorySignalVm.CreateSignalVm(signal);
            SignalsCollection.Add(vm);
            return vm;
        }

        /// <summary>
        /// Removes the view model locally, then asks the manager to delete the signal only when the
        /// manager still lists its id, so a signal the manager no longer holds is not removed
        /// twice. The returned task is not awaited, and the view model is disposed either way.
        /// </summary>
        private void RemoveSignal(SignalVm signalVm)
        {
            bool removed = SignalsCollection.Remove(signalVm);
            var signalIds = _notificationsManager.Signals.Select(signal => signal.Id);
            if (signalIds.Contains(signalVm.Model.Id))
            {
                Task task = _notificationsManager.RemoveSignal(signalVm.Model.Id);
            }

            signalVm.Dispose();
        }

        /// <summary>
        /// Subscribes to each added signal's PropertyChanged and unsubscribes from each removed
        /// one, so completion logging follows list membership; visibility and the cap are then
        /// recomputed.
        /// </summary>
        private void SignalsCollection_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (SignalVm signal in e.OldItems.Cast<SignalVm>())
                {
                    signal.PropertyChanged -= OnSignalPropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (SignalVm signal in e.NewItems.Cast<SignalVm>())
                {
                    signal.PropertyChanged += OnSignalPropertyChanged;
                }
            }

            SignalVmGridVisible();
        }

        /// <summary>
        /// Logs once when a signal's Completed flag turns true; a change back to false is ignored.
        /// </summary>
        private void OnSignalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SignalVm signalVm = sender as SignalVm;
            if (signalVm != null)
            {
                if (e.PropertyName == "Completed")
                {
                    if (signalVm.Completed)
                    {
                        _userActionLogger.Log(LogEvent.UserLogged_MarketAnalysis_SignalCompleted,
                            new object[]
                            {
                                signalVm.InstrumentVm.Symbol,
                                signalVm.Type,
                                signalVm.Condition,
                                signalVm.TargetPrice
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Example: with 9 signals the grid shows and CanCreateSignal is true; adding a tenth makes
        /// it false, and removing one makes it true again.
        /// </summary>
        private void SignalVmGridVisible()
        {
            IsSignalsGridVisible = _signalsCollection.Count != 0;

            if (_signalsCollection.Count >= 10)
            {
                CanCreateSignal = false;
                return;
            }

            CanCreateSignal = true;
        }

        /// <summary>
        /// Runs from CreateSignalCommand; a null symbol falls back to the instrument whose
        /// Model.Name equals the default signal name, and nothing opens if none matches.
        /// </summary>
        private void CreateSignal(InstrumentVm symbol)
        {
            if (CanCreateSignal == false)
            {
                MessageBoxFactory.CreateMessage(Resources.Popups_SignalWarningView_Text, MessageType.Warning, false).ShowDialog();
                return;
            }

            if (symbol == null)
                symbol = Instruments.FirstOrDefault(i => i.Model.Name == SignalSettings.DefaultSignal);


            if (symbol == null)
                return;

            ShowSignalEditor(symbol, null);
        }

        /// <summary>
        /// Opens the editor for a new signal when editableSignal is null, otherwise for an edit. It
        /// does nothing without a current account, since the helper needs to know whether that
        /// account is a demo one.
        /// </summary>
        private void ShowSignalEditor(InstrumentVm symbol, SignalVm editableSignal = null)
        {
            if (_accountOptions.Current == null)
            {
                return;
            }
            // The helper is created through the MEF host and receives the instrument list and a
            // demo-account flag.
            _signalHelper = _mefHost.AddLast(() =>
                new PageHelper(Instruments, _accountOptions.Current.Category == AccountCategory.Demo)
                );

            _signalToEdid = editableSignal;

            if (_signalToEdid == null)
            {
                InstrumentVm selectedSymbol;
                // Symbol choice for a new signal: the last activated instrument wins even if its
                // id is no longer in the list, which leaves SelectedSymbol unset. Otherwise the
                // given symbol is used, then the instrument whose Description matches the default
                // signal name.
                if (_defaultSymbolId.HasValue)
                    selectedSymbol = InstrumentsVm.Instruments.FirstOrDefault(i => i.Id == _defaultSymbolId);
                else
                    selectedSymbol = symbol ?? InstrumentsVm.Instruments.FirstOrDefault(i => i.Description == SignalSettings.DefaultSignal);

                if (selectedSymbol != null)
                    _signalHelper.SelectedSymbol = selectedSymbol;
                // Defaults for a new signal: popup type, timeout 10, one repetition, Asking
                // condition, no sound, the account's user name as e-mail and a phone field with
                // only the country prefix.
                _signalHelper.SelectedType = NotificationType.Popup;
                _signalHelper.SelectedTimeout = 10;
                _signalHelper.SelectedMaximumRepetition = 1;
                _signalHelper.SelectedConditionType = SignalCondition.Asking;
                _signalHelper.SelectedSoundType = SoundType.None;
                _signalHelper.SmsPhone = "+7";
                _signalHelper.Email = _userSettings.UserName;
            }
            else
            {
                // For an edit, the symbol, condition and target price are copied from the existing
                // signal, and IsEdit marks the helper.
                _signalHelper.SelectedSymbol = _signalToEdid.InstrumentVm;
                _signalHelper.SelectedConditionType = _signalToEdid.Model.Condition;
                _signalHelper.Value = (double)_signalToEdid.Model.TargetPrice;
                _signalHelper.IsEdit = true;

                // The DTO subtype decides the notification type and which fields are copied;
                // popup, e-mail and SMS are checked in that order, and any other subtype keeps
                // only the common fields.
                var popupSignal = _signalToEdid.Model as PopupSignalDto;
                if (popupSignal != null)
                {
                    _signalHelper.SelectedType = NotificationType.Popup;
                    _signalHelper.SelectedTimeout = popupSignal.Interval;
                    _signalHelper.SelectedMaximumRepetition = popupSignal.MaxRepeats;
                    _signalHelper.SelectedSoundType = popupSignal.Sound;
                    _signalHelper.Email = _userSettings.UserName;
                }
                else
                {
                    var emailSignal = _signalToEdid.Model as EmailSignalDto;
                    if (emailSignal != null)
                    {
                        _signalHelper.SelectedType = NotificationType.Email;
                        _signalHelper.Email = emailSignal.Email;
                        _signalHelper.EmailMessage = emailSignal.Message;
                        // E-mail signals have no timeout or repetition of their own, so fixed
                        // values are set for the form.
                        _signalHelper.SelectedMaximumRepetition = 1;
                        _signalHelper.SelectedTimeout = 10;
                    }
                    else
                    {
                        var smsSignal = _signalToEdid.Model as SmsSignalDto;
                        if (smsSignal != null)
                        {
                            _signalHelper.SelectedType = NotificationType.Sms;
                            _signalHelper.SmsPhone = smsSignal.Phone;
                            _signalHelper.SmsMessage = smsSignal.Message;
                            _signalHelper.SelectedMaximumRepetition = 1;
                        }
                    }
                }
            }

            // The window is shown modeless, and the save is handled in OnSignalWindowClosed. While
            // _signalWindow is set, CreateSignalCanExecute and OpenSignalEditor do not open a second
            // editor.
            var control = new SignalEditorView(_signalHelper);
            BaseWindowWrapper baseWindowWrapper = new BaseWindowWrapper
            {
                Content = control,
                Title = Resources.Popups_SignalEditor_Title
            };

            // Owned by the main window so it stays above it, with a fixed 275 by 530 size.
            _signalWindow = new BaseWindow
            {
                Content = baseWindowWrapper,
                Height = 530,
                Width = 275,
                Owner = System.Windows.Application.Current.MainWindow
            };

            _signalWindow.Closed += OnSignalWindowClosed;
            _signalWindow.Show();
        }

        /// <summary>
        /// async void because it is an event handler; the finally block always frees the helper and
        /// clears _signalWindow, so a new editor can open even after a cancel, a warning or a
        /// failed create.
        /// </summary>
        private async void OnSignalWindowClosed(object sender, EventArgs e)
        {
            try
            {
                bool result = ((BaseWindow)sender).Result;
                // A cancelled dialog drops the edit target so CanDeleteSignal allows deleting that
                // signal again.
                if (result == false)
                {
                    _signalToEdid = null;
                    return;
                }

                // A signal that completed while its editor was open is not changed; the user is
                // warned instead.
                if (_signalToEdid != null && _signalToEdid.Completed)
                {
                    MessageBoxFactory.CreateMessage(Resources.MarketWatchView_MessageWarning_CompetedSignalModiy, MessageType.Warning, false).ShowDialog();
                    return;
                }

                LogEvent logMessage = _signalToEdid == null ? LogEvent.UserLogged_MarketAnalysis_SignalCreated : LogEvent.UserLogged_MarketAnalysis_SignalEdited;
                SignalDto signal = null;

                // An edit also creates a brand-new signal through the manager; the old one is
                // removed in ReplaceSignal when SignalCreatedEvent arrives with _signalToEdid
                // still set.
                switch (_signalHelper.SelectedType)
                {
                    case NotificationType.Popup:
                        signal = await _notificationsManager.CreatePopup(
                                                              _signalHelper.SelectedSymbol.Id,
                                                              _signalHelper.SelectedConditionType,
                                                              _signalHelper.Value,
                                                              _signalHelper.SelectedSoundType,
                                                              _signalHelper.SelectedTimeout,
                                                              _signalHelper.SelectedMaximumRepetition);
                        break;
                    case NotificationType.Email:
                        signal = await _notificationsManager.CreateEmail(
                                                              _signalHelper.SelectedSymbol.Id,
                                                              _signalHelper.SelectedConditionType,
                                                              _signalHelper.Value,
                                                              _signalHelper.EmailMessage,
                                                              _signalHelper.Email);
                        break;
                    case NotificationType.Sms:
                        signal = await _notificationsManager.CreateSms(
                                                            _signalHelper.SelectedSymbol.Id,
                                                            _signalHelper.SelectedConditionType,
                                                            _signalHelper.Value,
                                                            _signalHelper.SmsMessage,
                                                            _signalHelper.SmsPhone);
                        break;
                }

                // The symbol comes from the returned DTO, while type, condition and price come
                // from the last item in the list, where AddSignalVm appends.
                var symbol = InstrumentsVm.GetInstrumentVm(signal.InstrumentId).Symbol;
                var instance = SignalsCollection.Last();

                _userActionLogger.Log(logMessage, new object[] { symbol, instance.Type, instance.Condition, instance.TargetPrice });
            }
            finally
            {
                _signalHelper.Dispose();
                _signalWindow = null;
                _signalHelper = null;
            }
        }

        /// <summary>
        /// Adds the new view model before removing the old one, so during an edit the list never
        /// drops below its current size; _signalToEdid is cleared only when a replacement took
        /// place.
        /// </summary>
        private void ReplaceSignal(SignalDto signal, SignalVm deleting = null)
        {
            var signalVm = AddSignalVm(signal);

            if (deleting != null)
            {
                RemoveSignal(deleting);
                _signalToEdid = null;
            }
        }

        /// <summary>
        /// Disabled without a current account, and for the signal that is open in the editor.
        /// </summary>
        private bool CanDeleteSignal(SignalVm signal)
        {
            if (_accountOptions == null || _accountOptions.Current == null)
                return false;

            return _signalToEdid == null || _signalToEdid != signal;
        }

        /// <summary>
        /// Completed signals are removed without asking; pending ones need confirmation, and a
        /// closed or declined dialog (null or false) cancels.
        /// </summary>
        private void OnDeleteSignal(SignalVm signal)
        {
            if (signal.Completed == false)
            {
                string message = string.Format(Resources.MarketWatchViewModel_Signals_DeleteConfirmation, signal.Type, signal.InstrumentVm.Symbol, signal.Condition, signal.TargetPrice);
                var messageBox = MessageBoxFactory.CreateMessage(message, MessageType.Warning, false);
                messageBox.DetachActivity = true;
                bool? result = messageBox.ShowDialog();
                if (!result.HasValue || !result.Value)
                    return;

                // A pending signal without a model cannot be removed; the error is shown and
                // logged and the list is left unchanged.
                if (signal.Model == null)
                {
                    MessageBoxFactory.CreateMessage(ErrorMessages.SignalRemoveError, MessageType.Error, false).ShowDialog();
                    _userActionLogger.Log(LogEvent.UserLogged_MarketAnalysis_SignalDeleteErrored, new object[0]);
                    return;
                }
            }

            _userActionLogger.Log(LogEvent.UserLogged_MarketAnalysis_SignalRemoved,
                new object[] { signal.InstrumentVm.Symbol, signal.Type, signal.Condition, signal.TargetPrice });

            RemoveSignal(signal);
        }

        /// <summary>
        /// Called by the view with the row's data context; anything that is not a SignalVm opens
        /// the editor for a new signal with no preset symbol. Completed signals cannot be edited,
        /// and nothing opens while an editor is already shown.
        /// </summary>
        public void OpenSignalEditor(object dataContext)
        {
            var item = dataContext as SignalVm;
            if (item != null)
            {
                if (item.Completed)
                    return;
            }

            if (_signalWindow == null)
            {
                ShowSignalEditor(null, item);
            }
        }

        /// <summary>
        /// Subscribes to the same five events that UnsubscribeFromEvents removes, so the pair must
        /// be kept in step when events are added.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            DomainEventManager.Subscribe<AccountSelectedEvent>(OnAccountSelected);
            DomainEventManager.Subscribe<SignalCreatedEvent>(OnSignalCreated);
            DomainEventManager.Subscribe<SignalSetupEvent>(OnSignalSetup);
            DomainEventManager.Subscribe<SignalRemovedEvent>(OnSignalRemoved);
            DomainEventManager.Subscribe<InstrumentActivateEvent>(OnInstrumentActivated);
        }

        /// <summary>
        /// Passes the current edit target, so a created signal replaces the edited one, or is
        /// simply added when none is being edited.
        /// </summary>
        private void OnSignalCreated(SignalCreatedEvent value)
        {
            ReplaceSignal(value.Signal, _signalToEdid);
        }

        /// <summary>
        /// Ignores ids that are not in the list, for example signals already removed locally.
        /// </summary>
        private void OnSignalRemoved(SignalRemovedEvent value)
        {
            var signal = SignalsCollection.FirstOrDefault(i => i.Model.Id == value.SignalId);
            if (signal == null)
                return;

            RemoveSignal(signal);
        }

        protected override void UnsubscribeFromEvents()
        {
            DomainEventManager.Unsubscribe<AccountSelectedEvent>(OnAccountSelected);
            DomainEventManager.Unsubscribe<SignalSetupEvent>(OnSignalSetup);
            DomainEventManager.Unsubscribe<InstrumentActivateEvent>(OnInstrumentActivated);
            DomainEventManager.Unsubscribe<SignalCreatedEvent>(OnSignalCreated);
            DomainEventManager.Unsubscribe<SignalRemovedEvent>(OnSignalRemoved);
        }

        /// <summary>
        /// A different account has its own signals, so the whole list is rebuilt from the manager.
        /// </summary>
        private void OnAccountSelected(AccountSelectedEvent value)
        {
            LoadSignals(_notificationsManager.Signals);
        }

        /// <summary>
        /// Brings the open editor to the front instead of opening another one; nothing happens if
        /// none is open.
        /// </summary>
        private void OnSignalSetup(SignalSetupEvent value)
        {
            if (_signalWindow != null)
                _signalWindow.Activate();
        }

        /// <summary>
        /// Stored only; it is read the next time ShowSignalEditor pre-fills a new signal.
        /// </summary>
        private void OnInstrumentActivated(InstrumentActivateEvent instrumentActivateEvent)
        {
            _defaultSymbolId = instrumentActivateEvent.InstrumentId;
        }

        /// <summary>
        /// After the base cleanup, the signal view models are disposed and the collection handler
        /// is detached.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            ReleaseSignals();
        }

        private ICommand CreateNewCommand()
        {
            return new TypedCommand<InstrumentVm>(OpenChart, CanOpenChart);
        }

        /// <summary>
        /// Also used as the chart of states for the create button: it needs a current account and
        /// no open editor.
        /// </summary>
        private bool CreateSignalCanExecute(InstrumentVm symbol)
        {
            return (IsSelectAccount && _signalWindow == null);
        }

        private void OpenChart(InstrumentVm symbol)
        {
            // A null symbol falls back to the instrument whose Symbol equals the default signal
            // name; Single throws unless exactly one instrument matches.
            Guid symbolId = symbol == null
                ? InstrumentsVm.Instruments.Single(i => i.Symbol == SignalSettings.DefaultSignal).Id
                : symbol.Id;

            if (_chartViewManager != null)
                _chartViewManager.OpenChart(symbolId);
        }

        /// <summary>
        /// Charts can open only with a current account and at least one instrument loaded.
        /// </summary>
        private bool CanOpenChart(InstrumentVm instance)
        {
            if (IsSelectAccount)
                return InstrumentsVm.Instruments.Count > 0;
            return false;
        }
        #endregion
    }
}

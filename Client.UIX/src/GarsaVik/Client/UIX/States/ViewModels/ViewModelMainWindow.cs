/*
 * Backs the main terminal window: it tracks connection and login state, sorts the user's trade
 * accounts into groups for the account popup, turns update notices into status bar buttons, and
 * starts and tracks extra copies of the same executable, each marked by a window color. Domain
 * events registered in SubscribeToEvents drive most state changes. The handlers report results
 * through OnPropertyChanged or by publishing further events through DomainEventManager.
 * LaunchCopy, LoadCopies, StartCopyProcess, OnCopyStateChanged and OnCopyProcessExited share the
 * copy bookkeeping: the freeColors pool, the processColors map and the ApplicationInstances
 * counter. The constructor hooks events on the current WPF application and main window, and
 * OnDispose removes those hooks along with the domain event handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Client.Components;
using Client.Contracts;
using Client.ProgramSettings;
using Client.UIX;
using Common.UI;
using GarsaVik.Client.Components.Views.Popups;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.Localization;
using GarsaVik.Client.UIX.Properties;
using GarsaVik.Client.UIX.States.Models;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers;
using GarsaVik.Common.NormeRix.NormeRix;
using GarsaVik.Common.UI.Windows;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using NLog;
using GarsaVikResources = GarsaVik.Client.UIX.ResourcesLocalization.Resources;

namespace GarsaVik.Client.UIX.States.ViewModels {
    /// <summary>
    /// View model bound to the main window. It owns the dispatcher timers it creates, and OnDispose
    /// and StopProgressTimer stop them.
    /// </summary>
    internal sealed class ViewModelMainWindow : ViewModelBase {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Flat list of every popup item that UpdateAccounts builds, in account order.
        /// OnAccountSelected searches it by account id, and HandleMissingAccount and
        /// OnAccountsLoaded fall back to its first entry.
        /// </summary>
        private readonly Collection<PopupAccountItem> popupAccountItems = new Collection<PopupAccountItem>();

        private ConnectionStatus connectionStatus;
        private bool isLogging;
        private int countUser;
        private int applicationInstances;
        private bool selectAccountPopupIsOpen;
        private PopupAccountItem selectedAccount;
        private ObservableCollection<PopupAccountItem> demoAccounts;
        private ObservableCollection<PopupAccountItem> realAccounts;
        private ObservableCollection<PopupAccountItem> ipaAccounts;
        private ObservableCollection<PopupAccountItem> dealerAccounts;
        /// <summary>
        /// Pool of colors that no running copy uses. StartCopyProcess takes a color out when a copy
        /// starts, and the exit and cancel paths put it back and sort the list. Each change is
        /// published as an AvailableColorsChangedEvent, so copies can adopt the pool in
        /// OnCopiesColorsChanged.
        /// </summary>
        private List<AppColor> freeColors = new List<AppColor> {AppColor.Orange, AppColor.Purple, AppColor.Green};
        /// <summary>
        /// Window opened by OnNotificationClicked. OnNotificationUpdate closes it with a true
        /// result and clears the field.
        /// </summary>
        private BaseWindow _notificationWindow;

        private ICommand notificationUpdateCommand;

        private readonly IClientLoginService connectionService;
        private SettingsTabViewModel settingsTabViewModel;

        private readonly ISystemLog eventLogger;
        private readonly IClientTradeProcessor tradeProcessor;

        private ICommand setAccountCommand;
        private ICommand notificationClickedCommand;
        private ICommand colorsChangingCommand;
        private ICommand crashApplicationCommand;
        private DelegateCommand launchApplicationCopy;

        private IChartViewModel chartViewModel;
        private readonly IChartViewManager chartViewManager;
        private bool isNotificationsVisible;
        private Instrument selectedInstrument;
        private readonly IInstrumentsProcessor instrumentsProvider;
        private readonly IWebPageAddresses urlProvider;
        /// <summary>
        /// Callback that displays a built message. ShowServerError, HandleMissingAccount and the
        /// message helpers call it from work items queued on the dispatcher.
        /// </summary>
        private readonly Action<ActivityResolverClientScope> showMessage;
        private bool isStatusBarMinimal;
        private readonly IClientTradeAccountRepository clientTradeAccountRepository;
        private readonly IProgramSettings programSettings;
        /// <summary>
        /// Color and account dialog opened by LaunchCopy. While it is open, OnCopyStateChanged
        /// sends it the current free colors.
        /// </summary>
        private TemplateFactoryClientScope copyDialog;
        /// <summary>
        /// Progress dialog shown after LaunchCopy starts a copy. LaunchCopy's timer drives its
        /// BuildDialog value, and OnCopyStateChanged sets it to 1.
        /// </summary>
        private TemplateFactoryClientScope copyProgressDialog;
        /// <summary>
        /// Single slot shared by the LaunchCopy and LoadCopies timers. StopProgressTimer stops
        /// whichever timer is stored and clears the slot.
        /// </summary>
        private DispatcherTimer progressTimer;
        /// <summary>
        /// Maps a copy's process id to its window color. StartCopyProcess adds entries,
        /// OnCopyStateChanged rewrites them, and OnCopyProcessExited removes them. A Blue entry is
        /// never returned to the free pool.
        /// </summary>
        private readonly Dictionary<int, AppColor> processColors = new Dictionary<int, AppColor>();
        /// <summary>
        /// Saved copies waiting to start. Each entry holds account id, window color, initial data
        /// text and window number offset, in the order LoadCopies reads them. The head entry is the
        /// one loading, and it is removed only when its state message arrives.
        /// </summary>
        private List<Tuple<string, AppColor, string, int>> pendingCopies = new List<Tuple<string, AppColor, string, int>>();
        /// <summary>
        /// Created once in OnAccountsReceived. It requests the system user count every second until
        /// OnDispose stops it.
        /// </summary>
        private DispatcherTimer userCountTimer;
        private bool isCopyLoadingInProgress;
        /// <summary>
        /// Counts the copies LoadCopies has started in the current run. It goes back to 0 when the
        /// saved list is empty.
        /// </summary>
        private int loadingCopyNumber;
        /// <summary>
        /// Process id of the saved copy that is loading now, or 0 when none is. OnApplicationExit
        /// kills this process when the id is not 0.
        /// </summary>
        private int loadingCopyProcessId;
        /// <summary>
        /// Id of the copy whose start took the last free color. When that process exits, the colors
        /// event is published with its flag set to false.
        /// </summary>
        private int mainCopyProcessId;
        private double copyLoadingProgress;
        /// <summary>
        /// Stays true until LoadCopies first runs. While it is true, the launch copy button stays
        /// collapsed.
        /// </summary>
        private bool copiesNotLoaded = true;

        /// <summary>
        /// ProgressStep is 0.14/30, about 0.00467 per 100 ms tick, and SlowProgressStep is half
        /// that, about 0.00233. Starting from 0, the bar passes 0.75 after 161 ticks (about 16 s),
        /// then needs about 103 slower ticks to reach 0.99. There the timer stops, and the bar
        /// waits for the completion message to set it to 1.
        /// </summary>
        private static readonly int ProgressSteps = 30;
        private static readonly double ProgressStep = 0.14/ProgressSteps;
        private static readonly double SlowProgressStep = ProgressStep/2;

        private string version;
        private IEnumerable<UserTradeAccount> userAccounts;
        private ObservableCollection<UpdateNotice> updates;
        private ObservableCollection<FrameworkElement> notifications;

        /// <summary>
        /// The collections and their CollectionChanged hooks are in place before SubscribeToEvents
        /// runs, because the handlers it registers write to those collections.
        /// </summary>
        public ViewModelMainWindow(IEventManager context, IClientLoginService connection,
            ISystemLog eventLog,
            IClientTradeProcessor processor, IChartViewManager chartManager, IInstrumentsProcessor instruments,
            IWebPageAddresses urls, string applicationVersion,
            Action<ActivityResolverClientScope> messageHandler, ConditionAttributeFunctionType repositories,
            IProgramSettings settings) : base(context) {
            Version = applicationVersion;

            connectionService = connection;
            eventLogger = eventLog;
            tradeProcessor = processor;
            chartViewManager = chartManager;
            // Resolved once here. It is exposed through ClientTradeAccountRepository and used by
            // SaveUserAccounts.
            clientTradeAccountRepository = repositories.ShowResource<IClientTradeAccountRepository, ClientAccount>();
            instrumentsProvider = instruments;
            urlProvider = urls;
            showMessage = messageHandler;
            programSettings = settings;
            // Attaches to the chart view model that is active at construction. RegisterIcon is
            // public, so a different chart can take its place later.
            RegisterIcon(chartViewManager.ActiveChartViewModel);
            Updates = new ObservableCollection<UpdateNotice>();
            Updates.CollectionChanged += OnUpdatesChanged;
            Notifications = new ObservableCollection<FrameworkElement>();
            Notifications.CollectionChanged += OnNotificationsChanged;

            DemoAccounts = new ObservableCollection<PopupAccountItem>();
            IpaAccounts = new ObservableCollection<PopupAccountItem>();
            RealAccounts = new ObservableCollection<PopupAccountItem>();
            DealerAccounts = new ObservableCollection<PopupAccountItem>();

            SubscribeToEvents();

            // Counts processes with the same name that also run the same executable file. The
            // current process counts itself, so 1 means no other instance is running. For example,
            // with two other instances running the count is 3, and the event logs 2.
            var sameNameProcesses = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            ApplicationInstances = sameNameProcesses.Count(IsSameExecutable);

            if (ApplicationInstances == 1) {
                eventLogger.WriteEvent(LogEvent.V_300_T_OpenNewTerminal, Version);
            }
            else {
                eventLogger.WriteEvent(LogEvent.V_303_T_OpenNewTerminalsMultiple, ApplicationInstances - 1, Version);
            }

            // Application.Current.MainWindow must already exist when this view model is built.
            // OnDispose removes both hooks.
            Application.Current.MainWindow.SizeChanged += OnMainWindowSizeChanged;
            Application.Current.Exit += OnApplicationExit;
        }

        public bool IsLogging {
            // Returns true only while the connection is also up. A disconnect therefore hides the
            // logging state without clearing the stored flag, and the ConnectionStatus setter
            // raises this property for that reason.
            get { return isLogging && IsConnected; }
            set {
                isLogging = value;
                OnPropertyChanged("IsLogging");
            }
        }

        public bool IsConnected {
            // Every status except Disconnected counts as connected.
            get { return ConnectionStatus != ConnectionStatus.Disconnected; }
        }

        public SettingsTabViewModel SettingsTabViewModel {
            get { return settingsTabViewModel; }
            private set { settingsTabViewModel = value; }
        }

        public string Version {
            get { return version; }
            private set { version = value; }
        }

        public int CountUser {
            get { return countUser; }

            set {
                countUser = value;
                OnPropertyChanged("CountUser");
            }
        }

        public bool ColorsChangingIsEnabled {
            // Always false, so the color scheme toggle stays disabled even though
            // ColorsChangingCommand exists.
            get { return false; }
        }

        public bool CrashApplicationIsEnabled {
            // CrashApplicationCommand is offered as enabled only in single window mode.
            get { return programSettings.SingleWindowMode; }
        }

        public int ApplicationInstances {
            get { return applicationInstances; }
            set {
                applicationInstances = value;
                OnPropertyChanged("ApplicationInstances");
                OnPropertyChanged("LaunchApplicationCopyVisibility");
                // Invoke is needed because this setter may be called off the UI thread, and the
                // command's CanExecute refresh must run on the UI thread.
                Application.Current.Dispatcher.Invoke(RefreshLaunchCopyCommand);
            }
        }

        public ICommand ColorsChangingCommand {
            get { return colorsChangingCommand ?? (colorsChangingCommand = new DelegateCommand(ToggleColorScheme)); }
        }

        public ICommand CrashApplicationCommand {
            get { return crashApplicationCommand ?? (crashApplicationCommand = new DelegateCommand(CrashApplication)); }
        }

        public bool SelectAccountPopupIsOpen {
            get { return selectAccountPopupIsOpen; }
            set {
                selectAccountPopupIsOpen = value;
                OnPropertyChanged("SelectAccountPopupIsOpen");
            }
        }

        public bool IsCopy {
            // Read from the shared MultiWindowSettings instance. It decides whether
            // SubscribeToEvents adds the colors handler, and it hides the launch copy button.
            get { return MultiWindowSettings.Instance.IsCopy; }
        }

        public bool IsCopyLoadingInProgress {
            get { return isCopyLoadingInProgress; }
            set {
                // Besides its own change, the setter raises LaunchApplicationCopyVisibility and
                // IsNotificationsVisible, whose getters read this flag, and also
                // ApplicationInstances.
                isCopyLoadingInProgress = value;
                OnPropertyChanged("IsCopyLoadingInProgress");
                OnPropertyChanged("LaunchApplicationCopyVisibility");
                OnPropertyChanged("ApplicationInstances");
                OnPropertyChanged("IsNotificationsVisible");
            }
        }

        public double CopyLoadingProgress {
            get { return copyLoadingProgress; }
            set {
                copyLoadingProgress = value;
                OnPropertyChanged("CopyLoadingProgress");
            }
        }

        public int LoadingCopyNumber {
            get { return loadingCopyNumber; }
            set {
                loadingCopyNumber = value;
                OnPropertyChanged("LoadingCopyNumber");
            }
        }

        public AppColor IconColor {
            // The window color is stored in the shared MultiWindowSettings, not in this view
            // model.
            get { return MultiWindowSettings.Instance.WindowColor; }
            set {
                MultiWindowSettings.Instance.WindowColor = value;
                OnPropertyChanged("IconColor");
            }
        }

        public bool IsOrangeColorEnable {
            get {
                // A color option is enabled when it is this window's own color or is still in the
                // free pool. For example, if the pool holds only Purple and this window is Orange,
                // Orange and Purple are enabled and Green is not.
                return IconColor == AppColor.Orange || freeColors.Contains(AppColor.Orange);
            }
        }

        public bool IsPurpleColorEnable {
            get {
                return IconColor == AppColor.Purple || freeColors.Contains(AppColor.Purple);
            }
        }

        public bool IsGreenColorEnable {
            get {
                return IconColor == AppColor.Green || freeColors.Contains(AppColor.Green);
            }
        }

        /// <summary>
        /// The button stays hidden until LoadCopies has run at least once and while saved copies
        /// are loading. It is shown only in edit mode, in the first instance rather than a copy,
        /// and while CanLaunchCopy allows another copy.
        /// </summary>
        public Visibility LaunchApplicationCopyVisibility {
            get {
                if (IsCopyLoadingInProgress || copiesNotLoaded) {
                    return Visibility.Collapsed;
                }
                if (programSettings.IsEditMode) {
                    if (IsCopy == false) {
                        if (CanLaunchCopy()) {
                            return Visibility.Visible;
                        }
                    }
                }
                return Visibility.Collapsed;
            }
        }

        public IEnumerable<UserTradeAccount> UserAccounts {
            get { return userAccounts; }
            private set { userAccounts = value; }
        }

        public IClientTradeAccountRepository ClientTradeAccountRepository {
            get { return clientTradeAccountRepository; }
        }

        public PopupAccountItem SelectedAccount {
            get { return selectedAccount; }
            set {
                // Equal values are ignored only when an account is already selected. Assigning
                // null, or assigning while the field is null, always raises the change.
                if (selectedAccount != null) {
                    if (Equals(value, selectedAccount)) {
                        return;
                    }
                }

                selectedAccount = value;
                OnPropertyChanged("SelectedAccount");
            }
        }

        public ObservableCollection<PopupAccountItem> IpaAccounts {
            get { return ipaAccounts; }
            set {
                ipaAccounts = value;
                OnPropertyChanged("IpaAccounts");
            }
        }

        public ObservableCollection<PopupAccountItem> RealAccounts {
            get { return realAccounts; }
            set {
                realAccounts = value;
                OnPropertyChanged("RealAccounts");
            }
        }

        public ObservableCollection<PopupAccountItem> DemoAccounts {
            get { return demoAccounts; }
            set {
                demoAccounts = value;
                OnPropertyChanged("DemoAccounts");
            }
        }

        public ObservableCollection<PopupAccountItem> DealerAccounts {
            get { return dealerAccounts; }
            set {
                dealerAccounts = value;
                OnPropertyChanged("DealerAccounts");
            }
        }

        /// <summary> Notifications collection related to new program updates.</summary>
        public ObservableCollection<UpdateNotice> Updates {
            get { return updates; }
            private set { updates = value; }
        }

        public ObservableCollection<FrameworkElement> Notifications {
            get { return notifications; }
            private set { notifications = value; }
        }

        public ConnectionStatus ConnectionStatus {
            get { return connectionStatus; }
            set {
                connectionStatus = value;
                OnPropertyChanged("ConnectionStatus");
                OnPropertyChanged("IsNotificationsVisible");
                OnPropertyChanged("IsLogging");
            }
        }

        public Instrument SelectedInstrument {
            get { return selectedInstrument; }
            private set {
                // Skips the change when DomainEntity.AreEqual reports the same instrument.
                if (DomainEntity.AreEqual((DomainEntity)selectedInstrument, (DomainEntity)value)) {
                    return;
                }

                selectedInstrument = value;
                OnPropertyChanged("SelectedInstrument");
            }
        }

        public IChartViewModel ChartViewModel {
            get { return chartViewModel; }
            private set {
                // Compares references, so assigning the same chart again raises nothing.
                if (chartViewModel == value) {
                    return;
                }

                chartViewModel = value;
                OnPropertyChanged("ChartViewModel");
            }
        }

        public bool IsNotificationsVisible {
            // && binds before ||. The result is true while a copy loads with a minimal status bar,
            // or whenever at least one notification button exists.
            get { return IsCopyLoadingInProgress && IsStatusBarMinimal || isNotificationsVisible; }
            private set {
                if (isNotificationsVisible == value) {
                    return;
                }

                isNotificationsVisible = value;
                OnPropertyChanged("IsNotificationsVisible");
            }
        }

        public bool IsStatusBarMinimal {
            get { return isStatusBarMinimal; }
            private set {
                if (isStatusBarMinimal == value) {
                    return;
                }

                isStatusBarMinimal = value;
                OnPropertyChanged("IsStatusBarMinimal");
            }
        }

        public ClientTradeService ClientTradeProcessor {
            // Casts through object, so it throws InvalidCastException when the processor is not a
            // ClientTradeService.
            get { return (ClientTradeService)(object)tradeProcessor; }
        }

        private ICommand NotificationClickedCommand {
            get {
                // Each command is created on first read and then reused. All popup items share one
                // SetAccountCommand, and all notification buttons share one
                // NotificationClickedCommand.
                return notificationClickedCommand ??
                       (notificationClickedCommand = new TypedCommand<UpdateNotice>(OnNotificationClicked));
            }
        }

        private ICommand NotificationUpdateCommand {
            get {
                return notificationUpdateCommand ??
                       (notificationUpdateCommand = new TypedCommand<UpdateNotice>(OnNotificationUpdate));
            }
        }

        private ICommand SetAccountCommand {
            get {
                return setAccountCommand ??
                       (setAccountCommand = new TypedCommand<PopupAccountItem>(OnSetAccount));
            }
        }

        public DelegateCommand LaunchApplicationCopy {
            get {
                // CanLaunchCopy gates this command. RefreshLaunchCopyCommand calls SortProcess on
                // it whenever ApplicationInstances changes.
                return launchApplicationCopy ??
                       (launchApplicationCopy = new DelegateCommand(LaunchCopy, CanLaunchCopy));
            }
        }

        private void ToggleColorScheme() {
            // Switches Dark to Light; any other current scheme becomes Dark.
            ThemeManager.SetColorScheme(ThemeManager.CurrentColorScheme == ThemeManager.ColorSchemeName.Dark
                ? ThemeManager.ColorSchemeName.Light
                : ThemeManager.ColorSchemeName.Dark);
        }

        private static void CrashApplication() {
            // Throws a plain Exception on every call.
            throw new Exception("!!!this is a test exception!!!");
        }

        /// <summary>
        /// Each notice event starts a new check against the update service. Only a true result from
        /// IsUpdate adds a notice; null or false add nothing. The critical flag comes from the
        /// event's header, not from the version check. Any exception is logged as a warning and not
        /// rethrown.
        /// </summary>
        private void OnNotificationMessage(UpdateNotificationEvent message) {
            logger.Debug(string.Format("ProcessNotificationMessage message = [{0}]", message.addressHeader));
            try {
                Version notificationVersion;

                string pageUrlToOpenIfButtonClicked = UpdateService.BaseUrl + "notification";
                string altpageUrlToOpenIfButtonClicked = UpdateService.AlternativeUrl + "notification";
                logger.Debug("pageUrlToOpenIfButtonClicked " + pageUrlToOpenIfButtonClicked);
                // Both page addresses are passed by ref, so IsUpdate may replace them. The log
                // line above shows the primary address as it was before the check.
                bool? haveNewVersion = VersionReader.IsUpdate(out notificationVersion, ref pageUrlToOpenIfButtonClicked, ref altpageUrlToOpenIfButtonClicked);
                if (haveNewVersion == true) {
                    logger.Debug("This is new update");
                    Updates.AddIfMissing(new UpdateNotice(CommonHelper.ToDisplayVersion(notificationVersion),
                        message.addressHeader == NotificationUpdate.Critical));
                }
            }
            catch (Exception ex) {
                logger.Warn(string.Format("Can't process update notification [{0}]", ex));
            }
        }

        /// <summary>
        /// Keeps Notifications in step with Updates. Each added notice becomes one status bar
        /// button tagged with that notice. Each removed notice removes the button whose Tag equals
        /// it. First throws when no such button exists, so notice buttons are removed only by
        /// removing the notice from Updates.
        /// </summary>
        private void OnUpdatesChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.NewItems != null) {
                foreach (UpdateNotice note in e.NewItems) {
                    eventLogger.WriteEvent(note.isCritical ? LogEvent.V_304_C_ErrorOccurred : LogEvent.V_305_C_NotificationOccurred);
                    // Only the inner control's style depends on whether the notice is critical;
                    // the button itself always uses GreenAlertButton.
                    var styleId = note.isCritical ? "GreenAlertButton" : "NoAlert";
                    var notificationButton = new AdvancedButton {
                        ContentDefault = new Control {
                            Style = Application.Current.FindResource(styleId) as Style
                        },
                        Tag = note,
                        Height = 28,
                        Width = 28,
                        Margin = new Thickness(2, 0, 0, 0),
                        Command = NotificationClickedCommand,
                        CommandParameter = note,
                        Style = Application.Current.FindResource("GreenAlertButton") as Style,
                        ToolTip = GarsaVikResources.MainWindow_StatusBar_Updates_Tooltip
                    };

                    Notifications.Add(notificationButton);
                }
            }

            if (e.OldItems != null) {
                foreach (var oldItem in e.OldItems) {
                    var note = oldItem;
                    Notifications.Remove(Notifications.First(n => Equals(n.Tag, note)));
                }
            }
        }

        /// <summary>
        /// Shows the notice in a window owned by the main window. The only true result comes from
        /// NotificationUpdateCommand. After it, the connection is disposed if it implements
        /// IDisposable, the restart flag is saved, and the main window closes. Any other result
        /// drops the notice from Updates, which also removes its button through OnUpdatesChanged.
        /// </summary>
        private void OnNotificationClicked(UpdateNotice update) {
            if (update != null) {
                var note = new ServerDetailsItem {
                    UpdateCommand = NotificationUpdateCommand,
                    Version = update.versionText,
                    Uri = urlProvider.News
                };

                object noticeView;
                if (update.isCritical) {
                    noticeView = new NotificationCriticalView(note);
                }
                else {
                    noticeView = new NotificationView(note);
                }

                _notificationWindow = new BaseWindow {
                    Content = new BaseWindowWrapper {
                        Title =
                            update.isCritical
                                ? GarsaVikResources.Popups_NotificationView_Critical_Title
                                : GarsaVikResources.Popups_NotificationView_Title,
                        Content = noticeView
                    },
                    Width = 450,
                    Owner = Application.Current.MainWindow,
                    SizeToContent = SizeToContent.Height
                };

                logger.Info("Opening notification page...");
                if (_notificationWindow.ShowDialog() == true) {
                    logger.Info("Showed");
                    logger.Info("Checking new version...");

                    var disposableConnection = connectionService as IDisposable;
                    if (disposableConnection != null) {
                        disposableConnection.Dispose();
                    }

                    logger.Info("Connection disposed");
                    // Save writes IsRestarting to the settings store before the main window is
                    // closed below.
                    Settings.Default.IsRestarting = true;
                    Settings.Default.Save();
                    PluginMain.versionList = true;
                    logger.Info("Closing main window...");
                    Application.Current.MainWindow.Close();
                    logger.Info("Main window closed");
                    return;
                }

                Updates.Remove(update);
            }
        }

        private void OnNotificationUpdate(object parameter) {
            if (_notificationWindow != null) {
                _notificationWindow.DialogResult = true;
                _notificationWindow.Close();
                _notificationWindow = null;
                logger.Info("Notification window closed");
            }
        }

        /// <summary>
        /// Materializes the input once, because the list is counted, stored and then enumerated.
        /// All four collections and the flat list are cleared first, so accounts from an earlier
        /// call do not remain. Each item carries itself as CommandParameter, so SetAccountCommand
        /// receives the item that was clicked.
        /// </summary>
        private void UpdateAccounts(IEnumerable<UserTradeAccount> accounts) {
            var accountList = accounts as IList<UserTradeAccount> ?? accounts.ToList();
            UserAccounts = accountList;

            if (accountList.Count > 0) {
                logger.Info("Processing '{0}' accounts...", accountList.Count);
            }
            else {
                logger.Warn("No trade accounts provided!");
            }

            DemoAccounts.Clear();
            IpaAccounts.Clear();
            RealAccounts.Clear();
            DealerAccounts.Clear();
            popupAccountItems.Clear();

            foreach (var tradeAccount in accountList) {
                var collection = GetAccountCollection(tradeAccount);
                var item = new PopupAccountItem(tradeAccount.ID, tradeAccount.Number, tradeAccount.Category,
                    tradeAccount.IsDealer) {Command = SetAccountCommand};
                item.CommandParameter = item;
                collection.Add(item);
                popupAccountItems.Add(item);
            }
        }

        /// <summary>
        /// The dealer flag takes precedence over category, so a dealer's demo account goes to
        /// DealerAccounts. Any category other than Demo, IPA or Real throws, which stops
        /// UpdateAccounts partway with the collections only partly filled.
        /// </summary>
        private ObservableCollection<PopupAccountItem> GetAccountCollection(UserTradeAccount account) {
            if (account.IsDealer) {
                return DealerAccounts;
            }

            switch (account.Category) {
                case AccountCategory.Demo:
                    return DemoAccounts;
                case AccountCategory.IPA:
                    return IpaAccounts;
                case AccountCategory.Real:
                    return RealAccounts;
                default:
                    throw new ArgumentOutOfRangeException("Unknown account category : " + account.Category);
            }
        }

        /// <summary>
        /// Popup clicks go through SelectAccount without force, so choosing the current account
        /// only closes the popup.
        /// </summary>
        private void OnSetAccount(PopupAccountItem account) {
            SelectAccount(account.Id);
        }

        /// <summary>
        /// Starts the first saved copy in the list and animates CopyLoadingProgress while it loads.
        /// The list reference itself is stored. OnCopyStateChanged removes the head entry and calls
        /// back here through LoadNextCopy. An empty list ends the run by resetting
        /// LoadingCopyNumber to 0 and clearing the loading flag. For example, three entries start
        /// copies numbered 1, 2 and 3 in turn, and the fourth call sees an empty list.
        /// </summary>
        public void LoadCopies(List<Tuple<string, AppColor, string, int>> copies) {
            // Cleared on every call, even for an empty list, so the launch button can appear
            // afterward.
            copiesNotLoaded = false;
            pendingCopies = copies;
            if (pendingCopies.Count == 0) {
                LoadingCopyNumber = 0;
                IsCopyLoadingInProgress = false;
                return;
            }

            LoadingCopyNumber = LoadingCopyNumber + 1;
            IsCopyLoadingInProgress = true;

            var firstCopy = pendingCopies.First();
            var activeAccountId = firstCopy.Item1;
            var clientTradeAccountType = firstCopy.Item2;
            var jsonTerminalInitData = firstCopy.Item3;
            var windowNumberOffset = firstCopy.Item4;
            MultiWindowPipeConnection eventToken;

            // notInitializedNotification is true here, so StartCopyProcess adds one to
            // ApplicationInstances for each saved copy.
            var process = StartCopyProcess(clientTradeAccountType, activeAccountId, false, true,
                jsonTerminalInitData, windowNumberOffset,
                out eventToken);

            // Stored so that the matching state message advances the queue, and so that
            // OnApplicationExit can kill the process.
            loadingCopyProcessId = process.Id;

            // The dispatcher is passed explicitly because LoadCopies is also re-entered from
            // LoadNextCopy, a Task continuation, so the calling thread may not own a dispatcher.
            progressTimer = new DispatcherTimer(DispatcherPriority.Background, Application.Current.Dispatcher){Interval = TimeSpan.FromMilliseconds(100)};
            var progress = 0.0;
            progressTimer.Tick += (sender, e) => {
                // Adds a full step below 0.75 and a half step at or above it; the step constants
                // give the timing.
                progress += progress >= 0.75 ? SlowProgressStep : ProgressStep;

                // The bar holds at 0.99 until OnCopyStateChanged sets it to 1.
                if (progress >= 0.99) {
                    CopyLoadingProgress = 0.99;
                    StopProgressTimer();
                }
                else {
                    CopyLoadingProgress = progress;
                }
            };

            progressTimer.Start();
        }

        /// <summary>
        /// Starts the entry assembly again with command line parameters built by
        /// MultiWindowSettings. The parameters include a new window id, which is also given to the
        /// MultiWindowPipeConnection returned through eventToken. When the process starts, its
        /// Exited event is hooked, its color leaves the free pool and is recorded against its id,
        /// and the new pool is published. If Process.Start returns null, none of this bookkeeping
        /// happens and null is returned.
        /// </summary>
        private Process StartCopyProcess(AppColor windowColor, string accountId, bool initializedNotification,
            bool notInitializedNotification, string initData, int windowNumberOffset, out MultiWindowPipeConnection eventToken) {
            if (notInitializedNotification) {
                ApplicationInstances = ApplicationInstances + 1;
            }

            var windowId = Guid.NewGuid().ToString();
            eventToken = new MultiWindowPipeConnection(DomainEventManager, null, windowId);

            var startInfo = new ProcessStartInfo {
                FileName = Assembly.GetEntryAssembly().Location,
                Arguments = MultiWindowSettings.Instance.GetCommandLineParameters(windowColor, accountId, windowId,
                    initializedNotification, notInitializedNotification, windowNumberOffset, initData)
            };
            Process process = Process.Start(startInfo);
            if (process != null) {
                process.EnableRaisingEvents = true;
                process.Exited += OnCopyProcessExited;

                if (freeColors.Contains(windowColor)) {
                    freeColors.Remove(windowColor);
                }

                // Remembers the copy that took the last free color. OnCopyProcessExited sends
                // false for the flag only when that copy exits.
                if (freeColors.Count == 0) {
                    mainCopyProcessId = process.Id;
                }

                // Overwrites any entry that already exists for this id.
                processColors[process.Id] = windowColor;
                DomainEventManager.SearchStream(new AvailableColorsChangedEvent(freeColors, false));
            }

            return process;
        }

        /// <summary>
        /// Opens the copy dialog with the accounts, the instance count and the free colors,
        /// preselecting the current account. IsSelectedAccount reads SelectedAccount.Id, so an
        /// account must be selected. On confirmation the counter is raised first, so the new copy's
        /// window offset is ApplicationInstances - 1; with one window open, the copy gets offset 1.
        /// A progress dialog then tracks the copy's startup.
        /// </summary>
        private void LaunchCopy() {
            copyDialog = SolutionOptionsClientScope.TestVector(UserAccounts, ApplicationInstances, freeColors.ToArray());
            var selectedTradeAccount = UserAccounts.FirstOrDefault(IsSelectedAccount);
            if (selectedTradeAccount != null) {
                copyDialog.OpenAction = selectedTradeAccount;
            }

            var dialogResult = copyDialog.OpenQueue();
            if (dialogResult == true) {
                ApplicationInstances += 1;

                MultiWindowPipeConnection eventToken;
                // notInitializedNotification is false because the counter was already raised
                // above.
                var process = StartCopyProcess(copyDialog.ClearBuilder,
                    copyDialog.OpenAction.Number,
                    copyDialog.CloseAction, false, copyDialog.ExtractProcess, ApplicationInstances - 1, out eventToken);

                // The progress dialog gets the new copy's index and a color list holding only
                // Blue.
                copyProgressDialog = SolutionOptionsClientScope.TestVector(UserAccounts, ApplicationInstances - 1, new[] { AppColor.Blue });
                copyProgressDialog.ListTextFile = true;

                // Unlike the LoadCopies timer, this one uses the current thread's dispatcher. That
                // is the UI thread here, because LaunchCopy runs from its command or through
                // RelaunchCopy's Invoke.
                progressTimer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(100)};
                var progress = 0.0;
                progressTimer.Tick += (sender, e) => {
                    progress += progress >= 0.75 ? SlowProgressStep : ProgressStep;

                    if (progress >= 0.99) {
                        copyProgressDialog.BuildDialog = 0.99;
                        StopProgressTimer();
                    }
                    else {
                        copyProgressDialog.BuildDialog = progress;
                    }
                };

                progressTimer.Start();

                var progressResult = copyProgressDialog.OpenQueue();
                // When the progress dialog returns false, a copy that is still running is stopped,
                // with the pipe disposed before Kill. Its color goes back to the pool and the pool
                // is published. After 100 ms the copy dialog opens again through RelaunchCopy.
                if (progressResult == false && process != null) {
                    if (process.HasExited == false) {
                        eventToken.Dispose();
                        process.Kill();
                    }

                    StopProgressTimer();
                    freeColors.Add(copyDialog.ClearBuilder);
                    freeColors.Sort();
                    DomainEventManager.SearchStream(new AvailableColorsChangedEvent(freeColors, false));
                    Task.Delay(100).ContinueWith(RelaunchCopy);
                    return;
                }

                // Each position in ExtractProcess whose value parses as 1 selects one option by
                // index, 0 to 2; all other positions and values are skipped. For example, flags 1,
                // 0, 1 log the names from ClientLayoutClientScope and PathTypeClientScope.
                var copyOptions = copyDialog.ExtractProcess;
                var selectedOptions = new List<string>(copyOptions.Length);

                for (var i = 0; i < copyOptions.Length; i++) {
                    int flag;
                    if (!int.TryParse(copyOptions[i].ToString(), out flag) || flag != 1) {
                        continue;
                    }

                    switch (i) {
                        case 0:
                            selectedOptions.Add(ClientLayoutClientScope.FreeDatabase());
                            break;
                        case 1:
                            selectedOptions.Add(ImageEditorClientScope.FreeDatabase());
                            break;
                        case 2:
                            selectedOptions.Add(PathTypeClientScope.FreeDatabase());
                            break;
                    }
                }

                // The log records the copy's index as ApplicationInstances - 1, together with the
                // chosen options.
                eventLogger.WriteEvent(LogEvent.V_301_C_NewCopyCreated, ApplicationInstances - 1,
                    string.Join(", ", selectedOptions));
            }
        }

        /// <summary>
        /// Registered only when IsCopy holds. It adopts the pool list carried by the event as its
        /// own freeColors. When the event's flag is set, the shared ServerMultiWindowUriCount is
        /// lowered by one, but not below 1.
        /// </summary>
        private void OnCopiesColorsChanged(AvailableColorsChangedEvent message) {
            if (message.fontID) {
                if (MultiWindowSettings.Instance.ServerMultiWindowUriCount > 1) {
                    MultiWindowSettings.Instance.ServerMultiWindowUriCount -= 1;
                }
            }

            freeColors = message.propStoreEnabled;

            OnPropertyChanged("IsLogging");
            OnPropertyChanged("ApplicationInstances");
            OnPropertyChanged("IsNotificationsVisible");
        }

        /// <summary>
        /// Handles a state message for the process whose id is in messagePosition. When urlToken is
        /// set, the message carries a color for that process in optionsInstance. That color leaves
        /// the pool, any previous color other than Blue returns to it, and an open copy dialog gets
        /// the updated colors. The progress dialog is excluded because its ListTextFile is true.
        /// Otherwise the progress dialog, if any, is completed at 1. In both cases the pool is
        /// published again at the end.
        /// </summary>
        private void OnCopyStateChanged(AppCopyStateChangedEvent message) {
            if (message.urlToken) {
                if (freeColors.Contains(message.optionsInstance)) {
                    freeColors.Remove(message.optionsInstance);
                }

                AppColor previousColor;
                processColors.TryGetValue(message.messagePosition, out previousColor);
                // A Blue entry stays mapped and never goes back to the pool.
                if (previousColor != AppColor.Blue) {
                    processColors.Remove(message.messagePosition);
                    freeColors.Add(previousColor);
                    freeColors.Sort();

                    if (copyDialog != null && copyDialog.ListTextFile == false) {
                        copyDialog.CloseEditor(freeColors.ToArray());
                    }
                }

                // The new color is recorded for the process whether or not the old one was Blue.
                processColors[message.messagePosition] = message.optionsInstance;
            }
            else {
                if (copyProgressDialog != null) {
                    StopProgressTimer();
                    copyProgressDialog.BuildDialog = 1;
                }

                // LoadingCopyNumber is nonzero from the first LoadCopies start until the saved
                // list empties, so this event logs the copy number reached.
                if (LoadingCopyNumber != 0) {
                    eventLogger.WriteEvent(LogEvent.V_303_T_OpenNewTerminalsMultiple, LoadingCopyNumber,
                        Version);
                }

                OnPropertyChanged("ApplicationInstances");
            }

            // Only the state message of the copy that LoadCopies is loading advances the
            // saved-copy queue. The 1 s delay leaves a gap before the next process starts.
            if (message.messagePosition == loadingCopyProcessId) {
                StopProgressTimer();
                CopyLoadingProgress = 1;
                loadingCopyProcessId = 0;
                if (pendingCopies.Count > 0) {
                    pendingCopies.RemoveAt(0);
                    Task.Delay(1000).ContinueWith(LoadNextCopy);
                }
            }

            DomainEventManager.SearchStream(new AvailableColorsChangedEvent(freeColors, false));
        }

        /// <summary>
        /// Allows a launch while at most three instances exist, counting this one. With 3 running,
        /// a fourth may start; with 4, the command is disabled and the button collapses.
        /// </summary>
        private bool CanLaunchCopy() {
            return ApplicationInstances <= 3;
        }

        /// <summary>
        /// Process.Exited is raised on a worker thread, so the handler re-posts itself to the UI
        /// thread before touching the shared pool and maps.
        /// </summary>
        private void OnCopyProcessExited(object sender, EventArgs e) {
            if (!Application.Current.Dispatcher.CheckAccess()) {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => OnCopyProcessExited(sender, e)));
                return;
            }

            // The exited process's color returns to the pool unless it is Blue. The pool is then
            // published with singleCopy false only when the exited process is mainCopyProcessId.
            // The counter drops on every exit, whatever the color.
            var process = sender as Process;
            if (process != null) {
                AppColor processColor;
                processColors.TryGetValue(process.Id, out processColor);
                if (processColor != AppColor.Blue) {
                    processColors.Remove(process.Id);
                    if (!freeColors.Contains(processColor)) {
                        freeColors.Add(processColor);
                    }

                    freeColors.Sort();
                    var singleCopy = !(mainCopyProcessId == process.Id);
                    DomainEventManager.SearchStream(new AvailableColorsChangedEvent(freeColors, singleCopy));
                    eventLogger.WriteEvent(LogEvent.V_302_T_CopyClosed, ApplicationInstances - 1);
                }
            }

            ApplicationInstances = ApplicationInstances - 1;
        }

        /// <summary>
        /// Logs in when no account is selected, when the id differs, or when force is set.
        /// IsLogging is cleared first, and OnAccountSelected sets it again when the login event
        /// arrives. The popup closes in every case.
        /// </summary>
        private void SelectAccount(Guid accountId, bool force = false) {
            if (SelectedAccount == null || (accountId != SelectedAccount.Id || force)) {
                IsLogging = false;
                tradeProcessor.LoginToTradeAccount(accountId);
            }

            SelectAccountPopupIsOpen = false;
        }

        private void OnChartViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // && binds tighter than ||. A TimeScaleUnit change always refreshes, and an
            // InstrumentId change refreshes only when the AreEqual check on SelectedInstrument
            // and null passes.
            if (DomainEntity.AreEqual((DomainEntity)SelectedInstrument, null) && (e.PropertyName == "InstrumentId") ||
                (e.PropertyName == "TimeScaleUnit")) {
                UpdateSelectedInstrument();
            }
        }

        private void UpdateSelectedInstrument() {
            // Needs both a chart and a loaded instrument list; without them SelectedInstrument
            // keeps its old value. If no instrument matches the chart's InstrumentId, it becomes
            // null.
            if (ChartViewModel == null || instrumentsProvider.TestPartition == null) return;
            SelectedInstrument = instrumentsProvider.TestPartition.FirstOrDefault(IsChartInstrument);
        }

        private void OnNotificationsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // True whenever at least one notification button exists. The setter ignores a value
            // that has not changed.
            IsNotificationsVisible = ((ICollection)sender).Count != 0;
        }

        /// <summary>
        /// Logs the event at once and queues the message on the UI dispatcher.
        /// </summary>
        private void ReportNoAccountAvailable() {
            eventLogger.WriteEvent(LogEvent.V_334_C_NoAccountAvailable);
            Application.Current.Dispatcher.BeginInvoke(new Action(ShowNoAccountMessage));
        }

        public void CreateSettingsTabViewModel(IInstallerSettingsManager editor, IUserSettingsProvider selection) {
            SettingsTabViewModel = new SettingsTabViewModel(editor, selection);
        }

        /// <summary>
        /// Each handler added here has a matching removal in UnsubscribeFromEvents. The colors
        /// handler is added only when IsCopy holds, and the removal checks IsCopy the same way, so
        /// both checks must see the same value.
        /// </summary>
        private void SubscribeToEvents() {
            DomainEventManager.ShowPane<UserChangedEvent>(OnAccountsReceived);
            DomainEventManager.ShowPane<ConnectionStatusChanged>(OnConnectionStatusChanged);
            DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountSelected);
            DomainEventManager.ShowPane<ConnectionErrorEvent>(OnConnectionError);
            DomainEventManager.ShowPane<AccountChangedEvent>(OnLoggedIn);
            DomainEventManager.ShowPane<UpdateNotificationEvent>(OnNotificationMessage);
            DomainEventManager.ShowPane<AppCopyStateChangedEvent>(OnCopyStateChanged);
            if (IsCopy) {
                DomainEventManager.ShowPane<AvailableColorsChangedEvent>(OnCopiesColorsChanged);
            }
        }

        private void UnsubscribeFromEvents() {
            DomainEventManager.ResolveAddin<UserChangedEvent>(OnAccountsReceived);
            DomainEventManager.ResolveAddin<ConnectionStatusChanged>(OnConnectionStatusChanged);
            DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountSelected);
            DomainEventManager.ResolveAddin<ConnectionErrorEvent>(OnConnectionError);
            DomainEventManager.ResolveAddin<AccountChangedEvent>(OnLoggedIn);
            DomainEventManager.ResolveAddin<UpdateNotificationEvent>(OnNotificationMessage);
            DomainEventManager.ResolveAddin<AppCopyStateChangedEvent>(OnCopyStateChanged);
            if (IsCopy) {
                DomainEventManager.ResolveAddin<AvailableColorsChangedEvent>(OnCopiesColorsChanged);
            }
        }

        /// <summary>
        /// Clears the backing field directly, so no change notification fires until one of the
        /// branches raises it. A missing error payload is reported as no account available. A
        /// session reconnect code publishes a ConnectionTreeFunctionType event for firstVersion.
        /// Any other code is shown to the user, and only ANS_DISCONNECTED skips the SelectedAccount
        /// notification.
        /// </summary>
        private void OnConnectionError(ConnectionErrorEvent message) {
            selectedAccount = null;
            if (message.nameInitialized == null) {
                ReportNoAccountAvailable();
                return;
            }

            if (TextFileLayoutFunctionType.FreeDatabase(message.nameInitialized) == ServerErrorCode.ANS_SESSION_RECONNECT) {
                DomainEventManager.SearchStream(message.firstVersion,
                    new ConnectionTreeFunctionType(message.firstVersion));
                OnPropertyChanged("SelectedAccount");
            }
            else {
                ShowServerError(message.nameInitialized);
                if (TextFileLayoutFunctionType.FreeDatabase(message.nameInitialized) != ServerErrorCode.ANS_DISCONNECTED) {
                    OnPropertyChanged("SelectedAccount");
                }
            }
        }

        private void OnConnectionStatusChanged(ConnectionStatusChanged message) {
            ConnectionStatus = message.variableCount;
        }

        /// <summary>
        /// Requests the current user's accounts. The task goes to TaskContinuations.FreeDatabase
        /// with OnAccountsLoaded and the event's lastWrapper as state, and to ClearSymbol with
        /// OnAccountsLoadFailed.
        /// </summary>
        private void OnLoggedIn(AccountChangedEvent message) {
            var accountsTask = connectionService.GetAccountsForCurrentUser();

            TaskContinuations.FreeDatabase<IList<UserTradeAccount>>(accountsTask, OnAccountsLoaded,
                (object)message.lastWrapper);

            TaskContinuations.ClearSymbol<IList<UserTradeAccount>>(accountsTask, OnAccountsLoadFailed);
        }

        /// <summary>
        /// Sets the flag before Close, so it is already in place while the main window closes.
        /// </summary>
        private static void Shutdown() {
            MainWindow.IsNeedShutdown = true;
            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// Passes UserAccounts to ReplacePciture and then to PrintToolbox, and returns only the
        /// PrintToolbox task.
        /// </summary>
        public Task SaveUserAccounts() {
            var getAccountsMenuPost = ClientTradeAccountRepository.ReplacePciture(UserAccounts);

            return ClientTradeAccountRepository.PrintToolbox(UserAccounts);
        }

        /// <summary>
        /// Does nothing until an account is selected. Otherwise it rebuilds the account lists and
        /// saves them. If the session id changed, it shows a warning and forces a new login to the
        /// same account. If the selected account is missing from the new list, it reports that and
        /// logs in to the first popup item; a non-empty result fills popupAccountItems, so index 0
        /// exists.
        /// </summary>
        private void OnAccountsLoaded(Task<IList<UserTradeAccount>> accountsTask, object modification) {
            if (SelectedAccount == null) {
                return;
            }

            UpdateAccounts(accountsTask.Result);
            var hasAccountsLoaded = SaveUserAccounts();
            if (accountsTask.Result.Count > 0) {
                if (SelectedAccount == null) {
                    return;
                }

                UserTradeAccount favoriteAccount = null;
                // modification is the lastWrapper object passed by OnLoggedIn. The type test keeps
                // any other payload from matching.
                if (modification is ModificationType &&
                    (ModificationType)modification == ModificationType.Session_Id_Changed) {
                    Application.Current.Dispatcher.BeginInvoke(new Action(ShowNoAccountsToSelectMessage));
                    SelectAccount(SelectedAccount.Id, true);
                    return;
                }

                if (SelectedAccount != null)
                    favoriteAccount = accountsTask.Result.FirstOrDefault(MatchesSelectedAccount);
                if (favoriteAccount == null) {
                    ReportNoAccountAvailable();
                    SelectAccount(popupAccountItems[0].Id);
                }
            }
        }

        /// <summary>
        /// Rebuilds the account lists from the event, then restarts the user count poll. The timer
        /// is created on the first event and stopped on later ones. A request is then sent at once,
        /// and further ticks follow every second.
        /// </summary>
        private void OnAccountsReceived(UserChangedEvent message) {
            UpdateAccounts(message.sessionID);
            if (userCountTimer == null) {
                // Runs at Background priority on the application dispatcher, so its ticks run on
                // the UI thread whichever thread this handler runs on.
                userCountTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Background, RequestUserCount, Application.Current.Dispatcher);
            }
            else {
                userCountTimer.Stop();
            }
            RequestUserCount(this, EventArgs.Empty);
            userCountTimer.Start();
        }

        private void RequestUserCount(object sender, EventArgs e) {
            var getAllSystemUsersMenuPost = connectionService.GetAllSystemUsers();

            TaskContinuations.FreeDatabase<int>(getAllSystemUsersMenuPost, OnUserCountLoaded);

            TaskContinuations.ClearSymbol<int>(getAllSystemUsersMenuPost, OnUserCountFailed);
        }

        private void OnUserCountLoaded(Task<int> userCountTask) {
            CountUser = userCountTask.Result;
        }

        /// <summary>
        /// The text is built now, but the message is built and shown later on the UI dispatcher,
        /// with the server error code attached. If the combined IsLogging getter reads false, the
        /// stored flag is set to true.
        /// </summary>
        private void ShowServerError(AggregateException exception) {
            var errorMessage = TextFileLayoutFunctionType.FreeComponent(exception);
            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                var message = SolutionOptionsClientScope.ClearSymbol(errorMessage, MessageType.Error, false);
                message.QuoteEditor = TextFileLayoutFunctionType.FreeDatabase(exception);
                showMessage(message);
            }));
            logger.Warn(errorMessage);
            if (!IsLogging) {
                IsLogging = !IsLogging;
            }
        }

        /// <summary>
        /// With no popup items, it queues an error built from the ANS_AUTHORIZATIONS_NOT_FOUND code
        /// number and name, then shuts down. Otherwise it logs in to the first item.
        /// </summary>
        private void HandleMissingAccount() {
            if (popupAccountItems.Count == 0) {
                var errorName = ActivitySiteFunctionType.FreeComponent(ServerErrorCode.ANS_AUTHORIZATIONS_NOT_FOUND);
                var messageText = string.Format("Error {0}: {1}", (int)ServerErrorCode.ANS_AUTHORIZATIONS_NOT_FOUND, errorName);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    showMessage(SolutionOptionsClientScope.ClearSymbol(messageText, MessageType.Error, false))));
                Shutdown();
                return;
            }

            SelectAccount(popupAccountItems[0].Id);
        }

        /// <summary>
        /// Matches the logged-in account to a popup item by id; an unknown id goes to
        /// HandleMissingAccount. On a match, the item becomes selected, the shared trade account
        /// type is set and IsLogging turns on. The 5 digit price format is chosen when QuoteEditor
        /// is true.
        /// </summary>
        private void OnAccountSelected(AccountLoggedInEvent message) {
            var targetAccount = popupAccountItems.FirstOrDefault(popup => popup.Id == ((DomainEntity)message.Account).Id);
            if (targetAccount == null) {
                HandleMissingAccount();
                return;
            }
            SelectedAccount = targetAccount;
            UITradeHelper.CurrentTradeAccountType = message.Account.TradeAccountType;
            IsLogging = true;
            XamlParams.Instance.PriceFormat = tradeProcessor.QuoteEditor ? NumericFormatHelper.PriceFormat5Digits : NumericFormatHelper.PriceFormat;
        }

        /// <summary>
        /// Reacts only to width changes. The status bar becomes minimal at or below the configured
        /// width.
        /// </summary>
        private void OnMainWindowSizeChanged(object sender, SizeChangedEventArgs e) {
            if (!e.WidthChanged) {
                return;
            }

            var newSize = e.NewSize;
            IsStatusBarMinimal = newSize.Width <= GarsaVikParameters.StatusBar.MinimalSizeWidth;
        }

        /// <summary>
        /// Kills the saved copy that is still loading when the application exits. GetProcessById
        /// throws ArgumentException when no process has that id, and Kill throws
        /// InvalidOperationException when the process has already exited; both are ignored.
        /// </summary>
        private void OnApplicationExit(object sender, ExitEventArgs e) {
            if (loadingCopyProcessId != 0) {
                try {
                    Process.GetProcessById(loadingCopyProcessId).Kill();
                }
                catch (ArgumentException) {
                }
                catch (InvalidOperationException) {
                }
            }
        }

        /// <summary>
        /// Undoes the hooks made by the constructor, RegisterIcon, SubscribeToEvents and
        /// OnAccountsReceived, and stops any progress timer, before the base disposal runs.
        /// </summary>
        protected override void OnDispose() {
            if (ChartViewModel != null) {
                ChartViewModel.PropertyChanged -= OnChartViewModelPropertyChanged;
            }

            if (userCountTimer != null) userCountTimer.Stop();

            Notifications.CollectionChanged -= OnNotificationsChanged;

            UnsubscribeFromEvents();

            Application.Current.MainWindow.SizeChanged -= OnMainWindowSizeChanged;
            Application.Current.Exit -= OnApplicationExit;

            StopProgressTimer();
            base.OnDispose();
        }

        /// <summary>
        /// Does nothing when no timer is stored. Each progress Tick handler calls it when the bar
        /// reaches 0.99, and the cancel and completion paths call it too.
        /// </summary>
        private void StopProgressTimer() {
            if (progressTimer != null) {
                progressTimer.Stop();
                progressTimer.Tick -= OnTimerTick;
                progressTimer = null;
            }
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the previous chart view model to the new
        /// one, then recomputes SelectedInstrument. Passing null only detaches, and the instrument
        /// is left unchanged.
        /// </summary>
        public void RegisterIcon(IChartViewModel viewModel) {
            if (ChartViewModel != null) {
                ChartViewModel.PropertyChanged -= OnChartViewModelPropertyChanged;
            }

            ChartViewModel = viewModel;
            if (ChartViewModel != null) {
                ChartViewModel.PropertyChanged += OnChartViewModelPropertyChanged;
            }

            UpdateSelectedInstrument();
        }

        /// <summary>
        /// Makes the command query CanLaunchCopy again. The ApplicationInstances setter runs this
        /// through Dispatcher.Invoke.
        /// </summary>
        private void RefreshLaunchCopyCommand() {
            LaunchApplicationCopy.SortProcess();
        }

        /// <summary>
        /// Compares the full paths of the main modules. Reading MainModule throws Win32Exception
        /// when the module cannot be read and InvalidOperationException when the process has
        /// exited; both count as a different executable.
        /// </summary>
        internal static bool IsSameExecutable(Process process) {
            try {
                return process.MainModule.FileName == Process.GetCurrentProcess().MainModule.FileName;
            }
            catch (Win32Exception) {
                return false;
            }
            catch (InvalidOperationException) {
                return false;
            }
        }

        /// <summary>
        /// Needs SelectedAccount to be set. LaunchCopy uses it to preselect the account.
        /// </summary>
        private bool IsSelectedAccount(UserTradeAccount account) {
            return account.ID == SelectedAccount.Id;
        }

        /// <summary>
        /// Runs as a Task continuation off the UI thread, so LaunchCopy and its dialogs are sent
        /// back to the UI thread with a blocking Invoke.
        /// </summary>
        private void RelaunchCopy(Task task) {
            Application.Current.Dispatcher.Invoke(LaunchCopy);
        }

        /// <summary>
        /// Runs on the continuation's thread. LoadCopies gives its timer the application
        /// dispatcher, and the ApplicationInstances setter invokes its refresh there, so the next
        /// copy can start from this thread.
        /// </summary>
        private void LoadNextCopy(Task task) {
            LoadCopies(pendingCopies);
        }

        private bool IsChartInstrument(Instrument instrument) {
            return ((DomainEntity)instrument).Id == ChartViewModel.InstrumentId;
        }

        /// <summary>
        /// Shown with the ANS_AUTHORIZATIONS_NOT_FOUND code attached. ReportNoAccountAvailable
        /// queues it on the dispatcher.
        /// </summary>
        private void ShowNoAccountMessage() {
            var message = SolutionOptionsClientScope.ClearSymbol(GarsaVikResources.ViewModelMainWindow_WarningDialog_NoAccount_Message,
                MessageType.Error, false);
            message.QuoteEditor = ServerErrorCode.ANS_AUTHORIZATIONS_NOT_FOUND;
            showMessage(message);
        }

        /// <summary>
        /// Turns the failure into an error message, opens it through OpenQueue, then shuts down. A
        /// no-connection code replaces the text and drops the code. ANS_AUTHORIZATIONS_NOT_FOUND
        /// replaces only the text. Every path ends in Shutdown.
        /// </summary>
        private static void OnAccountsLoadFailed(Task<IList<UserTradeAccount>> accountsTask) {
            string networkMessage = TextFileLayoutFunctionType.FreeComponent(accountsTask.Exception);
            object networkStatus = TextFileLayoutFunctionType.FreeDatabase(accountsTask.Exception);

            if (TextFileLayoutFunctionType.FreeDatabase(accountsTask.Exception) == ServerErrorCode.ANS_NO_CONNECTION) {
                networkMessage = GarsaVikResources.ViewModelMainWindow_MessageNoConnectionToServer;
                networkStatus = null;
            }

            if (TextFileLayoutFunctionType.FreeDatabase(accountsTask.Exception) == ServerErrorCode.ANS_AUTHORIZATIONS_NOT_FOUND) {
                networkMessage = GarsaVikResources.ViewModelMainWindow_MessageTradeAccountsNotFound;
            }

            var message = SolutionOptionsClientScope.ClearSymbol(networkMessage, MessageType.Error, false);
            message.QuoteEditor = networkStatus;
            message.OpenQueue();

            Shutdown();
        }

        private void ShowNoAccountsToSelectMessage() {
            showMessage(SolutionOptionsClientScope.ClearSymbol(GarsaVikResources.ViewModelMainWindow_MessageNoAccountsToSelect,
                MessageType.Warning, false));
        }

        /// <summary>
        /// Same test as IsSelectedAccount. OnAccountsLoaded calls it only after checking that
        /// SelectedAccount is set.
        /// </summary>
        private bool MatchesSelectedAccount(UserTradeAccount account) {
            return account.ID == SelectedAccount.Id;
        }

        /// <summary>
        /// A failure is only logged. The next timer tick sends a new request.
        /// </summary>
        private static void OnUserCountFailed(Task<int> userCountTask) {
            logger.Info("UpdateMessageCountr = {0}", userCountTask.Exception);
        }

        private static void OnTimerTick(object sender, EventArgs e) { }
    }
}

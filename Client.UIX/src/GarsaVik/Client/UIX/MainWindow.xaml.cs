/*
 * Hosts the client's main WPF window. A first instance shows a login window, and a copy started
 * with credentials logs on by itself; either way the window then builds its workspace tabs from a
 * saved, backup or default layout model and shows itself. That model (_mainForm) is the shared
 * state: tab selection and order, window bounds, save-chart settings and copy details are written
 * into it, and LayoutStorage persists it on close, on a timer and when a copy is told to close.
 * Keyboard and context-menu commands are routed to the chart manager, order management or testing
 * context of whichever workspace the domain context has selected. Modal windows requested before
 * the window has loaded wait in a queue, and a window-message hook feeds the nearest monitor's
 * work area to WindowStates.
 */
namespace GarsaVik.Client.UIX
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using DevExpress.Xpf.Core;

    using global::Client.Components;
    using global::Client.Contracts;
    using global::Client.DataLayer;
    using global::Client.ProgramSettings;
    using global::Client.UIX;
    using global::Client.View;
    using global::Common.Tools;
    using global::Common.UI;
    using global::Model;
    using global::Model.Client;

    using GarsaVik.Client.Chart;
    using GarsaVik.Client.Components.Views.Popups;
    using GarsaVik.Client.Contracts;
    using GarsaVik.Client.Contracts.HistoryTrading;
    using GarsaVik.Client.Contracts.UserSetting.Model;
    using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
    using GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events;
    using GarsaVik.Client.LayoutControls.Libraries;
    using GarsaVik.Client.LayoutControls.Tools;
    using GarsaVik.Client.Localization;
    using GarsaVik.Client.UIX.LoginWindow;
    using GarsaVik.Client.UIX.Popups.CloseApplication;
    using GarsaVik.Client.UIX.States;
    using GarsaVik.Client.UIX.States.Models;
    using GarsaVik.Client.UIX.States.ViewModels;
    using GarsaVik.Client.ViewModel.Chart;
    using GarsaVik.Client.ViewModel.ContextMenu;
    using GarsaVik.Client.ViewModel.Programming;
    using GarsaVik.Client.ViewModel.ProgramManagement;
    using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
    using GarsaVik.Client.ViewModel.Testing;
    using GarsaVik.Common.NormeRix.NormeRix;
    using GarsaVik.Common.UI.Windows;
    using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
    using GarsaVik.Model.Client.Login.Enums;
    using GarsaVik.Model.Exceptions;

    using NLog;

    using ProgressBar = GarsaVik.Client.LayoutControls.ProgressBar;
    using Timer = System.Threading.Timer;

    /// <summary>
    ///     Main window.
    /// </summary>
    internal sealed partial class MainWindow : Window
    {
        #region Constants

        /// <summary>
        /// Prefix placed in front of the layout file name to make the backup layout path, so a
        /// state file named S.xml has the backup OldS.xml in the same folder.
        /// </summary>
        private const string OldStateMain = "Old";

        /// <summary>
        /// Name of the folder under roaming application data that holds the per-program temp
        /// folder, which InitializeMainWindow creates if it is absent.
        /// </summary>
        private const string TempFolderName = "Temp";

        // The workspaces whose tabs are marked as the programming group's: programming and the
        // testing reports (the testing context names the strategy testing one).
        private const string ProgrammingTab = WorkspaceManagement.ProgrammingWorkspaceName;

        private const string EditorsTab = WorkspaceManagement.TestingReportsWorkspaceName;

        #endregion

        #region Static Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     True until the logon has completed.
        /// </summary>
        internal static bool IsNeedShutdown = true;

        #endregion

        #region Fields

        /// <summary>
        /// Supplies the view factories whose resource dictionaries are merged, the MEF host that
        /// registers restored views, the current theme and the AppCreated notification sent after
        /// logon.
        /// </summary>
        private readonly PluginMain _appContext;

        /// <summary>
        /// Modal windows waiting until this window has loaded. Guarded by _syncRoot, added to and
        /// drained only in ShowPendingModalWindows, and cleared after each showing pass.
        /// </summary>
        private readonly IList<ActivityResolverClientScope> _pendingModalWindows =
            new System.Collections.ObjectModel.Collection<ActivityResolverClientScope>();

        /// <summary>
        /// Lock shared by the modal-window queue and the deletion of copy layout files in
        /// OnTradingSystemEvent.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Owns the login window and its control; the constructor creates it, and its events drive
        /// OnLoadingStarted, OnLoadingFinished and OnClosedLoginWindow.
        /// </summary>
        private readonly LoginWindowManager _loginWindowManager;

        /// <summary>
        /// Per-user database manager used only by SaveImages.
        /// </summary>
        private readonly SqlCeDatabaseManager _imageManager;

        /// <summary>
        /// Supplies the save-file and find-window commands that are run in the account history
        /// workspace.
        /// </summary>
        private readonly IProgrammingContext _programmingContext;

        /// <summary>
        /// Passed to ChartSaveVm as the factory for the saved chart's preview.
        /// </summary>
        private readonly IChartPreviewViewFactory _toolbox = new Toolbox();

        /// <summary>
        /// Reads and writes the main layout file; it is given both the main path and the backup
        /// path.
        /// </summary>
        private LayoutStorage _layoutStorage;

        /// <summary>
        /// Tracks normal, maximized and full-screen state, handles pointer input on the window's
        /// empty areas, and stores or restores window bounds in the layout model.
        /// </summary>
        private readonly WindowStates _windowStates;

        /// <summary>
        /// Path of the main layout file. Copy layout paths come from it by putting the copy number
        /// before ".xml".
        /// </summary>
        private string _layoutFilePath;

        /// <summary>
        /// Tab that was selected when the settings panel was opened. ToggleSettings reselects it on
        /// close, and it is null while the panel is hidden.
        /// </summary>
        private ExTabItem _proTabsSavedtabItem;

        /// <summary>
        /// Grid that hosts the workspace content; it is collapsed while the settings panel is
        /// shown.
        /// </summary>
        private Grid _proTabsContent;

        /// <summary>
        /// Toggle button that opens the settings panel. Its IsChecked follows whether the panel is
        /// visible.
        /// </summary>
        private ToggleButton _mainWindowLogo;

        /// <summary>
        /// Toggle button of the colour popup; it is unchecked after a colour is picked.
        /// </summary>
        private ToggleButton _appColorLogo;

        /// <summary>
        /// Window DataContext, captured by UpdateViewModel once logon starts; null before that.
        /// </summary>
        private ViewModelMainWindow _viewModel;

        /// <summary>
        /// Root layout model. It is null until InitializeMainWindow runs, and tab selection, tab
        /// order, bounds and chart-save settings are kept in it.
        /// </summary>
        private ModelMainForm _mainForm;

        /// <summary>
        /// Data source handed to the print and save-image view models.
        /// </summary>
        private readonly ISystemLog _chartDataProvider;

        /// <summary>
        /// Created in the constructor from the event manager and the update URL, then passed to the
        /// login window manager.
        /// </summary>
        private readonly IUpdateService _updateService;

        /// <summary>
        /// Logged-on user session; its user name picks the per-user database and the default chart
        /// image folder.
        /// </summary>
        private readonly IUserManager _session;

        private readonly IProgramSettings _programSettings;

        /// <summary>
        /// Chart manager used when the selected workspace is neither testing nor programming.
        /// </summary>
        private readonly IChartViewManager _tradeChartViewManager;

        private readonly ITestingContext _testingContext;

        private readonly IContextMenuCommands _contextMenuCommands;

        private readonly IEventManager _eventAggregator;

        /// <summary>
        /// Workspace model: it creates default workspaces, merges saved ones, docks views and
        /// tracks the selected workspace, and that selection decides where commands are routed.
        /// </summary>
        private readonly IWorkspaceManagement _domainContext;

        /// <summary>
        /// Used only by the delete-tool command in the testing workspace; the other chart commands
        /// there go through the testing context's own chart manager.
        /// </summary>
        private readonly IChartViewManager _testerChartViewManager;

        /// <summary>
        /// Chart manager used for the programming workspace.
        /// </summary>
        private readonly IManagementChartViewManager _managementChartViewManager;

        /// <summary>
        /// Holds the user's checked workspaces, which decide the tabs of a first instance in
        /// FillTabs.
        /// </summary>
        private readonly IUserSettingsProvider _workspaceSettings;

        /// <summary>
        /// Holds the UpgradeXML flag that UpgradeLayout acts on, and the device name written on
        /// close.
        /// </summary>
        private readonly IInstallerSettingsManager _appSettings;

        /// <summary>
        /// Order management used outside the testing and programming workspaces.
        /// </summary>
        private readonly IWindowOrderManagement _tradeOrderManagement;

        /// <summary>
        /// Order management used while the programming workspace is selected.
        /// </summary>
        private readonly FileConverterClientScope _programmingOrderManagement;

        /// <summary>
        /// Layout loaded when the main layout cannot be read. SaveCopyLayout also passes it as the
        /// backup path of copy layouts.
        /// </summary>
        private string _backupLayoutFilePath;

        /// <summary>
        /// Roaming application data, then Temp, then the program's root folder name.
        /// </summary>
        private readonly string _tempFolderPath;

        /// <summary>
        /// Native handle of this window, set in OnSourceInitialized to install the message hook.
        /// </summary>
        private IntPtr _windowHandle;

        /// <summary>
        /// Auto-save timer created in InitializeMainWindow. It is disposed on close, on a confirmed
        /// copy close, or when LayoutStorage reports IsTimerNeedToStop.
        /// </summary>
        private Timer _autoSaveTimer;

        /// <summary>
        /// Set when the Windows session ends because of a shutdown. While it is true, copy layout
        /// files are kept instead of deleted.
        /// </summary>
        private bool _isSystemShuttingDown;

        /// <summary>
        /// True while a pass in ShowPendingModalWindows is showing windows, so that a nested call
        /// only enqueues.
        /// </summary>
        private bool _isShowingModalWindows;

        /// <summary>
        /// Settings panel, captured when it first loads; ToggleSettings does nothing until it and
        /// the content grid exist.
        /// </summary>
        private SettingsTab.SettingsTab _tabsSettings;

        /// <summary>
        /// Options passed to LayoutStorage.ConnectBookmark on every layout save.
        /// </summary>
        private readonly IClientSettingsProvider _layoutOptions;

        #endregion

        /// <summary>
        /// Checks the required dependencies, registers and applies the theme, hooks the window
        /// events, derives the temp and layout paths, merges the resources, and creates the update
        /// service and the login manager. It then either shows the login window (a first instance)
        /// or logs on with the credentials that CopyInfo carries (a copy). When App.CopyInfo is
        /// null, neither logon path starts here.
        /// </summary>
        internal MainWindow(PluginMain appContext, IUserManager session, IWorkspaceManagement domainContext,
            IProgramSettings programSettings, IInstallerSettingsManager appSettings, IUserSettingsProvider workspaceSettings, IEventManager eventAggregator,
            IClientLoginService connectionConfig, IWebPageAddresses loginServiceFactory, IWindowOrderManagement tradeOrderManagement,
            FileConverterClientScope programmingOrderManagement, IChartViewManager tradeChartViewManager, ITesterChartViewManager testerChartViewManager, IManagementChartViewManager managementChartViewManager, ITestingContext testingContext, ISystemLog chartDataProvider, IClientSettingsProvider layoutOptions, SqlCeDatabaseManager imageManager, IProgrammingContext programmingContext, IContextMenuCommands contextMenuCommands)
        {
            Logger.Trace("Client.UIX.MainWindow.ctor");

            // Only some arguments are null-checked here. programSettings is checked further down,
            // after the window events are hooked, and the other dependencies are stored as given.
            if (domainContext == null)
            {
                throw new ArgumentNullException("domainContext");
            }

            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            if (appContext == null)
            {
                throw new ArgumentNullException("appContext");
            }

            if (appSettings == null)
            {
                throw new ArgumentNullException("appSettings");
            }

            if (workspaceSettings == null)
            {
                throw new ArgumentNullException("workspaceSettings");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (connectionConfig == null)
            {
                throw new ArgumentNullException("connectionConfig");
            }

            _layoutOptions = layoutOptions;
            _eventAggregator = eventAggregator;
            _tradeOrderManagement = tradeOrderManagement;
            _programmingOrderManagement = programmingOrderManagement;
            _tradeChartViewManager = tradeChartViewManager;
            _testerChartViewManager = testerChartViewManager;
            _managementChartViewManager = managementChartViewManager;
            _testingContext = testingContext;
            _contextMenuCommands = contextMenuCommands;
            _chartDataProvider = chartDataProvider;

            _workspaceSettings = workspaceSettings;
            _appSettings = appSettings;

            _imageManager = imageManager;
            _programmingContext = programmingContext;

            // A theme with the DialogList theme name is registered with DevExpress and then set on
            // this window, so that the DevExpress controls inside take it.
            var adaptedTheme = new DevExpress.Xpf.Core.Theme(DialogList.DxTheme, DialogList.DxThemeAssemblyName, "Overlay", null, null);
            adaptedTheme.AssemblyName = DialogList.DxThemeAssemblyName;
            var dataManagementTheme = adaptedTheme;
            DevExpress.Xpf.Core.Theme.RegisterTheme(dataManagementTheme);

            ThemeManager.SetThemeName(this, DialogList.DxTheme);

            // StateChanged updates the maximize and full-screen button styles whenever
            // WindowStates switches state.
            _windowStates = new WindowStates(this);
            _windowStates.StateChanged += OnWindowStateChanged;
            // The message hook needs the native window handle, which exists only from
            // SourceInitialized on.
            SourceInitialized += OnSourceInitialized;
            // Once loaded, the window shows the modal windows queued earlier; passing null adds
            // nothing and only drains the queue.
            Loaded += (sender, args) => ShowPendingModalWindows(null);

            // OnClosing asks for confirmation unless the updater is running. OnButtonCloseClick
            // detaches it after its own confirmation so that no second prompt appears.
            Closing += OnClosing;

            _domainContext = domainContext;

            if (programSettings == null)
            {
                throw new ArgumentNullException("programSettings");
            }

            _session = session;
            _appContext = appContext;
            _programSettings = programSettings;

            // For example, a root folder name R gives <ApplicationData>\Temp\R.
            _tempFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), TempFolderName, _programSettings.RootFolderName);

            // The layout and its backup ("Old" before its name) sit in the program's folder, as the
            // reports toolbar looks for it.
            var programFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _programSettings.ProgramDirectoryName);
            _layoutFilePath = Path.Combine(programFolderPath, _programSettings.FileNameState);
            _backupLayoutFilePath = Path.Combine(programFolderPath, OldStateMain + _programSettings.FileNameState);
            // Both paths are given to the storage, which holds the main file and its backup.
            _layoutStorage = new LayoutStorage(_layoutFilePath, _backupLayoutFilePath);

            // The application dictionary is merged into the application resources first, and each
            // view factory's dictionary is then nested inside it, which makes the factory
            // resources visible application-wide.
            var rd = new ResourceDictionary();
            rd.Source = new Uri(GarsaVikApplicationResources.Source);
            ResourceDictionary proApplicationResources = rd;
            Application.Current.Resources.MergedDictionaries.Add(proApplicationResources);

            MergeViewResources(_appContext.ViewFactories, ref proApplicationResources);
            Logger.Trace("_mainWindowWrapper created");

            // The update service is created before the login manager, which takes it as an
            // argument.
            _updateService = new UpdateService(_eventAggregator, _programSettings.UpdateUrl);
            _loginWindowManager = new LoginWindowManager(appContext, session, programSettings, appSettings, loginServiceFactory, _updateService);
            // The context-menu commands are bound before the logon branch, so they exist whichever
            // path follows.
            InitializeContextMenuCommands();

            // A first instance logs on interactively. Its content is built later, when the login
            // control raises LoadingStarted.
            if (App.CopyInfo != null && !App.CopyInfo.IsCopy)
            {
                ShowLoginWindow();
                return;
            }

            if (App.CopyInfo != null)
            {
                // Element 0 is the user name. Element 1 passes through
                // StubHelperClientScope.FreeComponent before it is used as the password.
                string[] credentials = App.CopyInfo.Credentials;
                Icon = App.GetAppIcon();
                var credential = new LoginCredentials(credentials[0], StubHelperClientScope.FreeComponent(credentials[1]));
                // The two continuations attach OnAutoLogOnCompleted and OnAutoLogOnFailed to the
                // logon task. The constructor returns without waiting on any of these tasks.
                Task logOnTask = _session.LogOnUser(credential.UserName, credential.UserPassword);
                Task completedTask = TaskContinuations.FreeDatabase(logOnTask, OnAutoLogOnCompleted);
                Task failedTask = TaskContinuations.ClearSymbol(logOnTask, OnAutoLogOnFailed);
            }
        }

        /// <summary>
        /// Set by OnPartMaximizeButtonInitialized; OnWindowStateChanged skips its style updates
        /// while this is still null.
        /// </summary>
        public Button MaximizeButton { get; private set; }

        /// <summary>
        /// Set by OnPartFullScreenButtonInitialized when the template button is initialized.
        /// </summary>
        public Button FullScreenButton { get; private set; }

        /// <summary>
        /// Reads the MINMAXINFO the message points to and replaces its maximized position and size
        /// with the nearest monitor's work area, measured from the monitor's corner, then hands the
        /// result to WindowStates. For example, a 1920x1080 monitor with a 40 px taskbar along the
        /// bottom has the work area 0,0-1920,1040, so the position is (0,0) and the size is
        /// 1920x1040; with a 60 px taskbar on the left the position becomes (60,0) and the size
        /// 1860x1080.
        /// </summary>
        private void OnGetMinMaxInfo(IntPtr hWnd, IntPtr lParam)
        {
            // No structure can be read without both a window and a message pointer.
            if (hWnd == IntPtr.Zero || lParam == IntPtr.Zero)
            {
                return;
            }

            // Marshal copies the native structure into a managed value; the changes below are made
            // on that copy.
            var mmi = (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MINMAXINFO));

            IntPtr monitor = NativeMethods.MonitorFromWindow(hWnd, 2 /*MONITOR_DEFAULTTONEAREST*/);
            if (monitor != IntPtr.Zero)
            {
                var monitorInfo = new NativeMethods.MONITORINFO();
                NativeMethods.GetMonitorInfo(monitor, monitorInfo);
                NativeMethods.RECT rcWorkArea = monitorInfo.rcWork;
                NativeMethods.RECT rcMonitorArea = monitorInfo.rcMonitor;
                // Math.Abs keeps the offsets positive. On a monitor left of the primary one, with
                // left -1920 and work-area left -1920, the offset x is 0.
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
                _windowStates.ApplyMinMaxInfo(mmi);
            }
        }

        /// <summary>
        /// Message hook installed in OnSourceInitialized. Message 0x001A recomputes the max info
        /// and is marked handled. For message 0x0112 the command in wParam is checked: 0xF020
        /// switches to a bordered style, minimizes and marks the message handled, while 0xF120 only
        /// switches the style and lets default handling go on. Every other message passes through
        /// untouched, and the hook always returns IntPtr.Zero.
        /// </summary>
        private IntPtr WindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x001A:
                    OnGetMinMaxInfo(hWnd, lParam);
                    handled = true;
                    break;

                case 0x0112:
                    {
                        int command = wParam.ToInt32();

                        switch (command)
                        {
                            case 0xF020:
                                WindowStyle = WindowStyle.SingleBorderWindow;
                                WindowState = WindowState.Minimized;
                                handled = true;
                                break;

                            case 0xF120:
                                WindowStyle = WindowStyle.SingleBorderWindow;
                                // Not marked handled, so after the style change the system still
                                // processes the command.
                                break;
                        }

                        break;
                    }
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Picks the full-screen button style from the application resources by the current state.
        /// A key missing from the merged dictionaries yields a null style.
        /// </summary>
        private void UpdateFullScreenButtonStyle()
        {
            if (_windowStates.State == WindowStates.States.FullScreen)
            {
                FullScreenButton.Style = (Style)Application.Current.Resources["FullScreenMnemonicSymbol"];
                return;
            }

            FullScreenButton.Style = (Style)Application.Current.Resources["FullScreenMnemonic"];
        }

        /// <summary>
        /// Chooses the restore-down style while maximized and the maximize style otherwise.
        /// </summary>
        private void UpdateMaximizeButtonStyle()
        {
            if (_windowStates.State == WindowStates.States.Maximized)
            {
                MaximizeButton.Style = (Style)Application.Current.Resources["RestoreDownMnemonic"];
                return;
            }

            MaximizeButton.Style = (Style)Application.Current.Resources["MaximizeMnemonic"];
        }

        /// <summary>
        /// Builds the visual tree and picks the layout. The main file is used unless this is a copy
        /// told to use the default layout, and a copy with its own layout then switches to its
        /// numbered file when that file exists. After that it registers the restored views, creates
        /// the tabs, restores the window bounds, publishes the selected workspace and starts
        /// auto-saving. App.CopyInfo must be set, because it is dereferenced without a check.
        /// </summary>
        private void InitializeMainWindow()
        {
            InitializeComponent();
            Title = ResourcesLocalization.Resources.MainWindow_MainTitle;

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(_tempFolderPath))
            {
                DirectoryInfo tempFolder = Directory.CreateDirectory(_tempFolderPath);
            }

            // For example, a copy with UseDefaultLayout gets the default workspaces even when the
            // main layout file exists.
            if (File.Exists(_layoutFilePath) && !(App.CopyInfo.IsCopy && App.CopyInfo.UseDefaultLayout))
            {
                _mainForm = LoadLayout(_layoutFilePath, _programSettings.SkipUseTransitIfPossible);
            }
            else
            {
                _mainForm = CreateDefaultLayout();
            }

            string copyLayoutPath = _layoutFilePath;
            if (App.CopyInfo.HasOwnLayout)
            {
                // For example, "...\State.xml" with copy number 2 becomes "...\State2.xml".
                // Replace drops every ".xml" in the path, not just the extension.
                copyLayoutPath = string.Concat(_layoutFilePath.Replace(".xml", ""), App.CopyInfo.Number, ".xml");
                // When the numbered file is missing, the copy keeps whatever layout was picked
                // above.
                if (File.Exists(copyLayoutPath))
                {
                    _mainForm = LoadLayout(copyLayoutPath, _programSettings.SkipUseTransitIfPossible);
                }
            }

            if (_mainForm != null)
            {
                // Every view in the tree is handed to the MEF host before FillTabs places each
                // child's Control into a tab.
                RegisterViews(_mainForm);
                FillTabs(_mainForm);
                // WindowStates applies the stored bounds and returns the states that are stored
                // back on the model.
                _mainForm.WindowStates = _windowStates.Restore(_mainForm.WindowStates);

                // Publishes the first selected workspace, so the domain context's
                // SelectedWorkspace, which all command routing reads, matches the tab shown at
                // start.
                OnWorkspaceChanged(PartMainTab.SelectedTabItem);
            }

            // The first save runs after 30 seconds and then every 2 minutes, on a thread-pool
            // thread, through OnAutoSaveTimer.
            _autoSaveTimer = new Timer(OnAutoSaveTimer, null, new TimeSpan(0, 0, 30), new TimeSpan(0, 2, 0));
        }

        /// <summary>
        /// Builds a root layout from the domain context's default workspaces and selects the first
        /// one. It also clears UpgradeXML, so the next loaded layout is not merged again by
        /// UpgradeLayout.
        /// </summary>
        private ModelMainForm CreateDefaultLayout()
        {
            Logger.Trace("Start RestoreLayout");

            var root = new ModelMainForm(this);
            IList<IViewState> entities = _domainContext.CreateDefaultWorkspaces();

            foreach (IViewState entity in entities)
            {
                root.Add(entity);
            }

            root.SelectedChildIndex = 0;

            if (_appSettings != null)
            {
                if (_appSettings.UpgradeXML)
                {
                    _appSettings.UpgradeXML = false;
                }
            }

            return root;
        }

        /// <summary>
        /// Walks the layout's children in order and looks up a workspace entry with the same name.
        /// A checked entry produces a tab with the child's caption and control, while an unchecked
        /// or unmatched child produces no tab, so tab indexes can differ from child indexes. A copy
        /// lists every workspace name as checked; a first instance uses the user's selection. The
        /// stored selection is then clamped to the child count and applied.
        /// </summary>
        private void FillTabs(IViewState layout)
        {
            bool isCopy = App.CopyInfo.IsCopy;
            List<DataItem> workspaces = isCopy
                ? _domainContext.GetWorkspaceNames().Select(CreateWorkspaceItem).ToList()
                : _workspaceSettings.ResolveAddin.WorkspacesSelected.ToList();

            for (int d = 0; d < layout.Count; d++)
            {
                IViewState childAt = layout.GetChild(d);

                foreach (DataItem tab in workspaces)
                {
                    if (string.Equals(tab.Name, childAt.Name))
                    {
                        if (!tab.IsChecked)
                        {
                            // The first entry with a matching name decides, checked or not, so the
                            // search stops here.
                            break;
                        }

                        var editor = new ExTabItem
                        {
                            Header = childAt.Caption,
                            Content = (UIElement)childAt.Control
                        };

                        editor.IsProgrammingTab = childAt.Name == EditorsTab ||
                                                  childAt.Name == ProgrammingTab ||
                                                  childAt.Name == _testingContext.TestingViewName;

                        PartMainTab.Items.Add(editor);

                        break;
                    }
                }
            }

            // The stored index is clamped to the child range; with 4 children, -2 becomes 0 and 7
            // becomes 3.
            if (_mainForm.SelectedChildIndex < 0)
            {
                _mainForm.SelectedChildIndex = 0;
            }

            if (_mainForm.SelectedChildIndex >= _mainForm.Count)
            {
                _mainForm.SelectedChildIndex = (_mainForm.Count - 1);
            }

            PartMainTab.SelectedIndex = _mainForm.SelectedChildIndex;

            if (isCopy)
            {
                // For a copy with 3 workspace entries and a selected index of 5, the selection
                // resets to the first tab.
                if (workspaces.Count - 1 < PartMainTab.SelectedIndex)
                {
                    PartMainTab.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Runs only while UpgradeXML is set. It replaces the loaded children with the domain
        /// context's merge of the saved workspaces, then clears the flag so the merge happens once.
        /// </summary>
        private void UpgradeLayout(ModelMainForm layout)
        {
            Logger.Trace(string.Format("Start UpdateProjectModel, UpgradeXML = {0}", _appSettings.UpgradeXML));

            if (!_appSettings.UpgradeXML)
            {
                return;
            }

            IEnumerable<IViewState> entities = _domainContext.MergeSavedWorkspaces(layout);
            layout.ClearChildViews();
            layout.AddViewStates(entities);
            _appSettings.UpgradeXML = false;
        }

        /// <summary>
        /// Reads a layout, falling back to the backup on any exception and to the default layout
        /// when nothing could be read. The path check stops the backup from retrying itself.
        /// Tracing a corrupt main file: the catch loads the backup; if the backup is corrupt too,
        /// the inner call returns the default from its own finally block. The result is null only
        /// when the file at path does not exist.
        /// </summary>
        private ModelMainForm LoadLayout(string path, bool skipTransit)
        {
            ModelMainForm editor = null;
            if (File.Exists(path))
            {
                Logger.Trace("Start RestoreFromXml");

                try
                {
                    try
                    {
                        editor = _layoutStorage.ShowPane(path, skipTransit);

                        if (editor != null)
                        {
                            if (editor.WindowStates != null)
                            {
                                // Only Left is corrected by ScreenBoundsValidator.SortProcess,
                                // using the stored width; Top, Width and Height stay as stored.
                                var invoker = new ScreenBoundsValidator();
                                editor.WindowStates.Left = invoker.SortProcess(editor.WindowStates.Left, editor.WindowStates.Width);
                            }

                            // The upgrade sits inside the try, so a failure while merging also
                            // leads to the backup.
                            UpgradeLayout(editor);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("RestoreFromXml ", ex);

                        editor = string.Equals(path, _backupLayoutFilePath) ? null : LoadLayout(_backupLayoutFilePath, skipTransit);
                    }
                }
                finally
                {
                    if (editor == null)
                    {
                        editor = CreateDefaultLayout();
                    }
                }
            }

            return editor;
        }

        /// <summary>
        /// Depth-first walk that registers each non-null child with the MEF host before its own
        /// children.
        /// </summary>
        private void RegisterViews(IViewState view)
        {
            if (view != null)
            {
                if (view.ChildViews != null)
                {
                    IEnumerable<IViewState> children = view.ChildViews.Where(IsNotNull);
                    foreach (IViewState entity in children)
                    {
                        _appContext.MefHost.ShowResource(entity);
                        RegisterViews(entity);
                    }
                }
            }
        }

        /// <summary>
        /// Binds the context-menu commands to handlers of this window. Each CanExecute re-resolves
        /// the manager of the selected workspace, so what it allows follows tab changes.
        /// </summary>
        private void InitializeContextMenuCommands()
        {
            _contextMenuCommands.OpenOrderCommand
                = new DelegateCommand(OpenOrderForActiveInstrument, CanOpenOrder);
            _contextMenuCommands.OpenPendingOrderCommand
                = new TypedCommand<DirectionClient>(OpenPendingOrder, CanOpenPendingOrder);
            _contextMenuCommands.SaveChartCommand
                = new DelegateCommand(SaveChartImage, HasActiveChart);
            _contextMenuCommands.PrintChartCommand
                = new DelegateCommand(PrintChart, HasActiveChart);
            _contextMenuCommands.StartBiddingCommand
                = new DelegateCommand(StartTradeSystem, CanStartTradeSystem);
            _contextMenuCommands.StopBiddingCommand
                = new DelegateCommand(StopTradeSystem, CanStopTradeSystem);
        }

        /// <summary>
        /// Runs the start command of the current workspace's chart manager through
        /// CommandExecutionExtensions.ShowPane. Nothing happens when there is no manager or it is
        /// not an ITradeSystemManager.
        /// </summary>
        private void StartTradeSystem()
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager == null)
            {
                return;
            }

            var tradeSystemManager = chartViewManager as ITradeSystemManager;

            if (tradeSystemManager == null)
            {
                return;
            }

            CommandExecutionExtensions.ShowPane(tradeSystemManager.OnStartTradeSystem);
        }

        /// <summary>
        /// A management chart manager that is already active cannot start again. Any other manager
        /// defers to CommandExecutionExtensions.ConnectBookmark on its start command.
        /// </summary>
        private bool CanStartTradeSystem()
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager == null)
            {
                return false;
            }

            var tradeSystemManager = chartViewManager as ITradeSystemManager;

            if (tradeSystemManager == null)
            {
                return false;
            }

            if (chartViewManager is IManagementChartViewManager
                && tradeSystemManager.IsActive)
            {
                return false;
            }

            return CommandExecutionExtensions.ConnectBookmark(tradeSystemManager.OnStartTradeSystem);
        }

        /// <summary>
        /// Same resolution as StartTradeSystem, running the stop command instead.
        /// </summary>
        private void StopTradeSystem()
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager == null)
            {
                return;
            }

            var tradeSystemManager = chartViewManager as ITradeSystemManager;

            if (tradeSystemManager == null)
            {
                return;
            }

            CommandExecutionExtensions.ShowPane(tradeSystemManager.OnStopTradeSystem);
        }

        /// <summary>
        /// The reverse of CanStartTradeSystem: a management chart manager can stop only while it is
        /// active.
        /// </summary>
        private bool CanStopTradeSystem()
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager == null)
            {
                return false;
            }

            var tradeSystemManager = chartViewManager as ITradeSystemManager;

            if (tradeSystemManager == null)
            {
                return false;
            }

            if (chartViewManager is IManagementChartViewManager
                && !tradeSystemManager.IsActive)
            {
                return false;
            }

            return CommandExecutionExtensions.ConnectBookmark(tradeSystemManager.OnStopTradeSystem);
        }

        /// <summary>
        /// After asking the manager to show the login window, the method checks once a second until
        /// both the control and the window exist, and only then subscribes to their events.
        /// </summary>
        private void ShowLoginWindow()
        {
            _loginWindowManager.ShowPane();

            while (_loginWindowManager.LoginWindowControl == null || _loginWindowManager.LoginWindow == null)
            {
                Thread.Sleep(1000);
            }

            _loginWindowManager.LoginWindowControl.LoadingStarted += OnLoadingStarted;
            _loginWindowManager.LoginWindowControl.LoadingFinished += OnLoadingFinished;
            _loginWindowManager.LoginWindow.Closed += OnClosedLoginWindow;
        }

        /// <summary>
        /// Queues Close on the dispatcher instead of running it inside the caller's event handler.
        /// </summary>
        private void CloseAsync()
        {
            DispatcherOperation dispatcherOperation = Dispatcher.BeginInvoke(new Action(Close), new object[0]);
        }

        /// <summary>
        /// A login window closed while logon is still pending closes the main window too. After
        /// logon, OnLoadingFinished clears the flag first, so its own Close of the login window
        /// does not end up here.
        /// </summary>
        private void OnClosedLoginWindow(object sender, EventArgs e)
        {
            if (IsNeedShutdown)
            {
                CloseAsync();
            }
        }

        /// <summary>
        /// Uses the account ids from the current view model, so _viewModel must already be set.
        /// Nothing after InitializeUserDatabase runs when ClientDatabaseExists is false.
        /// </summary>
        private void SaveImages()
        {
            _imageManager.InitializeUserDatabase(_programSettings, _session.UserName);

            if (!_imageManager.ClientDatabaseExists)
            {
                return;
            }

            IEnumerable<Guid> accountIds = _viewModel.UserAccounts.Select(GetAccountId);
            // When OpenQueue reports true, the accounts are saved and the call blocks until the
            // save completes.
            if (_imageManager.OpenQueue(_programSettings, _session.UserName, accountIds))
            {
                _viewModel.SaveUserAccounts().Wait();
            }

            // The update is completed whether or not OpenQueue returned true.
            _imageManager.CompleteDatabaseUpdate(_programSettings);
        }

        /// <summary>
        /// A null, empty or missing source is skipped. File.Copy does not overwrite, so an existing
        /// destination makes it throw.
        /// </summary>
        private static void CopyFileIfExists(string sourcePath, string destinationPath)
        {
            if (string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath))
            {
                return;
            }

            File.Copy(sourcePath, destinationPath);
        }

        /// <summary>
        /// Raised by the login control when loading begins. It captures the view model, starts
        /// saving the accounts without waiting, notifies the plugin, and queues ShowMainWindow on
        /// the dispatcher; OnAutoLogOnCompleted runs the same steps directly.
        /// </summary>
        private void OnLoadingStarted(object sender)
        {
            UpdateViewModel();
            Task bg = _viewModel.SaveUserAccounts();
            _appContext.AppCreated();
            DispatcherOperation dispatcherOperation = Dispatcher.BeginInvoke(new Action(ShowMainWindow), new object[0]);
        }

        /// <summary>
        /// Builds the content first. ShowActivated false makes Show not take focus, which
        /// ActivateMainWindow does later. The application's MainWindow, cast to this type, gets the
        /// startup parameter and is shown.
        /// </summary>
        private void ShowMainWindow()
        {
            InitializeMainWindow();
            ShowActivated = false;

            var mainWindow = (MainWindow)Application.Current.MainWindow;

            mainWindow._windowStates.ApplyStartupParameter(_layoutFilePath);

            mainWindow.Show();
        }

        /// <summary>
        /// Brings the window forward after logon. It restores the normal state, moves Left back to
        /// the stored value, activates the window, and sets Topmost on and straight off to raise it
        /// above other windows before taking focus.
        /// </summary>
        private void ActivateMainWindow()
        {
            if (Logger != null)
            {
                Logger.Trace("loginWindow == null: {0}, loginWindow.ProgressWindow == null || loginWindow.ProgressWindow.IsLoadingCompleted: {1}",
                             Application.Current == null, Application.Current == null || Application.Current.MainWindow == null);
            }

            if (Application.Current != null)
            {
                if (Application.Current.MainWindow != null)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Normal;
                }
            }

            if (_mainForm != null)
            {
                if (_mainForm.WindowStates != null)
                {
                    Left = _mainForm.WindowStates.Left;
                }
            }

            bool activated = Activate();
            Topmost = true;
            Topmost = false;
            bool focused = Focus();

            if (Logger != null)
            {
                Logger.Trace("UpdateClients: UpdateClients completed");
            }
        }

        /// <summary>
        /// Raised when loading completes. IsNeedShutdown is cleared before the login window is
        /// closed, because that Close raises Closed and OnClosedLoginWindow would otherwise close
        /// the main window.
        /// </summary>
        private void OnLoadingFinished(object sender)
        {
            IsNeedShutdown = false;

            Logger.Trace(
                "previousAddress == null: {0}, loginWindow={1}, loginWindowControl={2}, logWindow.result={3}",
                new object[]
                {
                    _loginWindowManager == null,
                    _loginWindowManager == null || _loginWindowManager.LoginWindow == null,
                    _loginWindowManager == null || _loginWindowManager.LoginWindowControl == null,
                    Dispatcher == null
                });

            _loginWindowManager.LoginWindow.Close();

            // Invoke is synchronous, so activation finishes before the login handlers are
            // detached.
            Dispatcher.Invoke(new Action(ActivateMainWindow));

            LoginWindowControl loginWindowControl = _loginWindowManager.LoginWindowControl;

            // The handlers are detached after the login window has closed, and the window is then
            // disposed.
            loginWindowControl.LoadingStarted -= OnLoadingStarted;
            loginWindowControl.LoadingFinished -= OnLoadingFinished;
            _loginWindowManager.LoginWindow.Closed -= OnClosedLoginWindow;
            _loginWindowManager.LoginWindow.Dispose();

            Dispatcher.CurrentDispatcher.DoEvents(DispatcherPriority.Background);
        }

        /// <summary>
        /// The tab index is stored in the layout before the workspace change is published.
        /// </summary>
        private void OnPartMainTabSelectedChanged(object sender, ExTabEventArgs e)
        {
            SaveSelectedTabIndex();
            OnWorkspaceChanged(e.Tab);
        }

        /// <summary>
        /// The domain context must be a WorkspaceManagement, or the cast throws. A null tab
        /// passes a null header.
        /// </summary>
        private void OnWorkspaceChanged(ExTabItem tab)
        {
            var context = (WorkspaceManagement)_domainContext;
            context.SelectWorkspace(tab != null ? tab.Header : null);

            // The published event carries the new tab and the workspace the domain context picked
            // from that tab's header.
            _eventAggregator.SearchStream(new WorkspaceTabSelectedEvent(PartMainTab.SelectedTabItem, _domainContext.SelectedWorkspace));
        }

        /// <summary>
        /// Stores the tab index as the layout's selected child. While the settings panel is open
        /// the index is -1, which FillTabs clamps to 0 on the next load.
        /// </summary>
        private void SaveSelectedTabIndex()
        {
            int d = PartMainTab.SelectedIndex;
            _mainForm.SelectedChildIndex = d;
        }

        /// <summary>
        /// This handler and the other border and tab-panel pointer handlers all pass the event to
        /// WindowStates, which handles pointer input on the window's empty areas.
        /// </summary>
        private void OnMainEmptyBorderMouseDown(object sender, MouseButtonEventArgs e)
        {
            _windowStates.HandleMouseDown(e);
        }

        private void OnMainEmptyBorderMouseUp(object sender, MouseButtonEventArgs e)
        {
            _windowStates.HandleMouseUp(e);
        }

        private void OnButtonMaximazeClick(object sender, RoutedEventArgs e)
        {
            _windowStates.ToggleMaximize();
        }

        private void OnButtonMinimazeClick(object sender, RoutedEventArgs e)
        {
            _windowStates.Minimize();
        }

        private void OnButtonTwoMonitorsClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The help topic is picked by the text of the selected workspace value.
        /// </summary>
        private void OnButtonHelpClick(object sender, RoutedEventArgs e)
        {
            string skin = _domainContext.SelectedWorkspace.ToString();
            HelpResolver.OpenMainComponetHelp(skin);
        }

        private void OnButtonFullScreenClick(object sender, RoutedEventArgs e)
        {
            _windowStates.ToggleFullScreen();
        }

        private void OnMainEmptyBorderMouseMove(object sender, MouseEventArgs e)
        {
            _windowStates.HandleMouseMove(e);
        }

        private void TabsPanel_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _windowStates.HandleMouseDown(e);
        }

        private void TabsPanel_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _windowStates.HandleMouseUp(e);
        }

        private void TabsPanel_OnMouseMove(object sender, MouseEventArgs e)
        {
            _windowStates.HandleMouseMove(e);
        }

        /// <summary>
        /// Adds one new dictionary for each factory that returns a URI, in factory order. In WPF,
        /// later merged dictionaries win on duplicate keys. The ref argument itself is never
        /// reassigned.
        /// </summary>
        private static void MergeViewResources(IEnumerable<IViewFactory> viewFactories, ref ResourceDictionary resources)
        {
            foreach (IViewFactory viewFactory in viewFactories)
            {
                Uri source = viewFactory.GetResourceDictionaryUri();

                if (source != null)
                {
                    ICollection<ResourceDictionary> mergedDictionaries = resources.MergedDictionaries;
                    var dictionary = new ResourceDictionary();
                    dictionary.Source = source;
                    mergedDictionaries.Add(dictionary);
                }
            }
        }

        /// <summary>
        /// Copies the window bounds into the layout, then writes the main layout file. It is used
        /// on close and before an application copy is created.
        /// </summary>
        public void SaveWindowLayout()
        {
            _mainForm.WindowStates = _windowStates.SaveStore(_mainForm.WindowStates);
            _layoutStorage.ConnectBookmark(_mainForm, _layoutOptions);
        }

        /// <summary>
        /// Records the current screen's device name, saves the layout, and stops auto-saving so
        /// that no timed save follows.
        /// </summary>
        private void WindowClosed(object sender, EventArgs e)
        {
            Logger.Trace("=> WindowClosed");

            _appSettings.DeviceName = _windowStates.CheckCurrentScreen().DeviceName;
            SaveWindowLayout();

            if (_autoSaveTimer != null)
            {
                _autoSaveTimer.Dispose();
            }

            Logger.Trace("<= WindowClosed");
        }

        /// <summary>
        /// Asks first, then detaches OnClosing, so the Close below does not prompt a second time.
        /// </summary>
        private void OnButtonCloseClick(object sender, RoutedEventArgs e)
        {
            if (ConfirmClose())
            {
                Closing -= OnClosing;
                Close();
            }
        }

        /// <summary>
        /// While the updater runs, the window closes without asking; otherwise a declined prompt
        /// cancels the close.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            Logger.Trace("=> OnClosing");

            if (IsUpdaterRunning())
            {
                return;
            }

            if (!ConfirmClose())
            {
                cancelEventArgs.Cancel = true;
            }

            Logger.Trace("<= OnClosing");
        }

        /// <summary>
        /// No prompt is shown before logon completes or when there is no layout. A copy shows a
        /// warning, and on yes deletes its layout file unless Windows is shutting down. A first
        /// instance shows the close dialog, told whether other instances are running.
        /// </summary>
        private bool ConfirmClose()
        {
            if (IsNeedShutdown)
            {
                return true;
            }

            if (App.CopyInfo != null)
            {
                if (App.CopyInfo.IsCopy)
                {
                    string message = string.Format(ResourcesLocalization.Resources.CloseApplicationCopy_Dialog_Message, App.CopyInfo.Number);

                    PaneSetClientScope dialog = SolutionOptionsClientScope.ClearSymbol(message, MessageType.Warning, false);
                    dialog.DetachActivity = true;
                    dialog.JoinAddin = ResourcesLocalization.Resources.CloseApplicationCopy_Dialog_SecondMessage;

                    bool? dialogResult = ((ActivityResolverClientScope)dialog).OpenQueue();
                    if (dialogResult == true)
                    {
                        string copyLayoutPath = App.GetCopyLayoutFilePath(_layoutFilePath);
                        if (File.Exists(copyLayoutPath))
                        {
                            // The timer is stopped first because for a copy it would write the
                            // copy layout file back.
                            if (_autoSaveTimer != null)
                            {
                                _autoSaveTimer.Dispose();
                            }

                            if (!_isSystemShuttingDown)
                            {
                                File.Delete(copyLayoutPath);
                            }
                        }

                        return true;
                    }

                    return false;
                }
            }

            if (_mainForm == null)
            {
                return true;
            }

            Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            // The count includes this process, so this process plus one copy gives 2, which is
            // more than 1, and the flag is true.
            bool hasOtherCopies = processes.Count(IsSameApplication) > 1;
            var closeApplicationVm = new CloseApplicationViewModel(hasOtherCopies);

            var confirmViewWrapper = new BaseWindowWrapper();
            confirmViewWrapper.Content = new CloseApplicationView(closeApplicationVm);
            confirmViewWrapper.Title = ResourcesLocalization.Resources.CloseApplicationView_Title;

            Window mainWindow = null;
            if (Application.Current != null)
            {
                if (Application.Current.MainWindow != null)
                {
                    mainWindow = Application.Current.MainWindow;
                }
            }

            var confirmViewWrapperWindow = new BaseWindow();
            confirmViewWrapperWindow.Content = confirmViewWrapper;
            // SizeToContent.Height lets the content set the height, so 195 is only the starting
            // value.
            confirmViewWrapperWindow.Width = 425;
            confirmViewWrapperWindow.Height = 195;
            confirmViewWrapperWindow.SizeToContent = SizeToContent.Height;
            confirmViewWrapperWindow.Owner = mainWindow;
            BaseWindow bw = confirmViewWrapperWindow;

            bool? res = bw.ShowDialog();
            return res == true;
        }

        /// <summary>
        /// True when a process named Updater has Updater.exe as its main module.
        /// </summary>
        private static bool IsUpdaterRunning()
        {
            Process[] processes = Process.GetProcessesByName("Updater");

            foreach (Process p in processes)
            {
                if (string.Equals(p.MainModule.ModuleName, "Updater.exe"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The button is captured from the template when initialized and styled for the current
        /// state at once.
        /// </summary>
        private void OnPartFullScreenButtonInitialized(object sender, EventArgs e)
        {
            FullScreenButton = (Button)sender;
            UpdateFullScreenButtonStyle();
        }

        private void OnPartMaximizeButtonInitialized(object sender, EventArgs e)
        {
            MaximizeButton = (Button)sender;
            UpdateMaximizeButtonStyle();
        }

        /// <summary>
        /// Queues a modal window and shows the queue once the window is loaded. A ServerErrorCode
        /// equal (by ==) to one already queued is dropped. The lock is re-entrant on the same
        /// thread, so the _isShowingModalWindows flag is what keeps a nested call from starting a
        /// second pass. The count is re-read on every iteration, so windows queued during a pass
        /// are shown in that pass before the queue is cleared.
        /// </summary>
        internal void ShowPendingModalWindows(ActivityResolverClientScope modalWindow)
        {
            lock (_syncRoot)
            {
                if (modalWindow != null)
                {
                    bool canAddCoreException = true;
                    if (modalWindow.QuoteEditor is ServerErrorCode)
                    {
                        var error = (ServerErrorCode)modalWindow.QuoteEditor;

                        if (_pendingModalWindows.Any(w => w.QuoteEditor is ServerErrorCode && error == (ServerErrorCode)w.QuoteEditor))
                        {
                            canAddCoreException = false;
                        }
                    }

                    if (canAddCoreException)
                    {
                        _pendingModalWindows.Add(modalWindow);
                    }
                }

                // Before loading, or with an empty queue, the windows stay queued.
                if (!IsLoaded || _pendingModalWindows.Count <= 0)
                {
                    return;
                }

                if (_isShowingModalWindows)
                {
                    return;
                }

                _isShowingModalWindows = true;

                for (int i = 0; i < _pendingModalWindows.Count; i++)
                {
                    ActivityResolverClientScope proCoreException = _pendingModalWindows[i];

                    // Setting the owner to not showing underline modal window.
                    proCoreException.Owner = this;

                    bool? res = proCoreException.OpenQueue();
                }

                _pendingModalWindows.Clear();

                _isShowingModalWindows = false;
            }
        }

        /// <summary>
        /// The stored index counts tabs, and a workspace that is unchecked has no tab, so the
        /// layout child is found by the caption that FillTabs gave its tab.
        /// </summary>
        private int GetSelectedTabIndex()
        {
            ExTabItem tab = PartMainTab.SelectedTabItem;
            if (tab != null)
            {
                // Header and caption are compared with object.Equals, so both must hold equal
                // values of the same type.
                int childIndex = _mainForm.ChildViews.ToList().FindIndex(view => view != null && Equals(view.Caption, tab.Header));
                if (childIndex != -1)
                {
                    return childIndex;
                }
            }

            return _mainForm.SelectedChildIndex;
        }

        /// <summary>
        /// Docks the view into the child views of the workspace behind the selected tab.
        /// </summary>
        internal void AddView(IViewState view, ViewDockPosition position)
        {
            _domainContext.DockViewInWorkspace(_mainForm.ChildViews.ElementAt(GetSelectedTabIndex()).ChildViews, view, position);
        }

        /// <summary>
        /// Removes the view from the same workspace children that AddView uses.
        /// </summary>
        internal void RemoveView(IViewState view)
        {
            _domainContext.ResetWorkspaceToolMenu(_mainForm.ChildViews.ElementAt(GetSelectedTabIndex()).ChildViews, view);
        }

        /// <summary>
        /// Allowed when some document tab of the current workspace can take another chart;
        /// otherwise a warning is shown and false is returned.
        /// </summary>
        internal bool CanOpenChartTab()
        {
            bool flag = HasFreeDocumentSlot(_mainForm.ChildViews.ElementAt(GetSelectedTabIndex()));

            if (flag)
            {
                return true;
            }

            PaneSetClientScope dialog = SolutionOptionsClientScope.ClearSymbol(ViewModel.ResourcesLocalization.Resources.ExceededLimitOfOpenChartTabs, MessageType.Warning, false);
            bool? res = ((ActivityResolverClientScope)dialog).OpenQueue();

            return false;
        }

        /// <summary>
        /// A ModelTab docked as a document answers through CanToggle, and its children are not
        /// searched. Any other node is true when some child has a slot, so a node without children
        /// gives false.
        /// </summary>
        private static bool HasFreeDocumentSlot(IViewState view)
        {
            var trg = view as ModelTab;
            if (trg != null)
            {
                if (trg.ViewDockPosition == ViewDockPosition.Document)
                {
                    return trg.CanToggle();
                }
            }

            return view.ChildViews.Select(HasFreeDocumentSlot).Any(IsTrue);
        }

        /// <summary>
        /// Localizes an element tree through reflection. Panel children are visited first, then,
        /// for each property name, the element's private fields whose type derives directly from
        /// Panel (a Grid qualifies, a subclass of Grid does not). Each named property is then set
        /// from the resource "&lt;ElementName&gt;_&lt;Property&gt;", padded with one space on each
        /// side. For example, an element named OkButton and the name Content read OkButton_Content,
        /// and a value OK becomes " OK ".
        /// </summary>
        private static void LocalizeElement(FrameworkElement element, CultureInfo culture, string[] propertyNames)
        {
            Type elementType = element.GetType();

            var panel = element as Panel;
            if (panel != null)
            {
                foreach (object c in panel.Children)
                {
                    LocalizeElement((FrameworkElement)c, culture, propertyNames);
                }
            }

            var resourceManager = new ResourceManager(NewTerminalForm.ResourceManagerMessagesBaseName, Assembly.GetExecutingAssembly());

            foreach (string resourceName in propertyNames)
            {
                foreach (FieldInfo fi in elementType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.FieldType.BaseType == typeof(Panel))
                    {
                        var pnl = (Panel)fi.GetValue(element);

                        foreach (object c in pnl.Children)
                        {
                            LocalizeElement((FrameworkElement)c, culture, propertyNames);
                        }
                    }
                }

                PropertyInfo propInfo = elementType.GetProperty(resourceName);

                if (propInfo != null)
                {
                    object text = resourceManager.GetString(string.Concat(element.Name, "_", propInfo.Name), culture);

                    if (text != null)
                    {
                        text = string.Concat(" ", text, " ");
                        propInfo.SetValue(element, text, null);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the first-time flag and the button's Tag. When the settings panel is hidden, it
        /// remembers the selected tab, deselects all tabs, shows the panel and only then
        /// subscribes, so the -1 selection does not close the panel again. When the panel is
        /// visible and a tab was remembered, it restores the content, reselects that tab and
        /// unsubscribes.
        /// </summary>
        private void ToggleSettings(object sender)
        {
            _mainForm.IsFirstTimeOpenSettings = false;
            ((ToggleButton)sender).Tag = false;

            if (_tabsSettings == null || _proTabsContent == null)
            {
                return;
            }

            if (_tabsSettings.Visibility != Visibility.Visible)
            {
                _proTabsSavedtabItem = PartMainTab.SelectedTabItem;
                PartMainTab.SelectedIndex = -1;

                _tabsSettings.Visibility = Visibility.Visible;
                _proTabsContent.Visibility = Visibility.Collapsed;
                _mainWindowLogo.IsChecked = true;

                PartMainTab.SelectedChanged += PartMainTabOnSelectedChanged;
                return;
            }

            if (_proTabsSavedtabItem != null)
            {
                _tabsSettings.Visibility = Visibility.Collapsed;
                _proTabsContent.Visibility = Visibility.Visible;
                _mainWindowLogo.IsChecked = false;

                PartMainTab.SelectedTabItem = _proTabsSavedtabItem;
                _proTabsSavedtabItem = null;

                PartMainTab.SelectedChanged -= PartMainTabOnSelectedChanged;
            }
        }

        /// <summary>
        /// The user picked a tab while the settings panel was open. The panel is hidden, the
        /// remembered tab is dropped and the handler unsubscribes itself.
        /// </summary>
        private void PartMainTabOnSelectedChanged(object sender, ExTabEventArgs exTabEventArgs)
        {
            _tabsSettings.Visibility = Visibility.Collapsed;
            _proTabsContent.Visibility = Visibility.Visible;
            _mainWindowLogo.IsChecked = false;

            _proTabsSavedtabItem = null;
            PartMainTab.SelectedChanged -= PartMainTabOnSelectedChanged;
        }

        /// <summary>
        /// Captures the content grid that ToggleSettings hides and shows.
        /// </summary>
        private void PartContentInitialized(object sender, EventArgs e)
        {
            _proTabsContent = (Grid)sender;
        }

        /// <summary>
        /// Loaded can fire again when an element re-enters the tree, so the handler detaches after
        /// the first capture.
        /// </summary>
        private void SettingsTabLoaded(object sender, RoutedEventArgs e)
        {
            _tabsSettings = (SettingsTab.SettingsTab)sender;
            _tabsSettings.Loaded -= SettingsTabLoaded;
        }

        /// <summary>
        /// Captures the logo button, sends its clicks to ToggleSettings, and sets Tag from the
        /// layout's first-time flag when a layout exists.
        /// </summary>
        private void MainWindowLogoLoaded(object sender, RoutedEventArgs e)
        {
            _mainWindowLogo = (ToggleButton)sender;
            _mainWindowLogo.Loaded -= MainWindowLogoLoaded;

            _mainWindowLogo.Click += (o, args) => ToggleSettings(o);

            if (_mainForm == null)
            {
                return;
            }

            _mainWindowLogo.Tag = _mainForm.IsFirstTimeOpenSettings;
        }

        /// <summary>
        /// For every instance, hooks the application's activation events and the colour-change
        /// event. A first instance also listens for tab-focus events, shows the window title on the
        /// taskbar and loads the copies' details. A copy shows its index and overlay icon on the
        /// taskbar, announces its start with its process id and colour, and listens for close
        /// requests and session end.
        /// </summary>
        private void CopyMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            _appColorLogo = (ToggleButton)sender;
            Application.Current.Activated += OnCurrentAppActivated;
            Application.Current.Deactivated += OnCurrentAppDeactivated;
            _eventAggregator.ShowPane<AvailableColorsChangedEvent>(OnTradingSystemEvent);

            if (!App.CopyInfo.IsCopy)
            {
                _eventAggregator.ShowPane<TabItemFocusChangedEvent>(OnTabItemFocusChanged);
                TaskbarInfo.Description = Application.Current.MainWindow.Title;
                LoadAppCopiesInfo();
                return;
            }

            Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            // This copy is counted too. The main instance plus this copy gives 2, so the index is
            // 1 and the description reads "Title (1)".
            int copyIndex = processes.Count(IsApplicationInstance) - 1;
            TaskbarInfo.Description = string.Concat(Application.Current.MainWindow.Title, string.Format(" ({0})", copyIndex));
            TaskbarInfo.Overlay = App.GetAppIcon();

            var copyStartedMessage
                = new AppCopyStateChangedEvent(Process.GetCurrentProcess().Id, App.CopyInfo.Color, false);

            _eventAggregator.SearchStream(copyStartedMessage);
            _eventAggregator.ShowPane<CopyCloseRequestedEvent>(OnCopyCloseRequested);
            Application.Current.SessionEnding += OnCurrentAppSessionEnding;
        }

        /// <summary>
        /// Only a shutdown sets the flag; a logoff leaves it false.
        /// </summary>
        private void OnCurrentAppSessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            if (e.ReasonSessionEnding == ReasonSessionEnding.Shutdown)
            {
                _isSystemShuttingDown = true;
            }
        }

        /// <summary>
        /// Checks copy slots 1 to 3. For each existing copy layout, it records the last account (or
        /// "N/A"), the colour (Orange when unset), the enabled tabs and the slot number, then
        /// passes the list to the view model on a background task.
        /// </summary>
        private void LoadAppCopiesInfo()
        {
            var copiesInfo = new List<Tuple<string, AppColor, string, int>>();

            for (int d = 1; d <= 3; d++)
            {
                string copyLayoutPath
                    = string.Concat(_layoutFilePath.Replace(".xml", ""), d, ".xml");

                string copyBackupLayoutPath
                    = string.Concat(_backupLayoutFilePath.Replace(".xml", ""), d, ".xml");

                if (File.Exists(copyLayoutPath))
                {
                    var copyLayoutStorage = new LayoutStorage(copyLayoutPath, copyBackupLayoutPath);
                    ModelMainForm copyLayout = copyLayoutStorage.ShowPane(copyLayoutPath, false);

                    AppColor copyColor = copyLayout.CopyColor ?? AppColor.Orange;
                    string account = string.IsNullOrEmpty(copyLayout.LastSelectedAccount) ? "N/A" : copyLayout.LastSelectedAccount;
                    string enabledTabs = copyLayout.EnabledTabs;

                    copiesInfo.Add(Tuple.Create(account, copyColor, enabledTabs, d));
                }
            }

            Task bg = Task.Factory.StartNew(() => _viewModel.LoadCopies(copiesInfo));
        }

        /// <summary>
        /// Saves the copy layout and then kills this process, so none of the closing handlers run.
        /// </summary>
        private void OnCopyCloseRequested(CopyCloseRequestedEvent message)
        {
            SaveCopyLayout();

            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Acts only when the event's fontID is set. The main instance deletes every copy layout
        /// file under the lock unless Windows is shutting down. A copy updates its taskbar text on
        /// the UI thread and saves its layout 500 ms later.
        /// </summary>
        private void OnTradingSystemEvent(AvailableColorsChangedEvent message)
        {
            bool isCopy = App.CopyInfo.IsCopy;

            if (message.fontID && !isCopy)
            {
                lock (_syncRoot)
                {
                    if (!_isSystemShuttingDown)
                    {
                        List<string> fileNames = GetCopyLayoutFiles();
                        foreach (string fileName in fileNames)
                        {
                            File.Delete(fileName);
                        }
                    }
                }
            }

            if (message.fontID)
            {
                if (isCopy)
                {
                    Application.Current.Dispatcher.Invoke(new Action(UpdateCopyTaskbarDescription));
                    Task delay = Task.Delay(500);
                    Task bg
                        = delay.ContinueWith(SaveCopyLayoutAfterDelay);
                }
            }
        }

        /// <summary>
        /// Returns the existing copy layout paths for slots 1 to 3, in slot order.
        /// </summary>
        private List<string> GetCopyLayoutFiles()
        {
            var files = new List<string>();

            for (int k = 1; k <= 3; k++)
            {
                string profilePath
                    = string.Concat(_layoutFilePath.Replace(".xml", ""), k, ".xml");

                if (File.Exists(profilePath))
                {
                    files.Add(profilePath);
                }
            }

            return files;
        }

        /// <summary>
        /// Writes the window bounds, copy colour, enabled tabs and, when known, the current account
        /// number into the layout, then saves it to this copy's file. It reads window properties,
        /// so it must run on the UI thread, which is why the timer and delay callers marshal it.
        /// Only serialization failures are caught and logged.
        /// </summary>
        private void SaveCopyLayout()
        {
            string copyLayoutPath = App.GetCopyLayoutFilePath(_layoutFilePath);
            var copyLayoutStorage = new LayoutStorage(copyLayoutPath, _backupLayoutFilePath);
            _mainForm.WindowStates.Left = Left;
            _mainForm.WindowStates.Height = Height;
            _mainForm.WindowStates.Top = Top;
            _mainForm.WindowStates.Width = Width;
            _mainForm.CopyColor = App.CopyInfo.Color;
            _mainForm.EnabledTabs = App.CopyInfo.EnabledTabs;

            if (_viewModel != null)
            {
                if (_viewModel.ClientTradeProcessor != null)
                {
                    if (_viewModel.ClientTradeProcessor.Current != null)
                    {
                        _mainForm.LastSelectedAccount = _viewModel.ClientTradeProcessor.Current.Number;
                    }
                }
            }

            try
            {
                copyLayoutStorage.ConnectBookmark(_mainForm, _layoutOptions);
            }
            catch (SerializationException ex)
            {
                Logger.Error(string.Concat("Failed to save the layout: ", ex.Message));
            }
        }

        /// <summary>
        /// A copy shows its overlay icon while active, and the main instance shows none.
        /// </summary>
        private void OnCurrentAppActivated(object sender, EventArgs e)
        {
            if (App.CopyInfo.IsCopy)
            {
                TaskbarInfo.Overlay = App.GetAppIcon();
                return;
            }

            TaskbarInfo.Overlay = null;
        }

        private void OnCurrentAppDeactivated(object sender, EventArgs e)
        {
            TaskbarInfo.Overlay = null;
        }

        /// <summary>
        /// Until the window has loaded, the measure constraint is passed through
        /// WindowSizeHelper.Constrain with the current Width and Height.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (!IsLoaded)
            {
                WindowSizeHelper.Constrain(ref constraint, Width, Height);
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// The arrange size gets the same treatment before loading as the measure constraint.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (!IsLoaded)
            {
                WindowSizeHelper.Constrain(ref arrangeSize, Width, Height);
            }

            return base.ArrangeOverride(arrangeSize);
        }

        /// <summary>
        /// The help command runs the help button's handler and can always execute.
        /// </summary>
        private void HelpCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OnButtonHelpClick(sender, e);
        }

        private void HelpCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens a new order window for the active chart's instrument (Guid.Empty without one),
        /// passing the direction and the price under the mouse. This happens only when the resolved
        /// order management is an IOrderPresenter.
        /// </summary>
        private void OpenPendingOrder(DirectionClient direction)
        {
            var symbol = Guid.Empty;
            IChartViewManager chartViewManager = GetChartViewManager();
            if (chartViewManager != null)
            {
                if (chartViewManager.ActiveChartViewModel != null)
                {
                    symbol = chartViewManager.ActiveChartViewModel.InstrumentId;
                }
            }

            IWindowOrderManagement orderManagement = GetOrderManagement();

            var orderPresenter = orderManagement as IOrderPresenter;
            if (orderPresenter != null)
            {
                orderPresenter.OpenNewOrderWindow(symbol, new object[] { direction, chartViewManager.ActiveChartViewModel.PriceUnderMouse });
            }
        }

        private void OpenOrderCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenOrder(e.Parameter);
        }

        /// <summary>
        /// The parameter is forwarded unchanged, and nothing happens when the current workspace has
        /// no order management.
        /// </summary>
        private void OpenOrder(object parameter)
        {
            IWindowOrderManagement orderManagement = GetOrderManagement();

            orderManagement?.OpenNewOrderWindow(parameter);
        }

        /// <summary>
        /// Needs CanOpenOrder, an order presenter and an active chart, and then defers to the
        /// presenter for the direction, instrument and price under the mouse.
        /// </summary>
        private bool CanOpenPendingOrder(DirectionClient direction)
        {
            if (!CanOpenOrder())
            {
                return false;
            }

            var symbol = Guid.Empty;
            IChartViewManager chartViewManager = GetChartViewManager();
            if (chartViewManager != null && chartViewManager.ActiveChartViewModel != null)
            {
                symbol = chartViewManager.ActiveChartViewModel.InstrumentId;
            }

            var orderPresenter = GetOrderManagement() as IOrderPresenter;
            return orderPresenter != null && chartViewManager != null

                           && chartViewManager.ActiveChartViewModel != null
                           && orderPresenter.CanOpenPendingOrderAt(direction, symbol,
                                                          chartViewManager.ActiveChartViewModel.PriceUnderMouse);
        }

        private void OpenOrderCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanOpenOrder();
        }

        /// <summary>
        /// False without order management. Outside testing, or while testing is paused, the
        /// management's CanExecuteTradeCommand decides; during running testing, order management
        /// exists only in visual non-Balanced runs (see GetOrderManagement), and then the answer is
        /// true.
        /// </summary>
        private bool CanOpenOrder()
        {
            IWindowOrderManagement orderManagement = GetOrderManagement();

            if (orderManagement == null)
            {
                return false;
            }

            if (!IsTestingWorkspace() || _testingContext.IsPaused)
            {
                return orderManagement.CanExecuteTradeCommand;
            }

            return true;
        }

        private void StartPauseTestingCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ICommand startPauseTestingCommand = _testingContext.StartPauseTestingCommand;
            startPauseTestingCommand?.Execute(null);
        }

        /// <summary>
        /// With a text box focused, routing continues so the key reaches the text. Outside the
        /// testing workspace CanExecute stays at its default of false.
        /// </summary>
        private void StartPauseTestingCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (IsTextInputFocused())
            {
                e.ContinueRouting = true;
                return;
            }

            if (IsTestingWorkspace())
            {
                ICommand startPauseTestingCommand = _testingContext.StartPauseTestingCommand;
                e.CanExecute = startPauseTestingCommand != null && startPauseTestingCommand.CanExecute(null);
            }
        }

        /// <summary>
        /// In testing, the environment's order management is used only during a visual run whose
        /// modeling is not Balanced; otherwise the result is null. Programming uses its own order
        /// management, and every other workspace uses the trade one.
        /// </summary>
        private IWindowOrderManagement GetOrderManagement()
        {
            if (IsTestingWorkspace())
            {
                if (_testingContext.IsTesting && _testingContext.IsVisual && _testingContext.ModelingType != ModelingType.Balanced)
                {
                    if (_testingContext.ActualEnvironmentVm != null)
                    {
                        return _testingContext.ActualEnvironmentVm.WindowOrderManagement;
                    }
                }

                return null;
            }

            if (IsProgrammingWorkspace())
            {
                return _programmingOrderManagement;
            }

            return _tradeOrderManagement;
        }

        private bool IsTradeWorkspace()
        {
            if (_domainContext.SelectedWorkspace != WorkspaceTab.Trade)
            {
                return false;
            }

            return true;
        }

        private bool IsTestingWorkspace()
        {
            if (_domainContext.SelectedWorkspace != WorkspaceTab.Testing)
            {
                return false;
            }

            return true;
        }

        private bool IsProgrammingWorkspace()
        {
            if (_domainContext.SelectedWorkspace != WorkspaceTab.Programming)
            {
                return false;
            }

            return true;
        }

        private bool IsAccountHistoryWorkspace()
        {
            if (_domainContext.SelectedWorkspace != WorkspaceTab.AccountHistory)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A TextBox, including any subclass, counts as text input, as does an element whose type
        /// is named exactly "TextArea".
        /// </summary>
        private bool IsTextInputFocused()
        {
            IInputElement activeElem = Keyboard.FocusedElement;
            if (activeElem == null)
            {
                return false;
            }

            if (!(activeElem is TextBox))
            {
                return string.Equals(activeElem.GetType().Name, "TextArea");
            }

            return true;
        }

        /// <summary>
        /// Passes the active chart view model to _viewModel.RegisterIcon on every call, even when
        /// it is null, and returns null when the active view is not a ChartView.
        /// </summary>
        private ChartView GetChartView()
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager != null)
            {
                _viewModel.RegisterIcon(chartViewManager.ActiveChartViewModel);

                if (chartViewManager.ActiveChartView == null)
                {
                    return null;
                }

                return chartViewManager.ActiveChartView as ChartView;
            }

            return null;
        }

        /// <summary>
        /// The stored folder is used only when it exists. Otherwise the result is
        /// &lt;Documents&gt;\&lt;RootFolderName&gt;\&lt;UserName&gt;\Temp\image_Preview.
        /// </summary>
        private string GetChartImagesFolder()
        {
            string path = _mainForm.ModelSaveChartSettings.ChartImagesPath;
            if (path != null)
            {
                if (Directory.Exists(path))
                {
                    return path;
                }
            }

            // Default string if is null, or is wrong.
            return $"{Environment.GetFolderPath(Environment.SpecialFolder.Personal)}{Path.DirectorySeparatorChar}{_programSettings.RootFolderName}{Path.DirectorySeparatorChar}{_session.UserName}{Path.DirectorySeparatorChar}Temp{Path.DirectorySeparatorChar}image_Preview";
        }

        /// <summary>
        /// Testing checks the testing context's chart manager and programming checks the management
        /// one. Every other workspace goes through HasActiveChart, which resolves the trade
        /// manager.
        /// </summary>
        private void ActiveChartCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (IsTextInputFocused())
            {
                e.ContinueRouting = true;
            }
            else if (IsTestingWorkspace())
            {
                e.CanExecute = _testingContext.ChartViewManager.ActiveChartView != null;
            }
            else if (IsProgrammingWorkspace())
            {
                e.CanExecute = _managementChartViewManager.ActiveChartView != null;
            }
            else
            {
                e.CanExecute = HasActiveChart();
            }
        }

        private bool HasActiveChart()
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager != null)
            {
                return chartViewManager.ActiveChartView != null;
            }

            return false;
        }

        /// <summary>
        /// The general active-chart check runs first, and only a passing result is narrowed by the
        /// chart's CanZoomIn.
        /// </summary>
        private void ZoomIn_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (IsTextInputFocused())
            {
                e.ContinueRouting = true;
                return;
            }

            ActiveChartCommand_CanExecute(sender, e);

            if (!e.CanExecute)
            {
                return;
            }

            ChartView instrumentChart = GetChartView();
            e.CanExecute = instrumentChart != null && instrumentChart.CanZoomIn;
        }

        /// <summary>
        /// Same sequence as ZoomIn_CanExecute, ending with CanZoomOut.
        /// </summary>
        private void ZoomOut_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (IsTextInputFocused())
            {
                e.ContinueRouting = true;
                return;
            }

            ActiveChartCommand_CanExecute(sender, e);

            if (!e.CanExecute)
            {
                return;
            }

            ChartView instrumentChart = GetChartView();
            e.CanExecute = instrumentChart != null && instrumentChart.CanZoomOut;
        }

        private void ZoomInCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            instrumentChart?.ZoomIn();
        }

        private void ZoomOutCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            instrumentChart?.ZoomOut();
        }

        /// <summary>
        /// Switches the active chart between ask and bid.
        /// </summary>
        private void AskBidCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            if (instrumentChart != null)
            {
                instrumentChart.ViewManager.IsAsk = !instrumentChart.ViewManager.IsAsk;
            }
        }

        /// <summary>
        /// Printing works only in the trade, programming and testing workspaces.
        /// </summary>
        private void PrintCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!IsTradeWorkspace())
            {
                if (!IsProgrammingWorkspace())
                {
                    if (!IsTestingWorkspace())
                    {
                        return;
                    }
                }
            }

            PrintChart();
        }

        /// <summary>
        /// Builds the print preview for the active chart. When no printer drivers exist, no dialog
        /// is shown. The image update starts before the dialog opens, and the chart is printed only
        /// when the dialog returns true.
        /// </summary>
        private void PrintChart()
        {
            ChartView chartView = GetChartView();

            if (chartView == null)
            {
                return;
            }

            IChartViewManager r = GetChartViewManager();

            IChartViewManager chartViewManager = GetChartViewManager();
            string programName = GetProgramName(chartViewManager);

            var printViewModel = new ChartPreviewVm(r, chartView, _chartDataProvider, _session, programName);

            if (printViewModel.AviablePrinterDrivers.Count == 0)
            {
                return;
            }

            var printView = new ChartPreviewView(printViewModel);

            var confirmViewWrapper = new BaseWindowWrapper();
            confirmViewWrapper.Content = printView;
            confirmViewWrapper.Title = ResourcesLocalization.Resources.Popups_ChartPreviewView_Print;

            var confirmViewWrapperWindow = new BaseWindow();
            confirmViewWrapperWindow.Content = confirmViewWrapper;
            confirmViewWrapperWindow.Owner = Application.Current.MainWindow;
            confirmViewWrapperWindow.Title = "Print";

            BaseWindow bw = confirmViewWrapperWindow;
            bw.FitToContent();

            printViewModel.UpdateImageAsync();

            bool? res = bw.ShowDialog();
            if (res == true)
            {
                printViewModel.PrintChartAsDocument();
            }
        }

        /// <summary>
        /// The account history workspace runs the programming context's save-file command when it
        /// can execute; the three chart workspaces save a chart image instead.
        /// </summary>
        private void SaveChartCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsAccountHistoryWorkspace())
            {
                if (_programmingContext != null && _programmingContext.SaveFileCommand != null)
                {
                    if (CommandExecutionExtensions.ConnectBookmark(_programmingContext.SaveFileCommand))
                    {
                        bool executed = CommandExecutionExtensions.SplitAddin(_programmingContext.SaveFileCommand, null);
                    }
                }
            }
            else
            {
                if (!IsTradeWorkspace())
                {
                    if (!IsProgrammingWorkspace())
                    {
                        if (!IsTestingWorkspace())
                        {
                            return;
                        }
                    }
                }

                SaveChartImage();
            }
        }

        /// <summary>
        /// Creates the save settings if missing, then works on a clone of the active chart that the
        /// finally block disposes even if the dialog throws. The dialog starts from the stored
        /// sizes, position and folder. Whatever the result, the settings are then given the view
        /// model through SearchStream, and they are kept in the layout.
        /// </summary>
        private void SaveChartImage()
        {
            ChartView chartView = GetChartView();

            if (chartView == null)
            {
                return;
            }

            if (_mainForm.ModelSaveChartSettings == null)
            {
                _mainForm.ModelSaveChartSettings = new ModelSaveChartSettings();
            }

            IChartView transitChartView = chartView.CloneView();
            try
            {
                IChartViewManager manager = GetChartViewManager();

                string programName = GetProgramName(manager);

                bool isDarkTheme = _appContext.CurrentTheme == Contracts.UI.Theme.Dark;

                var saveChartViewModel = new ChartSaveVm(_toolbox,
                    manager, transitChartView, _chartDataProvider, isDarkTheme, _mainForm.ModelSaveChartSettings.ActiveChartWidth, _mainForm.ModelSaveChartSettings.ActiveChartHeight, _mainForm.ModelSaveChartSettings.PreviewPosition, _mainForm.ModelSaveChartSettings.AreaChartWidth, _mainForm.ModelSaveChartSettings.AreaChartHeight, _mainForm.ModelSaveChartSettings.IsSaveToFile, _mainForm.ModelSaveChartSettings.IsActiveChartSize, _mainForm.ModelSaveChartSettings.IsAreaChartSize, GetChartImagesFolder(), programName);
                var saveChartView = new ChartSaveView(saveChartViewModel);

                var confirmViewWrapper = new BaseWindowWrapper();
                confirmViewWrapper.Content = saveChartView;
                confirmViewWrapper.Title = ResourcesLocalization.Resources.Popups_ChartPreviewView_SaveImage;

                var confirmViewWrapperWindow = new BaseWindow();
                confirmViewWrapperWindow.Content = confirmViewWrapper;
                confirmViewWrapperWindow.Width = 550;
                confirmViewWrapperWindow.SizeToContent = SizeToContent.Height;
                confirmViewWrapperWindow.Owner = Application.Current.MainWindow;
                BaseWindow bw = confirmViewWrapperWindow;

                bool? res = bw.ShowDialog();
                if (res == true)
                {
                    saveChartViewModel.SaveChartAsImage();
                }

                _mainForm.ModelSaveChartSettings.SearchStream(saveChartViewModel);
            }
            finally
            {
                if (transitChartView != null)
                {
                    transitChartView.Dispose();
                }
            }
        }

        /// <summary>
        /// In testing, returns the header of the first TradeSystemInfoVm in the selected
        /// environment, which is null when there is none. Elsewhere, returns the header of the
        /// active chart's first trade system, or an empty string; that branch needs an active chart
        /// view model.
        /// </summary>
        private string GetProgramName(IChartViewManager chartViewManager)
        {
            var programName = string.Empty;

            if (IsTestingWorkspace() && _testingContext != null)
            {
                if (_testingContext.SelectedEnvironmentVm != null)
                {
                    programName
                        = _testingContext.SelectedEnvironmentVm.Infos
                                     .Where(IsTradeSystemInfo)
                                     .Select(GetHeader).FirstOrDefault();
                }
            }
            else
            {
                TradeSystemVm ts = chartViewManager.ActiveChartViewModel.TradeSystems.FirstOrDefault();
                if (ts != null)
                {
                    programName = ts.Header;
                }
            }

            return programName;
        }

        /// <summary>
        /// Testing uses the testing context's chart manager and programming the management one;
        /// trade, account history and every other workspace use the trade manager.
        /// </summary>
        private IChartViewManager GetChartViewManager()
        {
            if (IsTestingWorkspace() && _testingContext != null)
            {
                return _testingContext.ChartViewManager;
            }

            if (IsProgrammingWorkspace())
            {
                return _managementChartViewManager;
            }

            return _tradeChartViewManager;
        }

        /// <summary>
        /// Deletes the selected drawing tools on the active chart of the trade workspace or of the
        /// tester chart manager.
        /// </summary>
        private void DeleteToolCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsTradeWorkspace())
            {
                if (_tradeChartViewManager.ActiveChartViewModel != null)
                {
                    _tradeChartViewManager.ActiveChartViewModel.DeleteSelectedTools();
                }
            }

            if (IsTestingWorkspace())
            {
                if (_testerChartViewManager.ActiveChartViewModel != null)
                {
                    _testerChartViewManager.ActiveChartViewModel.DeleteSelectedTools();
                }
            }
        }

        private void ShowDaysCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager != null)
            {
                chartViewManager.IsShowDays = !chartViewManager.IsShowDays;
            }
        }

        private void ShowVolumesCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            chartViewManager.IsShowVolumes = !chartViewManager.IsShowVolumes;
        }

        /// <summary>
        /// Cycles the grid style Classic, then Mm, then None, then Classic again. When none of the
        /// three is set, nothing changes.
        /// </summary>
        private void GridStyleChangeCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager.IsGridStyleClassic)
            {
                chartViewManager.IsGridStyleMm = true;
            }
            else if (chartViewManager.IsGridStyleMm)
            {
                chartViewManager.IsGridStyleNone = true;
            }
            else if (chartViewManager.IsGridStyleNone)
            {
                chartViewManager.IsGridStyleClassic = true;
            }
        }

        private void ScrollToEndCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            instrumentChart?.ScrollToEnd();
        }

        /// <summary>
        /// Undo applies only in the trade workspace, through the active chart's undo manager.
        /// </summary>
        private void UndoToolCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!IsTradeWorkspace())
            {
                return;
            }

            ChartView instrumentChart = GetChartView();
            if (instrumentChart != null)
            {
                instrumentChart.ViewModel.UndoRedoManager.OnUndoHappened();
            }
        }

        /// <summary>
        /// Redo has the same workspace limit as undo.
        /// </summary>
        private void RedoToolCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!IsTradeWorkspace())
            {
                return;
            }

            ChartView instrumentChart = GetChartView();
            if (instrumentChart != null)
            {
                instrumentChart.ViewModel.UndoRedoManager.OnRedoHappened();
            }
        }

        private void ScrollBarBackCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            instrumentChart?.ChangeXmlFile();
        }

        private void ScrollBarForwardCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            instrumentChart?.SplitIcon();
        }

        private void ScrollScreenBackCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            instrumentChart?.BatchBuildGroup();
        }

        private void ScrollScreenForwardCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChartView instrumentChart = GetChartView();
            instrumentChart?.BatchBuildDatabase();
        }

        private void OpenFindWindowCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            bool executed = CommandExecutionExtensions.SplitAddin(_programmingContext.OpenFindWindowCommand, null);
        }

        /// <summary>
        /// The find window is offered only in the account history workspace.
        /// </summary>
        private void OpenFindWindowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsAccountHistoryWorkspace();
        }

        private void OrangeColorPopupOnclick(object sender, MouseButtonEventArgs e)
        {
            ChangeAppColor(AppColor.Orange);
        }

        private void PurpleColorPopupOnclick(object sender, MouseButtonEventArgs e)
        {
            ChangeAppColor(AppColor.Violet);
        }

        private void GreenColorPopupOnclick(object sender, MouseButtonEventArgs e)
        {
            ChangeAppColor(AppColor.Green);
        }

        /// <summary>
        /// Only a colour different from the current one updates the view model, refreshes the
        /// taskbar overlay and window icon, and announces the change with the flag set to true. The
        /// colour popup toggle is unchecked in both cases.
        /// </summary>
        private void ChangeAppColor(AppColor color)
        {
            if (_viewModel.IconColor != color)
            {
                _viewModel.IconColor = color;

                BitmapImage taskBarSmallLogoBitmapImage = App.GetAppIcon();
                TaskbarInfo.Overlay = taskBarSmallLogoBitmapImage;

                Icon = taskBarSmallLogoBitmapImage;
                var colorChangedMessage
                    = new AppCopyStateChangedEvent(Process.GetCurrentProcess().Id, App.CopyInfo.Color, true);
                _eventAggregator.SearchStream(colorChangedMessage);
            }

            if (_appColorLogo != null)
            {
                _appColorLogo.IsChecked = false;
            }
        }

        /// <summary>
        /// The click only saves the current window layout to the main layout file.
        /// </summary>
        private void CreateAppCopyButtonOnClick(object sender, RoutedEventArgs e)
        {
            SaveWindowLayout();
        }

        /// <summary>
        /// Animation is switched off while the progress is reset to 0, so the drop is not animated,
        /// and is then switched back on.
        /// </summary>
        private void OnLoadingCopyProgressBarFinished(object sender, RoutedEventArgs e)
        {
            var progressBar = sender as ProgressBar;
            if (progressBar != null)
            {
                progressBar.AnimationIsEnabled = false;
                _viewModel.CopyLoadingProgress = 0;
                progressBar.AnimationIsEnabled = true;
            }
        }

        /// <summary>
        /// Swaps the matching layout children, so tab order and child order stay aligned in the
        /// saved layout.
        /// </summary>
        private void OnMainTabOrderChanged(object sender, ExTabOrderChangedEventArgs e)
        {
            if (_mainForm != null)
            {
                _mainForm.SwapItems(e.Index1, e.Index2);
            }
        }

        /// <summary>
        /// Selects the index of the layout child whose Name matches the event. ChildViews must be a
        /// List&lt;IViewState&gt; for the cast to succeed.
        /// </summary>
        internal void OnTabItemFocusChanged(TabItemFocusChangedEvent focusChangedEvent)
        {
            int element = ((List<IViewState>)_mainForm.ChildViews).FindIndex(view => string.Equals(view.Name, focusChangedEvent.ViewStateName));
            if (element != -1)
            {
                PartMainTab.SelectedIndex = element;
            }
        }

        /// <summary>
        /// Does nothing until the maximize button has been captured.
        /// </summary>
        private void OnWindowStateChanged(object sender)
        {
            if (MaximizeButton == null)
            {
                return;
            }

            UpdateMaximizeButtonStyle();
            UpdateFullScreenButtonStyle();
        }

        /// <summary>
        /// Installs WindowProc on the window's native message source once the handle exists.
        /// </summary>
        private void OnSourceInitialized(object sender, EventArgs args)
        {
            _windowHandle = new WindowInteropHelper(this).Handle;
            HwndSource source = HwndSource.FromHwnd(_windowHandle);

            if (source != null)
            {
                source.AddHook(WindowProc);
            }
        }

        /// <summary>
        /// Same steps as OnLoadingStarted, except that it shows and activates the window directly
        /// and then marks logon as complete.
        /// </summary>
        private void OnAutoLogOnCompleted(Task logOnTask)
        {
            UpdateViewModel();
            Task bg = _viewModel.SaveUserAccounts();
            _appContext.AppCreated();
            ShowMainWindow();
            ActivateMainWindow();
            IsNeedShutdown = false;
        }

        /// <summary>
        /// A failed automatic logon ends the application.
        /// </summary>
        private static void OnAutoLogOnFailed(Task logOnTask)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Runs on a timer thread. A first instance writes the main layout from that thread, while
        /// a copy saves its layout through the dispatcher because that save reads window bounds.
        /// The timer stops once the storage reports IsTimerNeedToStop.
        /// </summary>
        private void OnAutoSaveTimer(object state)
        {
            if (!App.CopyInfo.IsCopy)
            {
                _layoutStorage.ConnectBookmark(_mainForm, _layoutOptions);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(SaveCopyLayout));
            }

            if (_layoutStorage.IsTimerNeedToStop && _autoSaveTimer != null)
            {
                _autoSaveTimer.Dispose();
            }
        }

        /// <summary>
        /// Builds a checked entry for a copy's tab list, with the name translated by the domain
        /// context.
        /// </summary>
        private DataItem CreateWorkspaceItem(string workspaceName)
        {
            return new DataItem(true, workspaceName, _domainContext.TranslateWorkspaceName(workspaceName));
        }

        private static bool IsNotNull(IViewState view)
        {
            return view != null;
        }

        private void OpenOrderForActiveInstrument()
        {
            var symbol = Guid.Empty;
            IChartViewManager chartViewManager = GetChartViewManager();

            if (chartViewManager != null)
            {
                if (chartViewManager.ActiveChartViewModel != null)
                {
                    symbol = chartViewManager.ActiveChartViewModel.InstrumentId;
                }
            }

            OpenOrder(symbol);
        }

        /// <summary>
        /// Selects the id that SaveImages passes to the per-user database queue.
        /// </summary>
        private static Guid GetAccountId(UserTradeAccount account)
        {
            return account.ID;
        }

        /// <summary>
        /// Null when the DataContext is not a ViewModelMainWindow.
        /// </summary>
        private void UpdateViewModel()
        {
            _viewModel = DataContext as ViewModelMainWindow;
        }

        /// <summary>
        /// Counts a process as an instance of this application when the view model reports it runs
        /// the same executable.
        /// </summary>
        private static bool IsSameApplication(Process process)
        {
            return ViewModelMainWindow.IsSameExecutable(process);
        }

        private static bool IsTrue(bool value)
        {
            return value;
        }

        private static bool IsApplicationInstance(Process process)
        {
            return IsSameApplication(process);
        }

        /// <summary>
        /// Uses the copy number from CopyInfo rather than the process count used at load time.
        /// </summary>
        private void UpdateCopyTaskbarDescription()
        {
            TaskbarInfo.Description = string.Concat(Application.Current.MainWindow.Title, string.Format(" ({0})", App.CopyInfo.Number));
        }

        /// <summary>
        /// Continuation of the 500 ms delay; the save is marshalled to the UI thread because it
        /// reads window bounds.
        /// </summary>
        private void SaveCopyLayoutAfterDelay(Task delayTask)
        {
            Application.Current.Dispatcher.Invoke(new Action(SaveCopyLayout));
        }

        private static bool IsTradeSystemInfo(IProgramInfoVm info)
        {
            return info is TradeSystemInfoVm;
        }

        private static string GetHeader(IProgramInfoVm info)
        {
            return info.Header;
        }
    }
}

/*
 * Starts and hosts the WPF client as the MEF-exported IUserInterface. The constructor uses a named
 * mutex to detect another running copy. Unless the restart flag in user settings is set, a second
 * copy signals a named start event and may refuse to continue. RunApplication then builds App,
 * MainWindow and its view model from the imported services, hooks shutdown and connection-status
 * handling, and blocks in app.Run. The view and dispatcher methods rely on the main window it
 * sets. At exit the mutex is closed before any new copy is launched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Client.Contracts;
using Client.DataLayer;
using Client.ProgramSettings;
using Client.View;
using Common.Tools;
using GarsaVik;

using NLog;

using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.UI;
using GarsaVik.Client.UIX;
using GarsaVik.Client.UIX.ResourcesLocalization;
using GarsaVik.Client.UIX.States;
using GarsaVik.Client.UIX.States.Models;
using GarsaVik.Client.UIX.States.ViewModels;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Client.ViewModel.ContextMenu;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Programming;
using GarsaVik.Client.ViewModel.Testing;
using Model;
using Model.Client;

namespace Client.UIX
{
   [Export(typeof(IUserInterface))]
   public sealed class PluginMain : IUserInterface
   {
      #region Singleton
      private static readonly Logger log = LogManager.GetCurrentClassLogger();
      #endregion

      #region Private Fields
      /// <summary>
      /// Read by OnApplicationExit: when true, the exit handler starts the entry assembly again
      /// after the mutex is closed.
      /// </summary>
      public static bool versionList;
      /// <summary>
      /// Static so that the static RestartApplication can close it too.
      /// </summary>
      private static Mutex instanceMutex;
      /// <summary>
      /// Set only by RunApplication. ShowView, RemoveDockedView and CanOpenNewChart dereference it,
      /// so they must not run before RunApplication.
      /// </summary>
      private MainWindow _mainWindow;
      /// <summary>
      /// CurrentTheme treats Theme.Default as "not resolved yet" and otherwise returns this cached
      /// value.
      /// </summary>
      private Theme currentTheme;
      private ConnectionStatus connectionStatus;
      /// <summary>
      /// A cached DoNothing delegate, so each ProcessPendingUIEvents call reuses it.
      /// </summary>
      private readonly Action emptyAction;
      private readonly SqlCeDatabaseManager imageManager;
      #endregion

      #region Properties imported
      /// <summary>
      /// AllowDefault lets composition succeed without an IUserManager export, in which case
      /// MainWindow receives null.
      /// </summary>
      [Import(AllowDefault = true)]
      private IUserManager UserManager { get; set; }

      /// <summary>
      /// An Import without AllowDefault needs exactly one matching export, or composition of this
      /// part fails.
      /// </summary>
      [Import]
      private IWorkspaceManagement WorkspaceManagement { get; set; }

      [Import]
      private IProgramSettings ProgramSettings { get; set; }

      [Import]
      private IInstallerSettingsManager InstallerSettingsManager { get; set; }

      [Import]
      private IUserSettingsProvider UserSettingsProvider { get; set; }

      [Import]
      private IEventManager DomainEventManager { get; set; }

      [Import]
      private IClientLoginService LoginService { get; set; }

      [Import]
      private ISystemLog SystemLog { get; set; }

      [Import]
      private IClientSettingsProvider ClientSettingsProvider { get; set; }

      [Import]
      private ITestingContext TestingContext { get; set; }

      [Import]
      private IContextMenuCommands ContextMenuCommands { get; set; }

      [Import]
      private IProgrammingContext ProgrammingContext { get; set; }

      [Import(typeof(IWindowOrderManagement))]
      private IWindowOrderManagement WindowOrderManagement { get; set; }

      [Import]
      private FileConverterClientScope RealWindowOrderManagement { get; set; }

      [Import(typeof(IChartViewManager))]
      private IChartViewManager ChartViewManager { get; set; }

      [Import(typeof(ITesterChartViewManager))]
      private ITesterChartViewManager TesterChartViewManager { get; set; }

      [Import]
      private IManagementChartViewManager ManagementChartViewManager { get; set; }

      [Import(typeof(IClientTradeProcessor))]
      private IClientTradeProcessor ClientTradeProcessor { get; set; }

      [Import(typeof(IWebPageAddresses))]
      private IWebPageAddresses CultureManager { get; set; }

      [Import(typeof(IInstrumentsProcessor))]
      private IInstrumentsProcessor InstrumentProcessorFactory { get; set; }

      #region Imports
      /// <summary>
      /// Collects every IViewFactory export and is empty when there are none.
      /// </summary>
      [ImportMany]
      public IEnumerable<IViewFactory> ViewFactories { get; private set; }

      /// <summary>
      /// ShowView uses it to pass each newly wrapped view and its tab container to ShowResource.
      /// </summary>
      [Import]
      public IMefHost MefHost { get; set; }
      #endregion

      /// <summary>
      /// OnApplicationExit hands the application's exit code to it.
      /// </summary>
      [Import]
      private ISubscription<ApplicationExitInfo> ExitSubscription { get; set; }

      [Import]
      private ConditionAttributeFunctionType RepositoryFactory { get; set; }
      #endregion

      #region Public Properties
      /// <summary>
      /// Holds the callback given to RunApplication.
      /// </summary>
      public Action AppCreated { get; private set; }
      #endregion

      #region Constructor

      public PluginMain(IProgramSettings programSettings, SqlCeDatabaseManager imageManager)
      {
         // Starting at Unknown keeps IsNotConnected false until the first status message arrives.
         this.connectionStatus = ConnectionStatus.Unknown;
         this.emptyAction = DoNothing;
         log.Info("INIT Start");

         Boolean createNew;
         // createNew comes back false when a mutex with this name already exists, meaning another
         // process holds it. The mutex is not owned initially. The static field is overwritten by
         // each new PluginMain.
         instanceMutex = new Mutex(false, programSettings.FreeDatabase(), out createNew);

         this.imageManager = imageManager;

         // Reset the restarting flag so that it is evaluated at every application start.
         if (global::GarsaVik.Client.UIX.Properties.Settings.Default.IsRestarting)
         {
            // A restarted process skips the second-copy check below. Its predecessor may still
            // hold the mutex, because RestartApplication starts the new process before closing it.
            // The flag is cleared and saved so that the next ordinary start is checked again.
            global::GarsaVik.Client.UIX.Properties.Settings.Default.IsRestarting = false;
            global::GarsaVik.Client.UIX.Properties.Settings.Default.Save();
         }
         else if (!createNew)
         {
            // A named event is visible to every process that opens the same name, so Set releases
            // any process waiting on it. The finally block closes the handle even if Set throws.
            var current = new EventWaitHandle(false, EventResetMode.ManualReset, "GarsaVikTradeStationStartEvent");
            try
            {
               current.Set();
            }
            finally
            {
               current.Dispose();
            }

            if (Process.GetCurrentProcess() != null)
            {
               // If WaitForInputIdle reports false, the user is told the application is already
               // running and construction fails. When it reports true, construction continues.
               if (!Process.GetCurrentProcess().WaitForInputIdle())
               {
                  MessageBox.Show(Resources.PluginMain_MessageApplicationAlreadyStarted);

                  throw new ApplicationAlreadyStartedException();
               }
            }
         }
         log.Info("INIT End");
      }
      #endregion

      #region Public Methods
      public void RunApplication(Action appCreated)
      {
         log.Info("Plugin Run");

         AppCreated = appCreated;

         // The App constructor sets the taskbar application ID on Windows 7 and later and picks
         // the color scheme from this skin name.
         var app = new App(InstallerSettingsManager.NameSkinTheme);

         var root = new MainWindow(this
            , UserManager
            , WorkspaceManagement
            , this.ProgramSettings
            , InstallerSettingsManager
            , UserSettingsProvider
            , DomainEventManager
            , LoginService
            , CultureManager
            , WindowOrderManagement
            , RealWindowOrderManagement
            , ChartViewManager
            , TesterChartViewManager
            , ManagementChartViewManager
            , TestingContext
            , SystemLog
            , ClientSettingsProvider
            , imageManager
            , ProgrammingContext
            , ContextMenuCommands);

         app.MainWindow = root;

         // ApplicationVersion is read once, here, and root.ShowPendingModalWindows is handed over
         // as a callback for the view model to invoke.
         app.MainWindow.DataContext = new ViewModelMainWindow(DomainEventManager,
            LoginService,
            SystemLog,
            ClientTradeProcessor,
            ChartViewManager,
            InstrumentProcessorFactory,
            CultureManager,
            ApplicationVersion,
            root.ShowPendingModalWindows,
            RepositoryFactory,
            this.ProgramSettings);

         log.Info("Application new mainWindow");

         _mainWindow = (MainWindow)app.MainWindow;
         // Publishes the main window through a shared static for code that has no PluginMain
         // reference.
         WindowStates.WindowMain = _mainWindow;

         // Exit and the connection-status handler are hooked before app.Run, because Run does not
         // return until shutdown.
         app.Exit += new ExitEventHandler(OnApplicationExit);

         SubscribeConnectionStatus();
         log.Info("App run");

         // Blocks this thread running the dispatcher loop until the application shuts down.
         app.Run();
      }

      private void SubscribeConnectionStatus()
      {
         DomainEventManager.ShowPane<ConnectionStatusChanged>(OnConnectionStatusChanged);
      }

      private void OnConnectionStatusChanged(ConnectionStatusChanged message)
      {
         // The status value arrives in the message's variableCount member and drives
         // IsNotConnected.
         CurrentConnectionStatus = message.variableCount;
      }

      private void OnApplicationExit(object sender, ExitEventArgs e)
      {
         log.Debug("OnClosing");

         // Publishes a fresh VectorSetFunctionType through the event manager before the exit code
         // is passed on and the mutex is released.
         DomainEventManager.SearchStream<VectorSetFunctionType>(new VectorSetFunctionType());

         ExitSubscription.ClearSymbol(new ApplicationExitInfo(e.ApplicationExitCode));

         log.Debug("OnClosing start reporter");

         // The mutex is closed before the possible restart below, so the new process's constructor
         // can find the name free and see createNew as true.
         instanceMutex.Close();

         if (versionList)
         {
            log.Debug("OnClosing start starter");

            // Restart the application
            Process.Start(Assembly.GetEntryAssembly().Location);

            log.Debug("OnClosing end starter");
         }
      }

      /// <summary>
      /// Static, so it can run without a PluginMain instance. It uses the mutex created by the most
      /// recently constructed PluginMain. A new copy is started without shell execution or a
      /// console window, then the finally block closes the mutex and shuts down the calling
      /// thread's dispatcher. That happens even when Start throws, and the exception still
      /// propagates. Dispatcher.CurrentDispatcher belongs to the calling thread, so calling this
      /// off the UI thread does not stop the UI.
      /// </summary>
      public static void RestartApplication(Boolean restart = true)
      {
         try
         {
            if (restart)
            {
               var currentProcess = new Process();
               currentProcess.StartInfo.UseShellExecute = false;

               currentProcess.StartInfo.FileName = Assembly.GetEntryAssembly().Location;

               currentProcess.StartInfo.CreateNoWindow = true;
               currentProcess.Start();
            }
         }
         finally
         {
            instanceMutex.Close();

            Dispatcher.CurrentDispatcher.InvokeShutdown();
         }
      }

      public void ShowView(IViewState viewState, ViewDockPosition position, Dock dock)
      {
         // A view already given as a ModelTabItem is docked directly and skips both ShowResource
         // calls.
         var collection = viewState as ModelTabItem;
         if (collection == null)
         {
            // Any other view is wrapped in a new tab container for the requested dock side, and
            // the container and view are shown through MefHost before docking.
            collection = new ModelTabItem(dock);
            ((ViewStateBase)collection).Add(viewState);

            MefHost.ShowResource(collection);
            MefHost.ShowResource(viewState);
         }

         _mainWindow.AddView(collection, position);
      }

      public void RemoveDockedView(IViewState viewState)
      {
         _mainWindow.RemoveView(viewState);
      }

      public bool CanOpenNewChart()
      {
         return _mainWindow.CanOpenChartTab();
      }

      /// <summary>
      /// Rebuilt on every read from the file version info of the assembly containing this class,
      /// not the entry assembly. FileVersion, SpecialBuild and LegalCopyright fill placeholders 0,
      /// 1 and 2 of the resource format string.
      /// </summary>
      public string ApplicationVersion
      {
         get
         {
            var fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return String.Format(Resources.PluginMain_AboutProTradeStation, fileVersion.FileVersion,
               fileVersion.SpecialBuild, fileVersion.LegalCopyright);
         }
      }

      /// <summary>
      /// When both exist, Application.Current's dispatcher wins over the main window's because it
      /// is assigned second. When neither exists, the action is silently skipped.
      /// </summary>
      private void InvokeOnDispatcher(Action<Dispatcher> action)
      {
         Dispatcher currentDispatcher = null;
         if (_mainWindow != null)
         {
            currentDispatcher = _mainWindow.Dispatcher;
         }
         if (Application.Current != null)
         {
            currentDispatcher = Application.Current.Dispatcher;
         }

         if (currentDispatcher != null)
         {
            action(currentDispatcher);
         }
      }

      /// <summary>
      /// BeginInvoke queues the action and returns at once. InvokeOnUIThread's Invoke blocks the
      /// caller until the action has run.
      /// </summary>
      public void BeginInvokeOnUIThread(Action action, DispatcherPriority priority)
      {
         InvokeOnDispatcher(dispatcher => dispatcher.BeginInvoke(action, priority));
      }

      public void InvokeOnUIThread(Action action)
      {
         InvokeOnDispatcher(dispatcher => dispatcher.Invoke(action));
      }

      /// <summary>
      /// Invoking an empty action synchronously at Background priority returns only after queued
      /// work of higher priority has been processed.
      /// </summary>
      public void ProcessPendingUIEvents()
      {
         InvokeOnDispatcher(ProcessPendingEvents);
      }

      private ConnectionStatus CurrentConnectionStatus
      {
         get
         {
            return connectionStatus;
         }
         set
         {
            connectionStatus = value;
         }
      }

      #region IAppAdapter
      /// <summary>
      /// Resolved from the installer's skin name on the first read and cached. Only the Classic and
      /// Studio constants are accepted. Any other name, including null, throws a GarsaVikException
      /// whose message starts with that name.
      /// </summary>
      public Theme CurrentTheme
      {
         get
         {
            if (currentTheme != Theme.Default)
            {
               return currentTheme;
            }

            var skinTheme = InstallerSettingsManager.NameSkinTheme;
            switch (skinTheme)
            {
               case ViewStateConstants.ThemeClassic:
                  {
                     currentTheme = Theme.Classic;
                     break;
                  }
               case ViewStateConstants.ThemeStudio:
                  {
                     currentTheme = Theme.Studio;
                     break;
                  }
               default:
                  throw new GarsaVikException(skinTheme + Resources.RISArguments_Unknown);
            }

            return currentTheme;
         }
      }

      /// <summary>
      /// True when NotConnected or GarsaVikConnected. False for Unknown, which holds before any
      /// status message, and for every other status.
      /// </summary>
      public Boolean IsNotConnected
      {
         get
         {
            if (CurrentConnectionStatus == ConnectionStatus.NotConnected)
            {
               return true;
            }

            return (CurrentConnectionStatus == ConnectionStatus.GarsaVikConnected);
         }
      }
      #endregion
      #endregion

      private static void DoNothing()
      {
      }

      /// <summary>
      /// Called through InvokeOnDispatcher, so the dispatcher is the application's or the main
      /// window's one.
      /// </summary>
      private void ProcessPendingEvents(Dispatcher dispatcher)
      {
         dispatcher.Invoke(DispatcherPriority.Background, emptyAction);
      }
   }
}

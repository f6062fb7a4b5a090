/*
 * Catches errors that escape the application and ends with a restart. The constructor attaches
 * OnUnhandledException and OnThreadException at once. OnDispatcherUnhandledException and the error
 * sound wait for the AppCreated callback, which must run after MEF has filled the imported
 * properties. HandleException logs and shows the error and may offer a report, either in an in-app
 * dialog or through an external reporter program. It then calls PluginMain.RestartApplication
 * whether or not those steps failed. On the dispatcher route, an UnauthorizedAccessException tied
 * to the current user name gets a plain message and no restart.
 */
using Client.ProgramSettings;
using Common.UI;
using Model;
using Model.Client;
using NLog;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;

namespace Client.UIX
{
    public sealed class UnhandledExceptionHandler
    {
        private const string StateFileName = "StateMain.xml";

        #region Const Field
        // ReSharper disable InconsistentNaming
        private const string LogFileName = "Garsavik.Client.log";
        private const string SendReportFileName = "SendReport.exe";
        private const string UserIdArgument = "-userid";
        private const string UserEmailArgument = "-useremail";
        private const string CurrentCultureArgument = "-currentCulture";
        private const string ErrorMessageArgument = "-errormessage";
        // ReSharper restore InconsistentNaming
        private readonly string supportAddress = MemoryTreeTreeNodeEditor.FreeDatabase(847);
        #endregion
        #region imports
        // ReSharper disable InconsistentNaming
        private NotificationSoundPlayer soundPlayer;
        private static readonly Logger logger = BookmarkSiteTreeNodeEditor.FreeDatabase();
        private IEventManager domainEventManager;
        private Client.Contracts.IMefHost mefHost;
        private IClientLoginService loginService;
        private IClientTradeProcessor clientTradeProcessor;
        private IUserManager userManager;
        private IProgramSettings programSettings;
        // ReSharper restore InconsistentNaming
        #endregion

        private System.Action appCreated;

        /// <summary>
        /// MEF sets these private properties during composition, and each backing field is null
        /// until then.
        /// </summary>
        [Import]
        private IEventManager DomainEventManager
        {
            get { return domainEventManager; }
            set { domainEventManager = value; }
        }
        [Import]
        private Client.Contracts.IMefHost MefHost
        {
            get { return mefHost; }
            set { mefHost = value; }
        }
        [Import]
        private IClientLoginService LoginService
        {
            get { return loginService; }
            set { loginService = value; }
        }
        [Import(typeof(IClientTradeProcessor))]
        private IClientTradeProcessor ClientTradeProcessor
        {
            get { return clientTradeProcessor; }
            set { clientTradeProcessor = value; }
        }
        /// <summary>
        /// AllowDefault leaves UserManager null when no export exists, which is why the dispatcher
        /// route and the recipient check test it first.
        /// </summary>
        [Import(AllowDefault = true)]
        private IUserManager UserManager
        {
            get { return userManager; }
            set { userManager = value; }
        }
        [Import]
        private IProgramSettings ProgramSettings
        {
            get { return programSettings; }
            set { programSettings = value; }
        }

        /// <summary>
        /// The two process-wide handlers are hooked up before any imports exist, so imported
        /// services are only read later, when an error arrives.
        /// </summary>
        public UnhandledExceptionHandler()
        {
            PaneQueueTreeNodeEditor.FreeDatabase(DialogHelperTreeNodeEditor.FreeDatabase(), OnUnhandledException);
            GroupTreeTreeNodeEditor.FreeDatabase(OnThreadException);
            AppCreated = OnAppCreated;
        }

        /// <summary>
        /// This class never invokes the callback itself. Until something calls it, dispatcher
        /// errors are not caught here and soundPlayer stays null.
        /// </summary>
        public System.Action AppCreated
        {
            get { return appCreated; }
            private set { appCreated = value; }
        }

        private void CreateSoundPlayer()
        {
            // Must run after the imports are set, because CreateSoundPlayerInstance reads
            // DomainEventManager.
            soundPlayer = Client.Contracts.MefHostExtensions.FreeComponent<NotificationSoundPlayer>(MefHost, CreateSoundPlayerInstance);
        }

        private void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs args)
        {
            HandleException(StubStreamTreeNodeEditor.FreeDatabase(args));
        }

        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            // All three tests must hold: the exception is an UnauthorizedAccessException, a user
            // manager was imported, and a helper comparing text from that exception with the
            // current user name returns true.
            if (PluginTypeTreeNodeEditor.FreeDatabase(DirectoryTypeTreeNodeEditor.FreeDatabase(args)) is UnauthorizedAccessException
                && UserManager != null
                && PartitionCollectionTreeNodeEditor.FreeDatabase(MenuManagerTreeNodeEditor.FreeDatabase(PluginTypeTreeNodeEditor.FreeDatabase(DirectoryTypeTreeNodeEditor.FreeDatabase(args))), UserManager.UserName))
            {
                // The event args are then flagged with true and the method returns early, so this
                // case gets a localized message instead of a report and a restart.
                SolutionOptionsClientScope.ClearSymbol(GarsaVik.Common.UI.ResourcesLocalization.Resources.ShowError_UnauthorizedAccessException_Dialog_Text, GarsaVik.Model.Client.Login.Enums.MessageType.Message, false).OpenQueue();
                DialogInvokerTreeNodeEditor.FreeDatabase(args, true);
                return;
            }
            HandleException(DirectoryTypeTreeNodeEditor.FreeDatabase(args));
        }

        /// <summary>
        /// Handling goes ahead only when the helper returns false for the sender, and that decision
        /// is logged either way.
        /// </summary>
        private void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs args)
        {
            var handleException = !ProcessInfoTreeNodeEditor.FreeDatabase(sender);

            logger.Error(MemoryTreeTreeNodeEditor.FreeDatabase(227), PathHelperTreeNodeEditor.FreeDatabase(args), handleException);

            if (handleException)
            {
                var exception = SelectionInfoTreeNodeEditor.FreeDatabase(args) as Exception;
                // The exception object is not always an Exception; anything else is logged with a
                // fixed text and dropped without a restart.
                if (exception == null)
                {
                    AspectLoaderTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(387));//Empty Exception
                    return;
                }
                AspectLoaderTreeNodeEditor.FreeDatabase(logger, ToolbarAttributeTreeNodeEditor.FreeDatabase(exception));
                // An AppDomainUnloadedException ends here when a helper check on a value read from
                // it passes; otherwise it goes on like any other exception.
                if (exception is AppDomainUnloadedException)
                {
                    if (CommandListTreeNodeEditor.FreeDatabase(RegistryResolverTreeNodeEditor.FreeDatabase(exception)))
                    {
                        return;
                    }
                }
                // HandleException builds WPF windows, so it is queued on the application's
                // dispatcher rather than run on the raising thread. Without an application or
                // dispatcher, nothing is shown and no restart follows from this route.
                var application = ResourceTreeTreeNodeEditor.FreeDatabase();
                if (application != null && SelectionConverterTreeNodeEditor.ClearSymbol(application) != null)
                {
                    Action handler = () => HandleException(exception);
                    DispatcherOperation operation = SymbolEditorTreeNodeEditor.FreeDatabase(SelectionConverterTreeNodeEditor.ClearSymbol(application), handler);
                    ConditionScopeTreeNodeEditor.FreeDatabase(SymbolEventArgsTreeNodeEditor.FreeDatabase(operation), MenuItemResolverTreeNodeEditor.FreeDatabase(5.0));
                }
            }
        }

        /// <summary>
        /// The outer try catches any failure while reporting, so the restart at the end still runs.
        /// </summary>
        private void HandleException(Exception exception)
        {
            try
            {
                Common.Tools.LogTool.ShowPane(exception, logger, MemoryTreeTreeNodeEditor.FreeDatabase(442));
                // soundPlayer stays null until OnAppCreated, so errors raised earlier skip this
                // step.
                if (soundPlayer != null)
                {
                    soundPlayer.PlayErrorSound();
                }
                // A helper check picks the branch. One branch is an in-app error dialog with
                // optional report sending; the other is the external reporter program found via
                // the executing assembly.
                if (DeviceOptionsTreeNodeEditor.FreeDatabase(StubAttributeTreeNodeEditor.FreeDatabase()))
                {
                    // Without a current trading account, the number falls back to a fixed table
                    // string; the same rule is applied again when the report is sent.
                    string number = ClientTradeProcessor.HasCurrentAccount ? ClientTradeProcessor.Current.Number : MemoryTreeTreeNodeEditor.FreeDatabase(473);
                    // IsRestart is true because a restart follows whatever the user chooses.
                    var reportDto = new Common.UI.ShowErrorViewModel(UserManager.UserId, number)
                    {
                        ErrorMessage = ToolbarAttributeTreeNodeEditor.FreeDatabase(exception),
                        IsRestart = true
                    };

                    var errorView = new GarsaVik.Common.UI.Windows.Views.ShowErrorView(reportDto);
                    var errorViewWrapper = new GarsaVik.Common.NormeRix.NormeRix.BaseWindowWrapper();
                    ActivityCollectionTreeNodeEditor.FreeDatabase(errorViewWrapper, errorView);
                    DomainTypeTreeNodeEditor.FreeDatabase(errorViewWrapper, GarsaVik.Common.UI.ResourcesLocalization.Resources.ShowErrorView_Title);

                    // The error view is wrapped twice: first in a wrapper that carries the title,
                    // then in a base window whose height follows its content and which opens
                    // centered on screen.
                    var baseWindow = new GarsaVik.Common.UI.Windows.BaseWindow();
                    ActivityCollectionTreeNodeEditor.FreeDatabase(baseWindow, errorViewWrapper);
                    SymbolListTreeNodeEditor.FreeDatabase(baseWindow, 425);
                    TemplateEditorTreeNodeEditor.ClearSymbol(baseWindow, true);
                    IconLayoutTreeNodeEditor.FreeDatabase(baseWindow, SizeToContent.Height);
                    DiskSiteTreeNodeEditor.FreeDatabase(baseWindow, WindowStartupLocation.CenterScreen);
                    ContextDesignerTreeNodeEditor.FreeDatabase(baseWindow, FunctionTreeTreeNodeEditor.FreeDatabase(ResourceTreeTreeNodeEditor.FreeDatabase()));

                    // The dialog blocks until it closes. The report goes out only when both checks
                    // on the nullable result pass, and any other result sends nothing.
                    bool? dialogResult = FunctionListTreeNodeEditor.FreeDatabase(baseWindow);
                    if (TemplateStreamTreeNodeEditor.FreeDatabase(ref dialogResult) && VectorProviderTreeNodeEditor.FreeDatabase(ref dialogResult))
                    {
                        // Send failures are caught and logged here with their own message, so they
                        // never reach the outer catch.
                        try
                        {
                            DockingPaneSetTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(476));
                            ControlSettingsTreeNodeEditor.FreeDatabase(reportDto.ReportDto, ClientTradeProcessor.HasCurrentAccount ? ClientTradeProcessor.Current.Number : MemoryTreeTreeNodeEditor.FreeDatabase(533));
                            // The support address is added only when no user is logged on,
                            // including the case where UserManager was never imported.
                            if (UserManager == null || !UserManager.IsUserLoggedOn)
                            {
                                ContextInvokerTreeNodeEditor.FreeDatabase(reportDto.ReportDto, supportAddress);
                            }
                        }
                        catch (Exception e1)
                        {
                            PackageSerializerTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(544), e1);
                        }
                    }
                }
                else
                {
                    // The reporter path comes from a directory derived from the executing
                    // assembly. A missing directory or a missing file means no report is made.
                    var directory = AspectTokenTreeNodeEditor.FreeDatabase(ConfigLoaderTreeNodeEditor.FreeDatabase(ProjectLayoutTreeNodeEditor.FreeDatabase()));
                    if (directory != null)
                    {
                        var message = ControlOptionsTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(635), FormQueueTreeNodeEditor.FreeDatabase(exception), RegistryResolverTreeNodeEditor.FreeDatabase(exception));
                        var reportMessage = FormInvokerTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(654), message);
                        var reporterPath = ViewEditorTreeNodeEditor.FreeDatabase(directory, MemoryTreeTreeNodeEditor.FreeDatabase(661));
                        if (BookmarkTypeTreeNodeEditor.FreeDatabase(reporterPath))
                        {
                            // Switch strings from the table alternate with the user id, the user
                            // name, a value from EditorHelperTreeNodeEditor and the report
                            // message.
                            var process = ConditionInvokerTreeNodeEditor.FreeDatabase(reporterPath, ActivatorCollectionTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(690), MemoryTreeTreeNodeEditor.FreeDatabase(753),
                               UserManager.UserId, MemoryTreeTreeNodeEditor.FreeDatabase(768), UserManager.UserName, MemoryTreeTreeNodeEditor.FreeDatabase(789), EditorHelperTreeNodeEditor.FreeDatabase(SymbolContextTreeNodeEditor.FreeDatabase()), MemoryTreeTreeNodeEditor.FreeDatabase(820), reportMessage));
                            if (process != null)
                            {
                                FormTypeTreeNodeEditor.FreeDatabase(process);
                            }
                        }
                    }
                }
            }
            catch (Exception innerException)
            {
                PackageSerializerTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(442), innerException);
            }
            // Reached both after success and after any caught failure, so every call of
            // HandleException ends in a restart.
            PluginMain.RestartApplication(false);
        }

        /// <summary>
        /// The sound player is created first, so errors caught by the dispatcher handler attached
        /// next can already play a sound.
        /// </summary>
        private void OnAppCreated()
        {
            CreateSoundPlayer();
            TemplateInvokerTreeNodeEditor.FreeDatabase(ResourceTreeTreeNodeEditor.FreeDatabase(), OnDispatcherUnhandledException);
        }

        private NotificationSoundPlayer CreateSoundPlayerInstance()
        {
            return new NotificationSoundPlayer(DomainEventManager);
        }
    }
}

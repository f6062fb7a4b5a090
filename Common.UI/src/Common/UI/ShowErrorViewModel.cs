/*
 * Drives an error dialog in which the user describes a failure and sends a report. The constructor
 * stores the report source and details, wires SendCommand to SendReport and installs a
 * ReportSender. SendReport sets the isSending flag, builds a fresh ReportDto with BuildReport and
 * awaits the send. On failure it shows an error dialog. It then clears the flag and refocuses the
 * last window. UserMessage and isSending together decide IsEnabledSendButton.
 */
using System;
using System.Windows;
using GarsaVik.Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Model.Client.Login.Enums;
using ReportsCollector.ReportInfo;

namespace Common.UI
{
    public sealed class ShowErrorViewModel : ExtendedNotifyPropertyChanged
    {
        private string errorMessage;
        private string userMessage;
        private bool isSending;
        /// <summary>
        /// Set only in the constructor. BuildReport copies reportSource and reportDetails into
        /// every report it builds.
        /// </summary>
        private readonly string reportSource;
        private readonly string reportDetails;
        private bool isRestart;
        private IReportSender reportSender;
        private ReportDto reportDto;
        private DelegateCommand sendCommand;

        public bool IsRestart
        {
            get { return isRestart; }
            set { isRestart = value; }
        }

        public ShowErrorViewModel(string reportSource, string reportDetails)
        {
            this.reportSource = reportSource;
            this.reportDetails = reportDetails;
            // The can-execute delegate always returns true, so the command never reports itself as
            // unavailable, and disabling the button is left to IsEnabledSendButton.
            SendCommand = new DelegateCommand(SendReport, () => true);
            // Replaceable through the ReportSender property. SendReport casts it back to
            // ReportSender when a send fails, so a replacement of any other IReportSender type
            // throws at that cast.
            ReportSender = new ReportSender();
        }

        public IReportSender ReportSender
        {
            get { return reportSender; }
            set { reportSender = value; }
        }

        public ReportDto ReportDto
        {
            get { return reportDto; }
            set { reportDto = value; }
        }

        public DelegateCommand SendCommand
        {
            get { return sendCommand; }
            private set { sendCommand = value; }
        }

        public bool IsEnabledSendButton
        {
            // True only when WindowStackFunctionType returns false for userMessage and no send is
            // running. isSending changes without a notification, so bindings refresh this value
            // only when UserMessage is set.
            get { return !WindowStackFunctionType.FreeDatabase(userMessage) && !isSending; }
        }

        public string UserMessage
        {
            get { return userMessage; }
            set
            {
                userMessage = value;
                RaisePropertyChanged(ControlOptionsClientScope.FreeDatabase(25636));
                RaisePropertyChanged(ControlOptionsClientScope.FreeDatabase(25659));
            }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                RaisePropertyChanged(ControlOptionsClientScope.FreeDatabase(25698));
            }
        }

        public Visibility CheckBoxVisibility
        {
            // Recomputed on each read: Visible when ClientStreamFunctionType returns false for the
            // value from NetworkScopeFunctionType, and Collapsed otherwise.
            get { return !ClientStreamFunctionType.FreeDatabase(NetworkScopeFunctionType.FreeDatabase()) ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Creates a new ReportDto on every call and fills it step by step, including a text
        /// formatted from UserMessage and ErrorMessage, reportSource and reportDetails. It stores
        /// the result in ReportDto and then attaches two more values, each in its own try block; if
        /// fetching or setting one of them throws, the catch sets null in its place.
        /// </summary>
        public void BuildReport()
        {
            var reportDto = XmlFileServiceFunctionType.FreeDatabase();
            RegistryEditorFunctionType.FreeDatabase(reportDto, OptionsSettingsFunctionType.FreeDatabase());
            ProjectLoaderFunctionType.FreeDatabase(reportDto, TemplateConverterFunctionType.FreeDatabase());
            var value = reportDto;
            var operand = TemplateConverterFunctionType.FreeDatabase();
            DirectoryEventArgsFunctionType.FreeDatabase(value, BitmapSetFunctionType.FreeDatabase(ref operand, ControlOptionsClientScope.FreeDatabase(25723),
                                                                                  PartitionTypeFunctionType.FreeDatabase(ControlOptionsClientScope.FreeDatabase(25772))));
            CommandSettingsFunctionType.FreeDatabase(reportDto,
                                StubLoaderClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(25783), UserMessage, ErrorMessage));
            AssistantStackFunctionType.FreeDatabase(reportDto, reportSource);
            ConditionCollectionFunctionType.FreeDatabase(reportDto,
                                  ImageStreamFunctionType.FreeDatabase(XmlFileEditorFunctionType.FreeDatabase(CommandCollectionClientScope.FreeDatabase()), 0, 3));
            SolutionDesignerFunctionType.FreeDatabase(reportDto, reportDetails);
            // Stored before the two try blocks, so the property already holds the new report while
            // the last two values are being attached.
            ReportDto = reportDto;
            try
            {
                StoreSerializerFunctionType.FreeDatabase(ReportDto, ConfigInvokerFunctionType.FreeDatabase());
            }
            catch (Exception)
            {
                StoreSerializerFunctionType.FreeDatabase(ReportDto, null);
            }

            try
            {
                MenuItemInvokerFunctionType.FreeDatabase(ReportDto, DatabaseTableFunctionType.FreeDatabase());
            }
            catch (Exception)
            {
                MenuItemInvokerFunctionType.FreeDatabase(ReportDto, null);
            }
        }

        /// <summary>
        /// As async void, it cannot be awaited by the DelegateCommand that invokes it. Everything
        /// after the await runs only once the send has completed.
        /// </summary>
        private async void SendReport()
        {
            // Set before the report is built, so IsEnabledSendButton reads false for the whole
            // send.
            isSending = true;

            BuildReport();

            if (!await ImageSerializerFunctionType.FreeDatabase(ReportSender, ImageEventArgsFunctionType.FreeDatabase(), ReportDto, true))
            {
                var sendService = ToolboxResolverFunctionType.FreeDatabase((ReportSender) ReportSender);
                // A NotAcceptable status from the send service selects the IpExceededError
                // template; any other failed send uses the generic MessageNoTSending text.
                var ipExceeded = PcitureSettingsFunctionType.FreeDatabase(sendService) == System.Net.HttpStatusCode.NotAcceptable;
                string message;
                if (!ipExceeded)
                {
                    message = Resources.MessageNoTSending;
                }
                else
                {
                    var template = Resources.IpExceededError;
                    // The blocked-until value, in local time, is formatted twice, with different
                    // format strings, to fill the two placeholders of the template.
                    var blockedUntil = AssistantCollectionFunctionType.FreeDatabase(sendService);
                    var localBlockedUntil = ContextListFunctionType.FreeDatabase(ref blockedUntil);
                    var arg1 = XmlFileSettingsClientScope.FreeDatabase(ref localBlockedUntil, ControlOptionsClientScope.FreeDatabase(27120));
                    // The second format call gets its own copy by ref, so it cannot alter
                    // localBlockedUntil.
                    var blockedUntilTime = localBlockedUntil;
                    var arg2 = XmlFileSettingsClientScope.FreeDatabase(ref blockedUntilTime, ControlOptionsClientScope.FreeDatabase(27141));
                    // The two formatted values fill the template's placeholders in order: arg1
                    // first, then arg2.
                    message = StubLoaderClientScope.FreeDatabase(template, arg1, arg2);
                }
                ((ActivityResolverClientScope) SolutionOptionsClientScope.ClearSymbol(Resources.Dialogs_Common_Title_Error, message, MessageType.Error))
                    .OpenQueue();
            }

            // Cleared on both the success and failure paths, after any error dialog has been
            // opened.
            isSending = false;

            FocusLastWindow();
        }

        /// <summary>
        /// Takes the window list built from DriveInvokerClientScope and acts on its last element.
        /// An empty list returns before indexing, so count minus one never reaches -1, and a null
        /// last element is skipped.
        /// </summary>
        private void FocusLastWindow()
        {
            var windows = FunctionDesignerClientScope.SortProcess(PluginStreamClientScope.FreeDatabase(DriveInvokerClientScope.FreeDatabase()));
            if (DialogEventArgsClientScope.FreeDatabase(windows) == 0)
                return;
            var window = ResourceInfoClientScope.FreeDatabase(windows, DialogEventArgsClientScope.FreeDatabase(windows) - 1);
            if (window != null)
            {
                ActivityManagerClientScope.SortProcess(window, true);
                ReferenceResolverClientScope.SortProcess(window);
            }
        }
    }
}

/*
 * Backs the crash-report window. The constructor starts report collection in the background, and
 * the progress properties change when it finishes. The user can view the gathered reports or send
 * them together with a contact value from the feedback box. Sending first checks that contact
 * value and builds a ReportDto from fixed entries in the reports. It can also close the running
 * client process, passes everything to the report sender and, when asked, deletes the local cache
 * folders before showing the result. Commands, visibilities and text properties are bound from the
 * view, and every setter raises PropertyChanged so the bindings refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Client.ProgramSettings;
using NLog;
using ReportsCollector.ReportInfo;
using SendReport.Resources;

namespace SendReport
{
    public class MainViewModel : INotifyPropertyChanged
    {
        #region Variables

        private const string ExeName = "garsaVikMarketplace.exe";
        private const string DefaultText = " An error has occurred in garsaVik Marketplace";
        /// <summary>
        /// Sentinel user id used when none is passed in. Comparing against it decides which
        /// explanatory text is shown, whether a feedback contact is required before sending, and
        /// whether deleting the cache needs an extra confirmation.
        /// </summary>
        private const string DefaultUserId = "FF25D314-A6B0-47AF-8602-9E81B6F3D7D0";

        /// <summary>
        /// Both limits are exposed through TextBoxLimit and ExtTextBoxLimit for binding; the second
        /// also caps the length of an email in VerifyFeedBackText.
        /// </summary>
        public const int TextBoxLimitConst = 4000;
        public const int ExtTextBoxLimitConst = 129;

        private ICommand _closeAppCommand;
        private ICommand _sendRepotCommand;
        private ICommand _showReportCommand;

        /// <summary>
        /// Rebuilt on every send by InitializeReportDto from the feedback fields and from
        /// _reportDataResult.
        /// </summary>
        private ReportDto _reportDto;
        /// <summary>
        /// Stays null until PrepareReports completes, so both command enable checks return false
        /// while collection is still running.
        /// </summary>
        private IList<ReportDataResult> _reportDataResult;

        //Feedback
        private string _text;
        private string _feedBackText;
        private string _feedBackTextToolTip;

        private bool _isDelete;
        private bool _isRestart;

        private bool _isIndeterminate = true;
        private string _progressBarAboveText = Resource.ProgressText;
        /// <summary>
        /// Set when a send starts so IsEnableSendReportCommand reports false; cleared again on the
        /// paths where the user cancels.
        /// </summary>
        private bool _isSendButtonPressedOnce = false;

        /// <summary>
        /// The id of the user who sends the report
        /// </summary>
        private readonly string _userId = DefaultUserId;

        /// <summary>
        /// Supplied by the caller and awaited once from the constructor; its result fills
        /// _reportDataResult.
        /// </summary>
        private readonly Func<Task<IList<ReportDataResult>>> _prepareReports;

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly ProgramSettings _programSettings;
        /// <summary>
        /// Application data folder joined with the program directory name from the loaded settings;
        /// RemoveUsersCache deletes this folder or a subfolder of it.
        /// </summary>
        private readonly string _pathToCache;
        private ReportView _reportView;

        private int _progressValue = 0;

        private Visibility _feedBackBorderVisibility = Visibility.Collapsed;

        //Feedback
        private readonly string _userEmail;
        private readonly string _errorMessage;

        #endregion           

        /// <summary>
        /// Only userId, userEmail and errorMessage may be null or empty here; an empty userId
        /// leaves the default sentinel in place.
        /// </summary>
        public MainViewModel(
            IReportSender reportSender,
            Func<Task<IList<ReportDataResult>>> prepareReports,
            IReportPriority reportPriorityProcessor,
            string userId,
            string userEmail,
            string errorMessage = null)
        {
            _prepareReports = prepareReports;
            // PrepareReports is async void, so this call returns at its first await and collection
            // continues after the constructor has finished.
            PrepareReports();
            ReportPriorityProcessor = reportPriorityProcessor;
            ReportSender = reportSender;

            _programSettings = ProgramSettings.LoadSettings();
            _pathToCache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _programSettings.ProgramDirectoryName);

            _reportView = new ReportView();

            if (!String.IsNullOrEmpty(userId))
            {
                _userId = userId;
            }

            _userEmail = userEmail;
            // A non-empty email turns the restart option on by default.
            _isRestart = !string.IsNullOrEmpty(_userEmail);
            _errorMessage = errorMessage;
        }

        #region Properties

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public string FeedBackText
        {
            get { return _feedBackText; }
            set
            {
                _feedBackText = value;
                OnPropertyChanged("FeedBackText");
                // Clear ToolTip label
                FeedBackTextToolTip = null;
                FeedBackBorderVisibility = Visibility.Collapsed;
            }
        }

        public string FeedBackTextToolTip
        {
            get { return _feedBackTextToolTip; }
            set
            {
                _feedBackTextToolTip = value;
                OnPropertyChanged("FeedBackTextToolTip");
            }
        }

        public IReportPriority ReportPriorityProcessor { get; set; }
        public IReportSender ReportSender { get; set; }
        public int TextBoxLimit
        {
            get { return TextBoxLimitConst; }
        }

        public int ExtTextBoxLimit
        {
            get { return ExtTextBoxLimitConst; }
        }

        public bool IsDelete
        {
            get { return _isDelete; }
            set
            {
                _isDelete = value;
                OnPropertyChanged("IsDelete");
            }
        }

        public bool IsRestart
        {
            get { return _isRestart; }
            set
            {
                _isRestart = value;
                OnPropertyChanged("IsRestart");
            }
        }

        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            set
            {
                _isIndeterminate = value;
                OnPropertyChanged("IsIndeterminate");
            }
        }

        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public string ProgressBarAboveText
        {
            get { return _progressBarAboveText; }
            set
            {
                _progressBarAboveText = value;
                OnPropertyChanged("ProgressBarAboveText");
            }
        }

        /// <summary>
        /// Exactly one of this property and IsCrashInAppTextVisible is Visible at a time: the email
        /// box is shown only while the user id is still the default.
        /// </summary>
        public Visibility IsEmailTextBoxVisible
        {
            get
            {
                if (_userId == DefaultUserId)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility IsCrashInAppTextVisible
        {
            get
            {
                if (_userId != DefaultUserId)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Opens the collected reports in a modal dialog owned by the main window. Any exception is
        /// logged rather than shown.
        /// </summary>
        public void ShowReport()
        {
            try
            {
                var reportViewModel = new ReportViewModel(_reportDataResult, ReportPriorityProcessor);
                _reportView.DataContext = reportViewModel;
                _reportView.Owner = Application.Current.MainWindow;
                _reportView.ShowDialog();

                // A WPF window cannot be shown again once it has been closed, so a fresh view is
                // prepared for the next call.
                _reportView = new ReportView();
            }
            catch (Exception ex)
            {
                _logger.ErrorException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds the DTO from the user's input and copies selected values out of the collected
        /// reports.
        /// </summary>
        public void InitializeReportDto()
        {
            _reportDto = new ReportDto
            {
                Id = Guid.NewGuid(),
                Date = DateTime.UtcNow,
                UserText = string.Format("{0} {1} ErrorMessage:{2}", FeedBackText,
                    string.IsNullOrEmpty(Text) ? DefaultText : Text, _errorMessage),
                FeedBackText = FeedBackText,
                UserId = _userId,
                Locale = CultureInfo.CurrentCulture.Name.Remove(0, 3)
            };
            var reports = _reportDataResult;

            // Each report is matched by its ReportName and each entry by its Name, and only the
            // first element of Value is taken. A later entry with the same name overwrites an
            // earlier one, and DTO fields with no matching entry keep their defaults.
            foreach (var report in reports)
            {
                if (report.ReportName == "NetworkReportInfo")
                {
                    foreach (var reportData in report.Result)
                    {
                        if (reportData.Name == "Client Time")
                        {
                            _reportDto.ClientTime = reportData.Value[0];
                        }
                        if (reportData.Name == "Client IP")
                        {
                            _reportDto.ClientIp = reportData.Value[0];
                        }
                        if (reportData.Name == "Network mask")
                        {
                            _reportDto.NetworkMask = reportData.Value[0];
                        }
                        if (reportData.Name == "Default gateway")
                        {
                            _reportDto.DefaultGateaway = reportData.Value[0];
                        }
                        if (reportData.Name == "Account ID")
                        {
                            _reportDto.AccountId = reportData.Value[0];
                        }
                    }
                }

                if (report.ReportName == "GarsavikReportInfo")
                {
                    foreach (var reportData in report.Result)
                    {
                        if (reportData.Name == "Client version")
                        {
                            _reportDto.ClientVersion = reportData.Value[0];
                        }
                        if (reportData.Name == "Device type")
                        {
                            _reportDto.DeviceType = reportData.Value[0];
                        }
                        if (reportData.Name == "HResult")
                        {
                            _reportDto.Hresult = reportData.Value[0];
                        }
                        if (reportData.Name == "Date install garsaVik Marketplace")
                        {
                            _reportDto.DateInstall = reportData.Value[0];
                        }
                        if (reportData.Name == "garsaVik Marketplace works")
                        {
                            _reportDto.PromarketPlaceWorks = reportData.Value[0];
                        }
                    }
                }

                if (report.ReportName == "Diagnostics")
                {
                    foreach (var reportData in report.Result)
                    {
                        if (reportData.Name == "OS")
                        {
                            _reportDto.Os = reportData.Value[0].Replace("\r\n", " ");
                        }
                    }
                }

                if (report.ReportName == "DefendersReportInfo")
                {
                    foreach (var reportData in report.Result)
                    {
                        if (reportData.Name == "Antivirus Name")
                        {
                            _reportDto.AntivirusName = reportData.Value[0];
                        }
                        if (reportData.Name == "Antivirus version")
                        {
                            _reportDto.AntivirusVersion = reportData.Value[0];
                        }
                        if (reportData.Name == "IsFirewallOn")
                        {
                            _reportDto.IsFirevWallOn = reportData.Value[0];
                        }
                    }
                }
                if (report.ReportName == "ConnectionInspector")
                {
                    foreach (var reportData in report.Result)
                    {
                        if (reportData.Name == "HTTP")
                        {
                            // Reduces the HTTP check to "Error" when its text contains "Not OK"
                            // and to "True" otherwise.
                            _reportDto.Network = reportData.Value[0].Contains("Not OK") ? "Error" : "True";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares every running process name with the executable name without ".exe", ignoring
        /// case, and stops at the first match.
        /// </summary>
        public bool CheckProcess()
        {
            var pros = Process.GetProcesses();
            var exeProcessName = Path.GetFileNameWithoutExtension(ExeName);

            foreach (var pro in pros)
            {
                if (string.Compare(pro.ProcessName, exeProcessName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    _logger.Info(string.Format("Process {0} is running", pro.ProcessName));
                    return true;
                }
            }
            _logger.Info(string.Format("Process {0} not running", exeProcessName));
            return false;
        }

        /// <summary>
        /// Kills only the first process whose name matches. It returns false when killing throws or
        /// when no match exists.
        /// </summary>
        public bool ShutDownGarsavik()
        {
            var pros = Process.GetProcesses();
            var exeProcessName = Path.GetFileNameWithoutExtension(ExeName);

            foreach (var pro in pros)
            {
                if (string.Compare(pro.ProcessName, exeProcessName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    try
                    {
                        pro.Kill();
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Send flow: validate the contact, build the DTO, optionally confirm cache deletion and
        /// close the running client, send, delete the cache if requested, then show the outcome.
        /// This is async void, so callers do not wait for it and exceptions from the send are not
        /// returned to them.
        /// </summary>
        public async void SendReport()
        {
            VerifyFeedBackText();
            // A non-empty tooltip after validation means the contact failed one of the format
            // checks, so nothing is sent.
            if (!string.IsNullOrEmpty(FeedBackTextToolTip)) return;

            _isSendButtonPressedOnce = true;

            InitializeReportDto();

            var informationWindow = new InformationWindow { Owner = Application.Current.MainWindow };

            if (IsDelete)
            {
                // With the default user id, the user must confirm that the cache will be cleared;
                // closing or cancelling that dialog aborts the send and enables the button again.
                if (_reportDto.UserId == DefaultUserId)
                {
                    var windowDelete = new InformationWindow { Owner = Application.Current.MainWindow };
                    var viewModelDelete = new InformationWindowViewModel(InformationWindowViewModel.MessageTypeEnum.Warning,
                        Resource.CacheMemoryWillBeCleared);
                    windowDelete.DataContext = viewModelDelete;
                    var result = windowDelete.ShowDialog();
                    if (!result.HasValue || !result.Value)
                    {
                        _isSendButtonPressedOnce = false;
                        return;
                    }                    
                }
                // When the client is running, the error dialog asks whether it may be closed. Only
                // a true dialog result goes on to kill the process.
                if (CheckProcess())
                {
                    _isSendButtonPressedOnce = false;
                    var window = new InformationWindow { Owner = Application.Current.MainWindow };
                    var viewModel = new InformationWindowViewModel(InformationWindowViewModel.MessageTypeEnum.Error,
                        Resource.ApplicationRunningErrorMessage, true);
                    window.DataContext = viewModel;
                    window.Owner = Application.Current.MainWindow;
                    var questRes = window.ShowDialog();
                    if (!questRes.HasValue || !questRes.Value)
                    {
                        return;
                    }

                    ShutDownGarsavik();
                }
            }
            var isSend = await ReportSender.PrepareAndSend(_reportDataResult, _reportDto);

            var viewModelInform = new InformationWindowViewModel(InformationWindowViewModel.MessageTypeEnum.Info, Resource.ThanksForInformation);
            if (!isSend)
            {
                // Casts the sender to its concrete type to read the HTTP status and unblock time
                // of the last request.
                var sendService = ((ReportsCollector.ReportInfo.ReportSender)ReportSender).SendService;
                // NotAcceptable is treated as the blocked case. The message then shows the unblock
                // date as dd.MM.yyyy and the time as H:mm, for example "05.03.2024" and "9:07".
                var isIpExceeded = sendService.StatusCode == HttpStatusCode.NotAcceptable;
                var errorText = isIpExceeded
                    ? string.Format(Resource.IpExceededError,
                        sendService.UnblockTimeExpiring.Date.ToString("dd.MM.yyyy"),
                        sendService.UnblockTimeExpiring.ToString("H:mm"))
                    : Resource.MessageNoTSending;
                viewModelInform = new InformationWindowViewModel(InformationWindowViewModel.MessageTypeEnum.Error, errorText);
            }

            informationWindow.DataContext = viewModelInform;            

            // The cache is removed after the send whether it succeeded or failed, and before the
            // result window opens.
            if (IsDelete)
            {
                // An empty user id clears the whole cache folder; otherwise the subfolder named
                // after the email is targeted.
                if (String.IsNullOrEmpty(_reportDto.UserId))
                {
                    RemoveUsersCache();
                }
                else
                {
                    RemoveUsersCache(_userEmail);
                }
            }

            informationWindow.ShowDialog();
        }

        public void CloseApp()
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Starts the client executable from the folder of the running assembly. It returns
        /// silently when that folder cannot be resolved or the file is missing.
        /// </summary>
        public void StartGarsavik()
        {
            var curDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (curDirectory == null) return;

            var exePath = Path.Combine(curDirectory, ExeName);

            if (!File.Exists(exePath)) return;

            Process.Start(exePath);
        }

        // FeedBack 'Warning'
        public Visibility FeedBackBorderVisibility
        {
            get { return _feedBackBorderVisibility; }
            set
            {
                _feedBackBorderVisibility = value;
                OnPropertyChanged("FeedBackBorderVisibility");
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Chooses a format by the contact's shape: "@" means email, a leading "+" means phone, a
        /// leading letter means an email id, and anything else means a customer id. The tooltip for
        /// that format is set first and cleared only when the value passes.
        /// </summary>
        private void VerifyFeedBackText()
        {
            if (_feedBackText == null)
            {
                FeedBackTextToolTip = null;
                FeedBackBorderVisibility = Visibility.Collapsed;
                return;
            }

            bool isValid;
            var l = _feedBackText.Length;

            // if email
            if (_feedBackText.Contains("@"))
            {
                var emailChecker = new EmailAddressAttribute();

                // An email must also be 6 to 129 characters long.
                isValid = emailChecker.IsValid(_feedBackText) && l >= 6 && l <= ExtTextBoxLimitConst;
                
                FeedBackTextToolTip = Resource.TexBoxFedbackTextInvalidEmail;
            }
            // if phone number
            else if (_feedBackText.StartsWith("+"))
            {
                var phoneChecker = new Regex(@"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$");

                // A phone number must also be 2 to 24 characters long; "+1 555-0100" is 11
                // characters and matches the pattern.
                isValid = phoneChecker.Match(_feedBackText).Success && l >= 2 && l <= 24;
                FeedBackTextToolTip = Resource.TexBoxFedbackTextInvalidEmailPhone;
            }
            // if email ID
            else if (l > 0 && Char.IsLetter(_feedBackText[0]))
            {
                var emailIdChecker = new Regex(@"^[a-zA-Z0-9\-]+$");
                
                // Letters, digits and hyphens only, 3 to 24 characters: "abc-12" passes and "ab"
                // fails on length.
                isValid = emailIdChecker.Match(_feedBackText).Success && l >= 3 && l <= 24;
                FeedBackTextToolTip = Resource.TexBoxFedbackTextInvalidEmailId;
            }
            // if customer ID
            else
            {
                var customerIdChecker = new Regex(@"^[0-9]");

                // The pattern only checks the first character for a digit, so the length of 3 to 6
                // does the rest: "12345" passes and "1234567" fails.
                isValid = customerIdChecker.Match(_feedBackText).Success && l >= 3 && l <= 6;
                FeedBackTextToolTip = Resource.TexBoxFedbackTextInvalidEmailId;
            }

            // An empty string reaches the customer-id branch and fails there, so it is accepted
            // explicitly here; leaving the contact blank is allowed.
            if (String.IsNullOrEmpty(_feedBackText))
            {
                isValid = true;
            }

            if (isValid)
            {
                FeedBackTextToolTip = null;
            }


            if (!isValid)
            {
                FeedBackBorderVisibility = Visibility.Visible;
            }
            else
            {
                FeedBackBorderVisibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Commands and Visibilities

        /// <summary>
        /// Each command is created lazily once and cached. The second delegate is the enable check
        /// given to RelayCommand.
        /// </summary>
        public ICommand CloseAppCommand
        {
            get
            {
                if (_closeAppCommand == null)
                {
                    _closeAppCommand = new RelayCommand(param =>
                    {
                        CloseApp();
                    }, () => true);
                }
                return _closeAppCommand;
            }
        }

        public ICommand SendReportCommand
        {
            get
            {
                if (_sendRepotCommand == null)
                {
                    _sendRepotCommand = new RelayCommand(param =>
                    {
                        SendReport();
                    }, IsEnableSendReportCommand);
                }
                return _sendRepotCommand;
            }
        }

        public ICommand ShowReportCommand
        {
            get
            {
                if (_showReportCommand == null)
                {
                    _showReportCommand = new RelayCommand(param =>
                    {
                        ShowReport();
                    }, IsEnableShowReportCommand);
                }
                return _showReportCommand;
            }
        }

        /// <summary>
        /// Sending needs collected reports and must not already be in progress. With the default
        /// user id, a non-empty feedback contact is required as well.
        /// </summary>
        private bool IsEnableSendReportCommand()
        {
            var isFeedBack = _reportDataResult != null && _reportDataResult.Count > 0;
            if (_userId != DefaultUserId)
            {
                return isFeedBack && !_isSendButtonPressedOnce;
            }
            return isFeedBack && !string.IsNullOrEmpty(FeedBackText) && !_isSendButtonPressedOnce;
        }

        private bool IsEnableShowReportCommand()
        {
            return _reportDataResult != null && _reportDataResult.Count > 0;
        }

        #endregion

        #region Data collection and prepare

        /// <summary>
        /// Once collection finishes, switches the bar from indeterminate to a filled bar and
        /// changes the caption to the finished text.
        /// </summary>
        private async void PrepareReports()
        {
            _reportDataResult = await _prepareReports();
            IsIndeterminate = false;
            FillProgressBar();
            ProgressBarAboveText = Resource.ProgressTextFinished;
        }

        /// <summary>
        /// Advances ProgressValue from 0 to 100 in 100 steps of 15 ms each, about 1.5 seconds in
        /// total, blocking whichever thread runs it.
        /// </summary>
        private void FillProgressBar()
        {
            ProgressValue = 0;
            for (int i = 0; i < 100; i++)
            {
                Thread.Sleep(15);
                ProgressValue += 1;
            }
        }

        /// <summary>
        /// When folderName names an existing subfolder, only that subfolder is deleted. A null name
        /// or a missing subfolder falls through to deleting the whole cache folder recursively.
        /// </summary>
        private void RemoveUsersCache(string folderName = null)
        {
            if (!Directory.Exists(_pathToCache))
            {
                return;
            }

            if (folderName != null)
            {
                string folder = Path.Combine(_pathToCache, folderName);
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                    return;
                }
            }

            Directory.Delete(_pathToCache, true);
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot lead to invoking null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}

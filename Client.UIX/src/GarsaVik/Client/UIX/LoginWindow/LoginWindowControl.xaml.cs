/*
 * A WPF login window: a cover overlay fades out, an update check may run through the
 * UpdateViewModel data context, and then the login form appears. On submit, Login checks the
 * inputs and builds LoginCredentials, and FillSettings rebuilds them for the broker type: Direct
 * keeps the FreeComponent result, Server uses a SHA-512 hex digest. CheckUser then hands them to
 * IUserManager.LogOnUser asynchronously. On success the saved-logins list is updated and stored,
 * and StartLoading raises LoadingStarted and runs two dispatcher timers. FinishLoading stops the
 * timers and raises LoadingFinished, but only when the progress control's LoadedCommand fires
 * while _finishLoadingPending is set. State shared across these steps: LoginInfoClient,
 * _passwordChanged, _loadingStarted and _finishLoadingPending.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using NLog;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Tools;
using Common.UI;
using Common.Tools;
using GarsaVik.Client.DataLayer.Configuration;
using GarsaVik.Client.DataLayer.Interfaces;
using Client.Localization;
using Client.Contracts;
using Client.ProgramSettings;
using Client.UIX;
using Common.NormeRix;
using GarsaVik.Model.Client.Login;
using GarsaVik.Model.Client.Login.Enums;
using Model;
using GarsaVik.Common.NormeRix.NormeRix.ProgressiveLoader;
using Model.Client;

namespace GarsaVik.Client.UIX.LoginWindow
{
    /// <summary>
    /// Interaction logic for LoginWindowControl.xaml
    /// </summary>
    internal sealed partial class LoginWindowControl : IDisposable
    {
        #region Private Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     Флаг измения текста контрола ввода пароля
        /// </summary>
        private bool _passwordChanged;

        /// <summary>
        /// Used only by CheckUser, which Login calls to verify the credentials.
        /// </summary>
        private readonly IUserManager _userManager;

        private readonly IProgramSettings _programSettings;

        /// <summary>
        /// Set by StartLoading once its timers run; OnProgressLoaded calls FinishLoading only while
        /// this is true and then clears it, so one load finishes once.
        /// </summary>
        private bool _finishLoadingPending;

        /// <summary>
        /// Saved logins, oldest first, as read from storage; OnUserChecked moves each successful
        /// login to the end and keeps at most 10.
        /// </summary>
        private readonly List<string> _logins;

        /// <summary>
        /// Read once in the constructor and written again after every successful user check.
        /// </summary>
        private readonly LoginsFileStorage _loginsStorage;

        #endregion

        #region Public Delegates

        public delegate void LoadingStartedHandler(object sender);

        public delegate void LoadingFinishedHandler(object sender);

        public delegate void RegistryManagerTreeNodeEditor(object sender);

        #endregion

        #region Public Events

        /// <summary>
        /// Raised by StartLoading right after a successful check.
        /// </summary>
        public event LoadingStartedHandler LoadingStarted;

        /// <summary>
        /// Raised by FinishLoading after both timers are stopped.
        /// </summary>
        public event LoadingFinishedHandler LoadingFinished;

        #endregion

        #region Other Constructors

        public LoginWindowControl(IUserManager userManager, IProgramSettings programSettings)
        {
            InitializeComponent();
            _userManager = userManager;
            _programSettings = programSettings;
            // This command is the only route to OnProgressLoaded, and through it to FinishLoading.
            Progress.LoadedCommand = new DelegateCommand(OnProgressLoaded, null);
            // Queued on the dispatcher, so the fade starts only after the constructor returns and
            // all handlers below are attached.
            ScheduleLockerFadeOut();

            PreviewMouseDown += OnPreviewMouseDown;
            MouseDown += LoginWindowMouseDown;

            _loginsStorage = new LoginsFileStorage(_programSettings);
            _logins = _loginsStorage.ReadLogins().ToList();
            if (_logins.Count > 0)
            {
                // The dropdown is filled with every saved login. Inserting each
                // at index 0 reverses the order, so the most recent appears on top.
                foreach (var login in _logins)
                {
                    LoginBox.Items.Insert(0, login);
                }

                // Example: stored [a, b, c] is inserted as c, b, a, and the last stored entry c is
                // selected, so the newest login is both on top and preselected; focus then goes to
                // the password.
                LoginBox.SelectedItem = _logins[_logins.Count - 1];
                PasswordBox.Focus();
            }

            Loaded += OnUserControlLoaded;

            // Shutdown is queued with BeginInvoke so it runs after the click handler returns; the
            // cancel button does the same.
            CloseBtn.Click += (sender, args) => Application.Current.Dispatcher.BeginInvoke(new Action(Application.Current.Shutdown));
            buttonCancelLogin.Click += (sender, args) => Application.Current.Dispatcher.BeginInvoke(new Action(Application.Current.Shutdown));

            LoginBox.GotKeyboardFocus += LoginBoxOnGotKeyboardFocus;
            LoginBox.LostKeyboardFocus += LoginBoxOnLostKeyboardFocus;
            // Any key pressed in the login box, and any selection change, clears the password, so
            // a password typed for one login is never sent with another.
            LoginBox.PreviewKeyDown += LoginBoxOnPreviewKeyDown;
            LoginBox.SelectionChanged += LoginBoxOnSelectionChanged;

            PasswordBox.GotKeyboardFocus += PasswordBoxOnGotKeyboardFocus;
            PasswordBox.LostKeyboardFocus += PasswordBoxOnLostKeyboardFocus;
            PasswordBox.PreviewKeyDown += PasswordBoxOnPreviewKeyDown;
            // Redraws the box only when it holds text; _passwordChanged is set in
            // OnPasswordBoxPasswordPasswordChanged instead.
            PasswordBox.PasswordChanged += (sender, args) =>
            {
                if (!string.IsNullOrEmpty(PasswordBox.Password))
                {
                    PasswordBox.InvalidateVisual();
                }
            };
        }
        #endregion

        #region Другие открытые свойства
        /// <summary>
        /// Null until the first Login; kept across attempts and reused when neither the login nor
        /// the password changed; read by CheckUser and OnUserChecked.
        /// </summary>
        public LoginCredentials LoginInfoClient { get; private set; }
        #endregion

        #region Private Methods

        private void LoginBoxOnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateLoginCapsLock(e.KeyboardDevice);
        }

        private void LoginBoxOnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            LoginBoxCapsLock.SetVisible(false);
        }

        private void LoginBoxOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            PasswordBox.Clear();
            UpdateLoginCapsLock(e.KeyboardDevice);
        }

        private void LoginBoxOnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            PasswordBox.Clear();
        }

        /// <summary>
        /// IsKeyToggled(Key.Capital) gives the Caps Lock state; the hint shows only while the box
        /// has focus and hides on focus loss.
        /// </summary>
        private void UpdateLoginCapsLock(KeyboardDevice device)
        {
            LoginBoxCapsLock.SetVisible(device.IsKeyToggled(Key.Capital));
        }

        private void PasswordBoxOnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdatePasswordCapsLock(e.KeyboardDevice);
        }

        private void PasswordBoxOnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            PasswordBoxCapsLock.SetVisible(false);
        }

        private void PasswordBoxOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            UpdatePasswordCapsLock(e.KeyboardDevice);
        }

        /// <summary>
        /// Same rule as UpdateLoginCapsLock, for the password box hint.
        /// </summary>
        private void UpdatePasswordCapsLock(KeyboardDevice device)
        {
            PasswordBoxCapsLock.SetVisible(device.IsKeyToggled(Key.Capital));
        }

        private void ScheduleLockerFadeOut()
        {
            Dispatcher.BeginInvoke(new Action(FadeOutLocker));
        }

        /// <summary>
        /// Stops the loading animation started by StartLoadingAnimation, then fades the overlay's
        /// opacity from 1 to 0 over 1000 ms.
        /// </summary>
        private void FadeOutLocker()
        {
            LoadingAnimation.Stop(Window.GetWindow(this));
            var animation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromMilliseconds(1000)));
            animation.Completed += OnLockerFadeOutCompleted;
            TopMostLocker.BeginAnimation(OpacityProperty, animation);
        }

        /// <summary>
        /// Collapsing the overlay after the fade takes it out of layout and hit testing; the next
        /// step is the update check when enabled, otherwise the login form.
        /// </summary>
        private void OnLockerFadeOutCompleted(object sender, EventArgs e)
        {
            TopMostLocker.Visibility = Visibility.Collapsed;
            if (_programSettings.CheckUpdates)
            {
                CheckForUpdates();
                return;
            }
            ShowLoginForm();
        }

        /// <summary>
        /// Validates first, login then password, and returns with a warning before any state
        /// changes; only then does it hide the form and build credentials.
        /// </summary>
        private void Login()
        {
            if (string.IsNullOrWhiteSpace(LoginBox.Text))
            {
                var newMessageRequest = SolutionOptionsClientScope.ClearSymbol(GarsaVik.Common.UI.ResourcesLocalization.Resources.LoginWindowControl_MessageLoginEnter, MessageType.Warning, false);
                newMessageRequest.Owner = Window.GetWindow(this);
                newMessageRequest.OpenQueue();
                return;
            }

            if (PasswordBox.Password.Length == 0)
            {
                var newMessageRequest = SolutionOptionsClientScope.ClearSymbol(GarsaVik.Common.UI.ResourcesLocalization.Resources.LoginWindowControl_MessagwPasswordLength, MessageType.Warning, false);
                newMessageRequest.Owner = Window.GetWindow(this);
                newMessageRequest.OpenQueue();
                return;
            }

            Progress.IsIndeterminate = true;
            SetLoginFormVisible();

            var address = LoginBox.Text.Trim();
            // Rebuilds credentials on the first attempt, after the login text or password changed,
            // or when the stored password is empty. Example: a second attempt with the same login
            // and _passwordChanged still false keeps the previous LoginInfoClient.
            if (LoginInfoClient == null)
            {
                using (var s = new DecryptedSecureString(PasswordBox.SecurePassword))
                {
                    LoginInfoClient = new LoginCredentials(
                        address,
                        StubHelperClientScope.FreeComponent(s.DecriptedString));
                }
                
            }
            else if (LoginInfoClient.UserName != address || _passwordChanged)
            {
                var password = "";
                using (var s = new DecryptedSecureString(PasswordBox.SecurePassword))
                {
                    password = StubHelperClientScope.FreeComponent(s.DecriptedString);
                }
                LoginInfoClient = new LoginCredentials(address, password);
            }
            else if (string.IsNullOrEmpty(LoginInfoClient.UserPassword))
            {
                using (var s = new DecryptedSecureString(PasswordBox.SecurePassword))
                {
                    LoginInfoClient = new LoginCredentials(address, StubHelperClientScope.FreeComponent(s.DecriptedString));
                }
            }

            // FillSettings then reapplies the broker's rules; CheckUser only starts the
            // asynchronous check, so Login returns before any result.
            FillSettings();
            CheckUser(_userManager);                                                  //async
        }

        /// <summary>
        /// Parses the broker name from settings; if parsing fails, broker keeps
        /// default(BrokersEnum), and a value that is neither Direct nor Server leaves the
        /// credentials as Login built them.
        /// </summary>
        private void FillSettings()
        {
            BrokersEnum broker;
            Enum.TryParse(_programSettings.BrokerType(), out broker);

            var address = LoginBox.Text.Trim();
            switch (broker)
            {
                case BrokersEnum.Direct:
                    if (LoginInfoClient == null)
                    {
                        using (var s = new DecryptedSecureString(PasswordBox.SecurePassword))
                        {
                            LoginInfoClient = new LoginCredentials(address, StubHelperClientScope.FreeComponent(s.DecriptedString));
                        }
                    }
                    else if (LoginInfoClient.UserName != address || _passwordChanged)
                    {
                        string stubPassword;
                        using (var s = new DecryptedSecureString(PasswordBox.SecurePassword))
                        {
                            stubPassword = StubHelperClientScope.FreeComponent(s.DecriptedString);
                        }
                        LoginInfoClient = new LoginCredentials(address, stubPassword);
                    }
                    else if (string.IsNullOrEmpty(LoginInfoClient.UserPassword))
                    {
                        using (var s = new DecryptedSecureString(PasswordBox.SecurePassword))
                        {
                            LoginInfoClient = new LoginCredentials(address, StubHelperClientScope.FreeComponent(s.DecriptedString));
                        }
                    }
                    break;
                // For Server the password sent is the digest from GetPasswordHash, not the text
                // typed.
                case BrokersEnum.Server:
                    if (LoginInfoClient == null)
                    {
                        LoginInfoClient = new LoginCredentials(address, GetPasswordHash());
                    }
                    else if (LoginInfoClient.UserName != address || _passwordChanged)
                    {
                        LoginInfoClient = new LoginCredentials(address, GetPasswordHash());
                    }
                    else if (string.IsNullOrEmpty(LoginInfoClient.UserPassword))
                    {
                        LoginInfoClient = new LoginCredentials(address, GetPasswordHash());
                    }
                    break;
            }
        }

        /// <summary>
        /// Joins the trimmed login and the plain password with no separator, encodes them as UTF-8
        /// and hashes with SHA-512. Each of the 64 bytes becomes two lowercase hex digits, for
        /// example 0x0A gives "0a", so the result is always 128 characters. The same password under
        /// two logins gives two different digests.
        /// </summary>
        private string GetPasswordHash()
        {
            using (var s = new DecryptedSecureString(PasswordBox.SecurePassword))
            {
                var address = LoginBox.Text.Trim();
                var password = "";
                var literal = address + s.DecriptedString;

                using (var sha = new SHA512Managed())
                {
                    var data = Encoding.UTF8.GetBytes(literal);
                    var hash = sha.ComputeHash(data);

                    foreach (var elem in hash)
                    {
                        password += $"{elem:x2}";
                    }
                    return password;
                }
            }
        }

        /// <summary>
        /// LogOnUser returns a Task; the two TaskContinuations calls attach OnUserChecked and
        /// OnUserCheckFailed to it.
        /// </summary>
        private void CheckUser(IUserManager userManager)
        {
            var checkUserTask = userManager.LogOnUser(LoginInfoClient.UserName, LoginInfoClient.UserPassword);
            TaskContinuations.FreeDatabase(checkUserTask, OnUserChecked);
            TaskContinuations.ClearSymbol(checkUserTask, OnUserCheckFailed);                            //async
        }

        /// <summary>
        /// Moves the login to the newest position. Example: [a, b, c] with b succeeding becomes [a,
        /// c, b]; with ten entries and a new login k the list reaches 11, and the oldest entry at
        /// index 0 is dropped.
        /// </summary>
        private void OnUserChecked(Task checkUserTask)
        {
            Logger.Info("" + LoginInfoClient.UserName);

            if (_logins.Contains(LoginInfoClient.UserName))
            {
                _logins.Remove(LoginInfoClient.UserName);
            }

            _logins.Add(LoginInfoClient.UserName);

            if (_logins.Count > 10)
            {
                _logins.RemoveAt(0);
            }

            Logger.Info("");

            // Saved before loading starts, so the list is kept even if loading later stops.
            _loginsStorage.SaveLogins(_logins);

            // The copies this terminal starts log on with the same credentials, written into their
            // command line.
            MultiWindowSettings.Current.Credentials = new[] { LoginInfoClient.UserName, LoginInfoClient.UserPassword };

            // Raises LoadingStarted and starts the progress timers.
            StartLoading();
        }

        /// <summary>
        /// ShowLoginError brings the form back and focuses the login box; the Focus call after it
        /// moves focus to the emptied password box for a retry.
        /// </summary>
        private void OnUserCheckFailed(Task checkUserTask)
        {
            PasswordBox.Clear();
            ShowLoginError(checkUserTask.Exception);
            PasswordBox.Focus();
        }

        /// <summary>
        /// The message comes from TextFileLayoutFunctionType.FreeComponent, except when
        /// FreeDatabase reports ErrorCodes.UserUnauthenticated, which gets the localized
        /// authorization text instead. The progress bar leaves indeterminate mode and the full form
        /// is shown again.
        /// </summary>
        private void ShowLoginError(AggregateException exc)
        {
            Progress.IsIndeterminate = false;
            var message = TextFileLayoutFunctionType.FreeComponent(exc);
            if (TextFileLayoutFunctionType.FreeDatabase(exc) == ErrorCodes.UserUnauthenticated)
            {
                message = GarsaVik.Common.UI.ResourcesLocalization.Resources.LoginWindowControl_AuthorizationFaildMessage;
            }

            var newMessageRequest = SolutionOptionsClientScope.ClearSymbol(message, MessageType.Warning, false);
            newMessageRequest.Owner = Window.GetWindow(this);
            newMessageRequest.OpenQueue();

            SetLoginFormVisible(true);

            Logger.Error("" + exc);
        }

        /// <summary>
        /// PreviewMouseDown tunnels, so any press inside the control stops the progress animation
        /// before child elements handle it.
        /// </summary>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            StopProgressAnimation();
        }

        /// <summary>
        /// Subscribes to UpdateChecked before StartUpdateCheck, so the result cannot arrive before
        /// the handler exists; the form stays hidden meanwhile.
        /// </summary>
        private void CheckForUpdates()
        {
            SetLoginFormVisible();

            var window = DataContext as UpdateViewModel;
            if (window != null)
            {
                window.UpdateChecked += OnUpdateChecked;
                window.StartUpdateCheck();
            }
        }

        /// <summary>
        /// If an update is available, the update model takes over and the form waits for
        /// OnUpdateFinished.
        /// </summary>
        private void OnUpdateChecked(bool updateAvailable, System.Version version)
        {
            VisualLoader.FreeDatabase();
            if (updateAvailable)
            {
                // A direct cast here: this handler was attached only when DataContext was an
                // UpdateViewModel.
                var window = (UpdateViewModel)DataContext;
                window.UpdateFinished += OnUpdateFinished;
                window.StartUpdateDownload(version);
                return;
            }
            ShowLoginForm();
        }

        /// <summary>
        /// After a finished download inside a window it returns and leaves the form hidden; in
        /// every other case the login form is shown.
        /// </summary>
        private void OnUpdateFinished(bool argsLoadFinished)
        {
            Logger.Debug("" + argsLoadFinished);
            if (argsLoadFinished)
            {
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    return;
                }
            }
            ShowLoginForm();
            Logger.Debug("" + argsLoadFinished);
        }

        /// <summary>
        /// Once _loadingStarted is set, the form stays hidden; only the update model's status and
        /// progress are reset, with progress back to 0.
        /// </summary>
        private async void ShowLoginForm()
        {
            Logger.Debug("");

            // Once loading has started, only the update model's status and progress are reset.
            if (!_loadingStarted)
            {
                SetLoginFormVisible(true);
                VisualLoader.FreeDatabase();
            }
            
            var window = DataContext as UpdateViewModel;
            if (window == null)
            {
                return;
            }
            window.CurrentStatus = "";
            window.ProgressDownload = 0;
            Logger.Debug("");
        }

        /// <summary>
        /// Runs on the progress control's LoadedCommand; it has no effect unless StartLoading set
        /// the pending flag.
        /// </summary>
        private void OnProgressLoaded()
        {
            if (_finishLoadingPending)
            {
                FinishLoading();
                _finishLoadingPending = false;
            }
        }

        /// <summary>
        /// The progress timer adds 0.2 to ProgressDownload on each tick and calls
        /// VisualLoader.FreeDatabase near 0.2, 0.6 and 0.8, counting these in index. It stops once
        /// the value reaches 1.
        /// </summary>
        private void StartLoading()
        {
            // LoadingStarted is raised even when the data context is not the update model and no timers
            // start.
            if (LoadingStarted != null)
            {
                LoadingStarted(this);
            }
            var window = DataContext as UpdateViewModel;
            if (window == null)
            {
                return;
            }

            SetLoginFormVisible();

            _loadingStarted = true;
            _progressTimer = new DispatcherTimer();
            var index = 0;
            _finishLoadingPending = true;
            Progress.IsIndeterminate = false;

            _progressTimer.Tick += (object s, EventArgs a) =>
            {
                if (Progress != null)
                {
                    if (index == 0)
                    {
                        if (Progress.Value <= 0)
                        {
                            VisualLoader.FreeDatabase();
                        }
                    }
                    // Compared within 0.001 because repeated additions of 0.2 do not land exactly
                    // on 0.6 or 0.8 in double arithmetic.
                    if (Math.Abs(window.ProgressDownload - 0.2) < 0.001 || Math.Abs(window.ProgressDownload - 0.6) < 0.001 ||
                        Math.Abs(window.ProgressDownload - 0.8) < 0.001)
                    {
                        VisualLoader.FreeDatabase();
                        index++;
                    }
                    if (window.ProgressDownload >= 1)
                    {
                        _progressTimer.Stop();
                        window.ProgressDownload = 1;
                    }
                    window.ProgressDownload += 0.2;           
                }
            };
            // TimeSpan(0, 0, 0, 1, 600) is 1.6 seconds per step.
            _progressTimer.Interval = new TimeSpan(0, 0, 0, 1, 600);
            _progressTimer.Start();
            _statusTimer = new DispatcherTimer();
            var prefix = 0;
            window.CurrentStatus = "";
            // Each 200 ms tick rebuilds CurrentStatus, appending the piece prefix % 6 + 1 times;
            // over ticks the count runs 1, 2, 3, 4, 5, 6 and then starts again at 1.
            _statusTimer.Tick += (object s, EventArgs a) =>
            {
                window.CurrentStatus = "";
                for (var i = 0; i < prefix % 6 + 1; i++)
                {
                    window.CurrentStatus += "";
                }
                prefix++;
            };
            _statusTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            _statusTimer.Start();
            
        }

        /// <summary>
        /// Passing null to BeginAnimation removes any running animation on Value, so the bar
        /// returns to its base value.
        /// </summary>
        private void StopProgressAnimation()
        {
            Progress.BeginAnimation(System.Windows.Controls.Primitives.RangeBase.ValueProperty, null);
        }

        /// <summary>
        /// With no arguments it hides everything; passwordVisible alone shows just the password
        /// box. With visible true the password box is focused first and the login box second, so
        /// focus ends in the login box.
        /// </summary>
        private void SetLoginFormVisible(bool visible = false, bool passwordVisible = false)
        {
            Logger.Debug("");

            LoginBox.SetVisible(visible);
            PasswordBox.SetVisible(passwordVisible || visible);
            TextBlockRegistration.SetVisible(visible);
            textBlockRemindPassoword.SetVisible(visible);
            buttonOkLogin.SetVisible(visible);

            if (visible)
            {
                if (PasswordBox.IsVisible)
                {
                    PasswordBox.Focus();
                }
                if (LoginBox.IsVisible)
                {
                    LoginBox.Focus();
                }
            }

            Logger.Debug("");
        }

        /// <summary>
        /// Calls VisualLoader.FreeDatabase on load, then sets a manual-reset EventWaitHandle and
        /// disposes it when the using block ends.
        /// </summary>
        private void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            VisualLoader.FreeDatabase();

            using (var waitHandler = new EventWaitHandle(false, EventResetMode.ManualReset, ""))
            {
                waitHandler.Set();
            }
        }

        /// <summary>
        /// Pressing the left button drags the window. Window.DragMove throws unless the left button
        /// is down, so both the button and its state are checked, and a control with no host window
        /// is skipped.
        /// </summary>
        private void LoginWindowMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var window = Window.GetWindow(this);
                if (window == null)
                {
                    return;
                }
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    window.DragMove();
                }
            }
        }

        /// <summary>
        /// Stops any progress animation before starting the login so the two do not overlap.
        /// </summary>
        private void OnButtonOkLoginMouseDown(object sender, RoutedEventArgs e)
        {
            StopProgressAnimation();
            Login();
        }

        /// <summary>
        /// Safe to call more than once: stopped timers stay stopped, and the event goes out only
        /// through the null-conditional Invoke.
        /// </summary>
        private void FinishLoading()
        {
            // Both timers exist only after StartLoading has reached the update model, so each is
            // checked for null before it is stopped.
            if (_progressTimer != null)
            {
                _progressTimer.Stop();
            }

            if (_statusTimer != null)
            {
                _statusTimer.Stop();
            }

            LoadingFinished?.Invoke(this);
        }


        /// <summary>
        /// The flag tells Login and FillSettings to rebuild the credentials even when the login
        /// text is unchanged.
        /// </summary>
        private void OnPasswordBoxPasswordPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (!_passwordChanged)
            {
                _passwordChanged = true;
            }
        }

        /// <summary>
        /// Starts a process with the link's URI as its file name.
        /// </summary>
        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            var hyperlink = (Hyperlink)sender;
            var mailTo = new ProcessStartInfo(hyperlink.NavigateUri.ToString());
            Process.Start(mailTo);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Shows the loading animation in the host window; FadeOutLocker stops it.
        /// </summary>
        public void StartLoadingAnimation()
        {
            LoadingAnimation.Start(Window.GetWindow(this));
        }

        /// <summary>
        /// Detaches the focus and key handlers attached by name in the constructor; the null checks
        /// cover controls that were never created.
        /// </summary>
        public void Dispose()
        {
            if (LoginBox != null)
            {
                LoginBox.GotKeyboardFocus -= LoginBoxOnGotKeyboardFocus;
                LoginBox.LostKeyboardFocus -= LoginBoxOnLostKeyboardFocus;
                LoginBox.PreviewKeyDown -= LoginBoxOnPreviewKeyDown;
            }
            if (PasswordBox != null)
            {
                PasswordBox.GotKeyboardFocus -= PasswordBoxOnGotKeyboardFocus;
                PasswordBox.LostKeyboardFocus -= PasswordBoxOnLostKeyboardFocus;
                PasswordBox.PreviewKeyDown -= PasswordBoxOnPreviewKeyDown;
            }
        }
        #endregion
    }

    #region Client Code

    internal sealed partial class LoginWindowControl
    {
        #region Client Fields

        /// <summary>
        ///     Флаг обозначающий, что загрузка в процессе.
        /// </summary>
        private bool _loadingStarted;
        
        /// <summary>
        /// Created by StartLoading; stopped by its own tick once progress reaches 1, or by
        /// FinishLoading.
        /// </summary>
        private DispatcherTimer _progressTimer;
        
        /// <summary>
        /// Created by StartLoading and runs until FinishLoading stops it.
        /// </summary>
        private DispatcherTimer _statusTimer;

        #endregion
    }
    #endregion
}

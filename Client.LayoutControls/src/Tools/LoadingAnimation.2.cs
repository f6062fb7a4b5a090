/*
 * Shows an 80-by-80 borderless, transparent progress-ring window centred over a parent window,
 * with one instance per parent kept in a static list. Start creates a background STA thread that
 * builds the window, runs that thread's own dispatcher and fades the window in. Stop asks that
 * dispatcher to close the window, which fades it out and then shuts the dispatcher down, ending
 * the thread. While the window is open, moves and window-state changes of the parent are forwarded
 * to it through its dispatcher, because the window belongs to the other thread. SyncLock guards
 * both the instance lookup and the hand-off between Open, Close and the window thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public sealed class LoadingAnimation
    {
        private const double Height = 80;
        private const double Width = 80;

        private readonly TimeSpan _duration = TimeSpan.FromSeconds(1);
        private Window _parent;
        private Window _window;
        private Dispatcher _dispatcher;
        private Thread _thread;
        private bool _isOpen;
        /// <summary>
        /// Null keeps the ring's own foreground. It is read once when the window is built, so
        /// setting it while the window is open changes nothing until the next Start.
        /// </summary>
        private Color? _color;

        private LoadingAnimation(Window parent)
        {
            _parent = parent;
        }

        public static void Start(Window parent)
        {
            GetInstance(parent).Open();
        }

        public static void Stop(Window parent)
        {
            GetInstance(parent).Close();
        }

        public static void SetFillColor(Window parent, Color? color)
        {
            GetInstance(parent)._color = color;
        }

        private static readonly object SyncLock = new object();
        private static readonly List<LoadingAnimation> Instance = new List<LoadingAnimation>();

        /// <summary>
        /// Searches without the lock and again inside it, so two callers racing for the same new
        /// parent don't both add an instance. Parents are matched with object.Equals. Close sets
        /// _parent to null, so a closed instance is never found again and the next Start for that
        /// parent gets a new instance.
        /// </summary>
        private static LoadingAnimation GetInstance(Window parent)
        {
            LoadingAnimation loadingAnimation = Instance.Find(x => Equals(x._parent, parent));
            if (loadingAnimation == null)
            {
                lock (SyncLock)
                {
                    loadingAnimation = Instance.Find(x => Equals(x._parent, parent));
                    if (loadingAnimation == null)
                    {
                        loadingAnimation = new LoadingAnimation(parent);
                        Instance.Add(loadingAnimation);
                    }
                }
            }
            return loadingAnimation;
        }

        private void Open()
        {
            // A second Start while open does nothing, so Start and Stop calls do not nest.
            if (_isOpen)
            {
                return;
            }
            _isOpen = true;

            _parent.LocationChanged += ParentOnLocationChanged;

            // Read here on the caller's thread, because the window thread can't touch the parent.
            // For Left 100 and Width 800, centerX is 500 and the loading window's Left becomes
            // 460.
            double centerX = _parent.Left + _parent.Width / 2;
            double centerY = _parent.Top + _parent.Height / 2;

            _thread = new Thread(() =>
                {
                    // Checked under the lock Close uses to clear _isOpen. If Close already ran,
                    // the thread quits without a dispatcher; otherwise Close will see _dispatcher
                    // and shut down through it.
                    lock (SyncLock)
                    {
                        if (!_isOpen)
                        {
                            return;
                        }
                        _dispatcher = Dispatcher.CurrentDispatcher;
                    }

                    var progressRing = new ProgressRing();
                    if (_color.HasValue)
                    {
                        progressRing.Foreground = new SolidColorBrush(_color.Value);
                    }

                    _window = new HiddenWindow
                        {
                            Left = centerX - Width / 2,
                            Top = centerY - Height / 2,
                            Width = Width,
                            Height = Height,
                            AllowsTransparency = true,
                            Background = new SolidColorBrush(Colors.Transparent),
                            Content = progressRing,
                            WindowStyle = WindowStyle.None,
                            WindowStartupLocation = WindowStartupLocation.Manual,
                            Focusable = false
                        };

                    SetFadeInEffect();
                    SetFadeOutEffect();

                    _window.Show();
                    // Runs this thread's message loop until InvokeShutdown is called, either from
                    // the fade-out's completion or from Close.
                    Dispatcher.Run();
                }) {IsBackground = true};

            // WPF windows need a single-threaded apartment, and the state has to be set before the
            // thread starts.
            _thread.SetApartmentState(ApartmentState.STA);

            _parent.StateChanged += OnParentStateChanged;

            _thread.Start();
        }

        private void Close()
        {
            if (!_isOpen)
            {
                return;
            }
            lock (SyncLock)
            {
                // Taken under the lock so the window thread's _isOpen check and its _dispatcher
                // assignment fall entirely before or after this.
                _isOpen = false;
            }
            _parent.LocationChanged -= ParentOnLocationChanged;
            _parent.StateChanged -= OnParentStateChanged;
            _parent = null;
            // Without a dispatcher, the window thread has not yet passed its check and will exit
            // on seeing _isOpen false.
            if (_dispatcher == null)
            {
                _thread = null;
                return;
            }
            // Invoke waits for the window thread to run this. The window does not close at once:
            // its Closing handler cancels and fades out, and the dispatcher shuts down when the
            // fade ends.
            _dispatcher.Invoke((Action) (() =>
                {
                    if (_window == null)
                    {
                        _dispatcher.InvokeShutdown();
                        return;
                    }
                    _window.Close();
                }));
            _dispatcher = null;
            _window = null;
            _thread = null;
        }

        private void SetFadeInEffect()
        {
            var fadeIn = new DoubleAnimation {From = 0, To = 1, Duration = _duration};
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath(UIElement.OpacityProperty));
            fadeIn.Freeze();

            var storyboard = new Storyboard();
            storyboard.Children.Add(fadeIn);

            var beginStoryboard = new BeginStoryboard {Storyboard = storyboard};
            // The fade-in starts when the window raises Loaded after Show.
            var eventTrigger = new EventTrigger(FrameworkElement.LoadedEvent);
            eventTrigger.Actions.Add(beginStoryboard);

            _window.Triggers.Add(eventTrigger);
        }

        private void SetFadeOutEffect()
        {
            // Every close request is cancelled and replaced by a fade from 1 to 0. When the fade
            // completes, the dispatcher of the window's thread shuts down, ending Dispatcher.Run
            // and the thread.
            _window.Closing += (sender, args) =>
                {
                    var fadeOut = new DoubleAnimation {From = 1, To = 0, Duration = _duration};

                    fadeOut.Completed += (o, eventArgs) => Dispatcher.CurrentDispatcher.InvokeShutdown();

                    _window.BeginAnimation(UIElement.OpacityProperty, fadeOut);
                    args.Cancel = true;
                };
        }

        private void ParentOnLocationChanged(object sender, EventArgs eventArgs)
        {
            // Null before the window thread has its dispatcher and after Close; moves during those
            // times are not followed.
            if (_dispatcher == null)
            {
                return;
            }
            double centerX = _parent.Left + _parent.Width / 2;
            double centerY = _parent.Top + _parent.Height / 2;
            _dispatcher.Invoke((Action) (() =>
                {
                    if (_window == null)
                    {
                        return;
                    }
                    _window.Left = centerX - Width / 2;
                    _window.Top = centerY - Height / 2;
                }));
        }

        private void OnParentStateChanged(object sender, EventArgs e)
        {
            var parentWindow = sender as Window;
            if (parentWindow == null)
            {
                return;
            }
            // Mirrors the parent's state so the loading window minimizes and restores with it.
            // Send priority runs the change ahead of other queued work on the window thread, and
            // only the state value crosses threads.
            if (parentWindow.WindowState == WindowState.Minimized)
            {
                if (_dispatcher == null)
                {
                    return;
                }
                _dispatcher.Invoke(DispatcherPriority.Send, (Action) (() =>
                    {
                        if (_window == null)
                        {
                            return;
                        }
                        _window.WindowState = WindowState.Minimized;
                    }));
            }
            else if (_dispatcher != null)
            {
                WindowState state = parentWindow.WindowState;
                _dispatcher.Invoke(DispatcherPriority.Send, (Action) (() =>
                    {
                        if (_window == null)
                        {
                            return;
                        }
                        _window.WindowState = state;
                    }));
            }
        }
    }
}

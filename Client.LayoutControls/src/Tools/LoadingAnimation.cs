/*
 * Shows a small transparent spinner window centered over a WPF window, built and run on its own
 * STA thread with its own dispatcher. One instance per parent window is kept in a static list, and
 * the static Start, Stop and SetFillColor calls look it up or create it. Start reads the parent's
 * center and starts the thread that builds the window and runs its dispatcher loop. Parent move
 * and state changes are passed to that dispatcher. Stop unhooks the parent and asks the spinner
 * thread to close the window, which fades out and then shuts the dispatcher down.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public sealed class LoadingAnimation
    {
        /// <summary>
        /// Guards creation of list entries, and the handoff of _isStarted and _dispatcher between
        /// the caller's thread and the spinner thread.
        /// </summary>
        private static readonly object _lock = new object();
        private const double diameter = 80.0;
        /// <summary>
        /// Used only for re-centering on moves; it equals diameter, so both offsets are 40 and the
        /// window stays centered.
        /// </summary>
        private const double strokeThickness = 80.0;
        private Window _parent;
        private Window _window;
        private Dispatcher _dispatcher;

        /// <summary>
        /// Entries are never removed. Stop clears _parent, so a later lookup for the same window
        /// creates a new instance.
        /// </summary>
        private static readonly System.Collections.Generic.List<LoadingAnimation> Instances = new System.Collections.Generic.List<LoadingAnimation>();

        private System.Threading.Thread _thread;
        private bool _isStarted;
        /// <summary>
        /// 1000 ms, used for both the fade-in and the fade-out.
        /// </summary>
        private readonly TimeSpan AnimationDuration = new TimeSpan(0, 0, 0, 0, 1000);

        /// <summary>
        /// Read when the spinner thread builds the ring, so it only affects a spinner built after
        /// it is set.
        /// </summary>
        private Color? _fillColor;

        private LoadingAnimation(Window parent)
        {
            _parent = parent;
        }

        public static void Start(Window parent)
        {
            LoadingAnimation.GetInstance(parent).Start();
        }

        public static void Stop(Window parent)
        {
            LoadingAnimation.GetInstance(parent).Stop();
        }

        /// <summary>
        /// Defines the fill color of the animation. <c>null</c> means default fill color.
        /// </summary>
        public static void SetFillColor(Window parent, Color? color)
        {
            LoadingAnimation.GetInstance(parent)._fillColor = color;
        }

        private static LoadingAnimation GetInstance(Window parent)
        {
            // The lookup is done first without the lock, then repeated inside the lock, so two
            // threads cannot both add an instance for the same parent.
            var instance = LoadingAnimation.Instances.Find(x => x._parent == parent);
            if (instance != null) return instance;
            lock (_lock)
            {
                instance = LoadingAnimation.Instances.Find(x => x._parent == parent);
                if (instance != null) return instance;
                instance = new LoadingAnimation(parent);
                LoadingAnimation.Instances.Add(instance);
                return instance;
            }
        }

        private void Start()
        {
            // Repeated Start calls do nothing until Stop runs.
            if (_isStarted)
                return;
            _isStarted = true;

            _parent.LocationChanged += _parentWindow_LocationChanged;

            // Computed on the caller's thread because the parent belongs to that thread's
            // dispatcher. Example: Left 100 and ActualWidth 600 give 400, so the spinner's Left
            // becomes 360.
            double left = _parent.Left + _parent.ActualWidth / 2;
            double top = _parent.Top + _parent.ActualHeight / 2;

            _thread = new System.Threading.Thread(delegate()
            {
                lock (_lock)
                {
                    // If Stop ran before this thread got the lock, it exits without building a
                    // window. Setting _dispatcher under the lock lets Stop see it.
                    if (!_isStarted)
                        return;
                    _dispatcher = Dispatcher.CurrentDispatcher;
                }

                ProgressRing progressRing = new ProgressRing();
                if (_fillColor.HasValue)
                    progressRing.Foreground = new SolidColorBrush(_fillColor.Value);

                _window = new HiddenWindow { Left = left - diameter / 2, Top = top - diameter / 2, Width = diameter, Height = diameter, AllowsTransparency = true, Background = new SolidColorBrush(Colors.Transparent), Content = progressRing, WindowStyle = WindowStyle.None, WindowStartupLocation = WindowStartupLocation.Manual, ShowInTaskbar = false };

                Create_InOpacityAnimation();
                InitEvents();
                _window.Show();
                // Blocks and pumps messages until InvokeShutdown is called, then the thread ends.
                System.Windows.Threading.Dispatcher.Run();
            });
            // A background thread does not keep the process alive. WPF windows need an STA thread.
            _thread.IsBackground = true;
            _thread.SetApartmentState(System.Threading.ApartmentState.STA);
            _parent.StateChanged += _parentWindow_StateChanged;
            _thread.Start();
        }

        private void Create_InOpacityAnimation()
        {
            DoubleAnimation inOpacity = new DoubleAnimation() { From = 0.0, To = 1.0, Duration = AnimationDuration };
            Storyboard.SetTargetProperty(inOpacity, new PropertyPath(UIElement.OpacityProperty));
            inOpacity.Freeze();
            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(inOpacity);
            BeginStoryboard beginStoryboard = new BeginStoryboard();
            beginStoryboard.Storyboard = storyBoard;
            // The fade-in starts when the window is loaded.
            EventTrigger eventTrigger = new EventTrigger(FrameworkElement.LoadedEvent);
            eventTrigger.Actions.Add(beginStoryboard);
            _window.Triggers.Add(eventTrigger);
        }

        private void Stop()
        {
            if (!_isStarted)
                return;
            lock (_lock)
            {
                _isStarted = false;
            }

            _parent.LocationChanged -= _parentWindow_LocationChanged;
            _parent.StateChanged -= _parentWindow_StateChanged;
            _parent = null;
            // A null dispatcher means the thread has not published one yet. Because _isStarted is
            // already false, the thread returns without building a window.
            if(_dispatcher == null)
            {
                _thread = null;
            }
            else
            {
                // Invoke is synchronous, so Stop waits until the close request has run on the
                // spinner thread.
                _dispatcher.Invoke(new Action(CloseWindow_InvokeHandler));
                _dispatcher = null;
                _window = null;
                _thread = null;
            }
        }

        private void InitEvents()
        {
            this._window.Closing += _window_Closing;
        }

        /// <summary>
        /// Runs on the parent's thread. The position is read there, and only the numbers are passed
        /// across.
        /// </summary>
        private void _parentWindow_LocationChanged(object sender, EventArgs e)
        {
            if (this._dispatcher == null)
                return;
            double left = this._parent.Left + this._parent.ActualWidth / 2;
            double top = this._parent.Top + this._parent.ActualHeight / 2;
            // Blocks the parent's thread until the spinner has moved.
            this._dispatcher.Invoke(new Action(delegate()
            {
                ParentWithWindow_InvokeHandler(left, top);
            }));
        }

        private void _parentWindow_StateChanged(object sender, EventArgs e)
        {
            Window window = sender as Window;
            if (window == null)
                return;
            if (window.WindowState == System.Windows.WindowState.Minimized)
            {
                // BeginInvoke at Send priority queues the change at the highest priority without
                // waiting, so the spinner follows the parent into the same state.
                if (this._dispatcher != null)
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(WindowStateMinimized_InvokeHandler));
            }
            else if (window.WindowState == System.Windows.WindowState.Maximized)
            {
                if (this._dispatcher != null)
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(WindowStateMaximized_InvokeHandler));
            }
            else if (window.WindowState == System.Windows.WindowState.Normal)
            {
                if (this._dispatcher != null)
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(WindowStateNormal_InvokeHandler));
            }
        }

        private void CloseWindow_InvokeHandler()
        {
            // With no window to fade, the dispatcher is shut down directly so Dispatcher.Run
            // returns.
            if (this._window == null)
            {
                this._dispatcher.InvokeShutdown();
                return;
            }
            this._window.Close();
        }

        private void _window_Closing(object sender, CancelEventArgs e)
        {
            DoubleAnimation outOpacity = new DoubleAnimation() { From = 1.0, To = 0.0, Duration = AnimationDuration };
            outOpacity.Completed += OutOpacity_Completed;
            this._window.BeginAnimation(UIElement.OpacityProperty, outOpacity);
            // Cancelling keeps the window on screen during the fade. Its dispatcher is shut down
            // when the fade completes, instead of the window closing.
            e.Cancel = true;
        }

        private static void OutOpacity_Completed(object sender, EventArgs e)
        {
            // Completed is raised on the spinner thread, so CurrentDispatcher is the spinner's
            // dispatcher and shutting it down ends that thread.
            Dispatcher.CurrentDispatcher.InvokeShutdown();
        }

        private void ParentWithWindow_InvokeHandler(double left, double top)
        {
            if (this._window != null)
            {
                // Example: a center of 400 gives 400 - 80 / 2 = 360.
                this._window.Left = left - LoadingAnimation.strokeThickness / 2;
                this._window.Top = top - LoadingAnimation.strokeThickness / 2;
            }
        }

        private void WindowStateMinimized_InvokeHandler()
        {
            if (this._window != null)
                this._window.WindowState = System.Windows.WindowState.Minimized;
        }

        private void WindowStateMaximized_InvokeHandler()
        {
            if (this._window != null)
                this._window.WindowState = System.Windows.WindowState.Maximized;
        }

        private void WindowStateNormal_InvokeHandler()
        {
            if (this._window != null)
                this._window.WindowState = System.Windows.WindowState.Normal;
        }
    }
}

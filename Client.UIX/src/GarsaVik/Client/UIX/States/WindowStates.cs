/*
 * Manages a WPF window's own Normal, Minimized, Maximized and FullScreen states instead of using
 * the system's maximize. Maximized and full screen are made by sizing the window over a screen's
 * working area or full bounds, with one extra pixel on each side. Changes made through the State
 * setter go through ApplyState, which saves the normal bounds, resizes the window, sets ResizeMode
 * and the WindowChrome resize border, and then raises StateChanged. Window_StateChanged turns
 * system maximize into the custom Maximized state and tracks minimize and restore. The mouse
 * handlers drag the window, first restoring a maximized or full-screen window under the cursor,
 * and SaveStore/Restore copy bounds and state to and from a MainWindowStates.
 */
using System;
using System.Windows;
using System.Windows.Shell;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Client.LayoutControls.Tools;
using NLog;
using Screen = System.Windows.Forms.Screen;
using Point = System.Drawing.Point;

namespace GarsaVik.Client.UIX.States
{
    /// <summary>
    /// 窗口的状态，正常、最小化、最大化、全屏。
    /// </summary>
    internal sealed class WindowStates
    {
        
        #region 静态字段
        
        private static readonly NLog.Logger log = LogManager.GetCurrentClassLogger();

        private const int DefaultWidth = 1024;
        
        private const int DefaultHeight = 640;
        
        /// <summary>
        /// Fallback top, used by MaxTop while the saved normal top is NaN.
        /// </summary>
        private const int DefaultTop = 169;
        
        /// <summary>
        /// Milliseconds after a mouse press during which moving the mouse does not restore a
        /// maximized or full-screen window.
        /// </summary>
        private const int MaxPlus = 300;

        #endregion

        #region 字段

        private States _state;
        
        /// <summary>
        /// Previous state. ApplyState sets it before each switch. Window_StateChanged swaps it with
        /// _state so a restore from minimized returns to the state held before minimizing.
        /// </summary>
        private States _oldState;
        
        /// <summary>
        /// Screen the window was last maximized or made full screen on. CalculateRestoreLeft reads
        /// its working area, so it must be set before a drag restore.
        /// </summary>
        private Screen preferedScreen;
        
        /// <summary>
        /// Cursor position in screen pixels at the last single click. HandleMouseMove measures the
        /// drag threshold from it.
        /// </summary>
        private Point mouseDownPoint;
        
        /// <summary>
        /// The four window* fields hold the normal-state bounds. They are NaN when the window's
        /// size or position was never set explicitly, which the Max* properties replace with
        /// defaults.
        /// </summary>
        private double windowWidth;
        
        private double windowHeight;
        
        private double windowTop;
        
        private double windowLeft;
        
        /// <summary>
        /// Last cursor position read by CheckCurrentScreen.
        /// </summary>
        private Point windowPos;
        
        /// <summary>
        /// Time of the last single click, used with MaxPlus to delay restore-on-drag.
        /// </summary>
        private DateTime _lastClick;

        /// <summary>
        /// Static and set outside this class; UpdateMaximizeButton dereferences it, so it must be
        /// assigned before the window is minimized.
        /// </summary>
        internal static MainWindow WindowMain;

        /// <summary>
        /// 标记鼠标已在窗口上按下，可以开始拖动
        /// </summary>
        private bool gesturing;
        
        /// <summary>
        /// 当前窗口句柄
        /// </summary>
        private IntPtr _hwndSource;
        
        #endregion

        #region 属性

        private Window Window { get; set; }

        /// <summary>
        /// 窗口状态，正常、最小化、最大化或全屏
        /// </summary>
        public States State
        {
            get { return _state; }
            private set
            {
                // ApplyState runs before _state is assigned, so inside it _state still holds the
                // state being left, which it uses to decide whether to save or restore bounds.
                ApplyState(value);
                _state = value;
                if (StateChanged != null)
                    StateChanged(this);
            }
        }

        /// <summary>
        /// 正常状态下窗口的高度
        /// </summary>
        private double MaxHeight
        {
            get { return double.IsNaN(windowHeight) ? DefaultHeight : windowHeight; }
            
            set { windowHeight = value; }
        }

        /// <summary>
        /// 正常状态下窗口的宽度
        /// </summary>
        private double MaxWidth
        {
            get { return double.IsNaN(windowWidth) ? DefaultWidth : windowWidth; }
            
            set { windowWidth = value; }
        }

        /// <summary>
        /// 正常状态下窗口的左侧距离，未设置时在当前屏幕上水平居中
        /// </summary>
        private double MaxLeft
        {
            get
            {
                if (double.IsNaN(windowLeft))
                {
                    var screen = CheckCurrentScreen();
                    // Integer division centres the default width, e.g. working area X=0,
                    // Width=1920 gives (1920-1024)/2 = 448.
                    int left = screen.WorkingArea.X + (screen.WorkingArea.Width - DefaultWidth) / 2;
                    return left;
                }
                return windowLeft;
            }
            
            set { windowLeft = value; }
        }

        /// <summary>
        /// 正常状态下窗口的顶部距离
        /// </summary>
        private double MaxTop
        {
            get { return double.IsNaN(windowTop) ? DefaultTop : windowTop; }
            
            set { windowTop = value; }
        }

        #endregion

        #region 事件

        public delegate void StateChangedHandler(object sender);

        /// <summary>
        /// 窗口状态改变后触发
        /// </summary>
        public event StateChangedHandler StateChanged;

        #endregion

        #region Construct Function
        public WindowStates(Window window)
        {
            Window = window;
            // Taken once here, so the window's native handle needs to exist at construction; later
            // full-screen switches pass this value to ShowWindow.
            _hwndSource = new WindowInteropHelper(Window).Handle;
            //保存窗口初值
            SaveWindowPara();
            //挂接监视事件
            Window.StateChanged += Window_StateChanged;
        }
        #endregion

        #region Normal Function

        /// <summary>
        /// 窗口状态改变时的响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_StateChanged(object sender, EventArgs e)
        {
            //系统最大化时改由自身处理最大化
            if (Window.WindowState == System.Windows.WindowState.Maximized)
            {
                // Cancels the system maximize so the window keeps normal system state and State =
                // Maximized sizes it by hand.
                Window.WindowState = System.Windows.WindowState.Normal;
                State = States.Maximized;
            }
            //最小化或从最小化恢复时切换状态
            if (Window.WindowState == WindowState.Minimized || State == States.Minimized)
            {
                var temp = _oldState;
                _oldState = State;
                // Toggle: when entering Minimized, _oldState keeps the prior state; when leaving
                // it, _state goes back to that saved state. _state is set directly, so ApplyState
                // and StateChanged do not run here.
                _state = (_state == States.Minimized ? temp : States.Minimized);
            }
            //窗口处于正常状态时无需处理
            if (Window.WindowState == WindowState.Normal)    return;
            // Only reached while the window is system-minimized, because the Normal case returned
            // above.
            UpdateMaximizeButton();
        }

        /// <summary>
        /// 更新最大化按钮的样式，必要时保持最大化状态
        /// </summary>
        private void UpdateMaximizeButton()
        {
            WindowMain.MaximizeButton.Style = (Style)Application.Current.Resources["OnlyClose"];
            // If the state before minimizing was Maximized, _state is put back to Maximized while
            // the window stays minimized.
            if (_oldState == States.Maximized)
                if (State != States.Maximized)
                    _state = States.Maximized;
        }

        /// <summary>
        /// 保存窗口当前的位置和尺寸
        /// </summary>
        private void SaveWindowPara()
        {
            windowLeft = Window.Left;
            windowTop = Window.Top;
            windowWidth = Window.Width;
            windowHeight = Window.Height;
        }
     
        /// <summary>
        /// 恢复窗口正常状态下的大小和位置
        /// </summary>
        private void RestoreNormalBounds()
        {
            // Uses the saved normal bounds or, where a value is NaN, the defaults, e.g. 1024x640
            // centred horizontally at top 169.
            Window.Width = MaxWidth;
            Window.Height = MaxHeight;
            Window.Left = MaxLeft;
            Window.Top = MaxTop;
            Window.ResizeMode = ResizeMode.CanResize;
        }
        
        /// <summary>
        /// 切换到目标状态前调整窗口的位置、尺寸和边框
        /// </summary>
        /// <param name="state">目标状态</param>
        private void ApplyState(States state)
        {
            // _state is still the state being left; the Maximized case below relies on _oldState
            // equalling it.
            _oldState = _state;
            if (Window == null) return;
            switch (state)
            {
                //恢复为正常显示
                case States.Normal:
                    // Bounds are only restored when leaving Maximized or FullScreen; a switch from
                    // Minimized to Normal only updates the chrome.
                    if (_state == States.Maximized || _state == States.FullScreen)
                        RestoreNormalBounds();
                    break;
                //窗口最小化
                case States.Minimized:
                    Window.WindowState = WindowState.Minimized;
                    break;
                //窗口最大化
                case States.Maximized:
                    //窗口正常时记录其大小、位置
                    if (_state == States.Normal)    SaveWindowPara();
                    //计算应该最大化的屏幕大小和位置
                    if (_oldState != States.Minimized || preferedScreen == null)    preferedScreen = CheckCurrentScreen();

                    // The window is 2 px larger than the working area and placed 1 px up and left,
                    // e.g. area 1920x1040 at (0,0) with scale 1 gives 1922x1042 at (-1,-1).
                    Window.Width = (preferedScreen.WorkingArea.Width + 2) * CommonHelper.DpiXScale;
                    Window.Height = (preferedScreen.WorkingArea.Height + 2) * CommonHelper.DpiYScale;
                    Window.Left = (preferedScreen.WorkingArea.Left - 1) * CommonHelper.DpiXScale;
                    Window.Top = (preferedScreen.WorkingArea.Top - 1) * CommonHelper.DpiYScale;
                    //最大化时窗口大小不能变化
                    Window.ResizeMode = ResizeMode.CanMinimize;
                    //将窗口带到最前
                    Window.Topmost = true;
                    // Setting Topmost on and straight off again raises the window without leaving
                    // it always on top.
                    Window.Topmost = false;
                    break;
                //窗口最大化以全屏显示
                case States.FullScreen:
                    //窗口正常时记录其大小、位置
                    if (_state == States.Normal)    SaveWindowPara();

                    // Full screen always uses the screen under the cursor and its full Bounds,
                    // taskbar included, not the working area.
                    preferedScreen = CheckCurrentScreen();
                    //窗体大小、位置设置
                    Window.Width = (preferedScreen.Bounds.Width + 2) * CommonHelper.DpiXScale;
                    Window.Height = (preferedScreen.Bounds.Height + 2) * CommonHelper.DpiYScale;
                    Window.Left = (preferedScreen.Bounds.Left - 1) * CommonHelper.DpiXScale;
                    Window.Top = (preferedScreen.Bounds.Top - 1) * CommonHelper.DpiYScale;
                    //全屏时禁止调整大小
                    Window.ResizeMode = ResizeMode.NoResize;

                    //从当前窗口最大化状态切换到全屏显示状态时才需前置窗口
                    if (_state == States.Maximized)
                    {
                        try
                        {
                            //将窗口置于最前以防止其他进程的窗口遮挡
                            IntPtr _handel = NativeMethods.FindWindow("Shell_TrayWnd", "");
                            // Shell_TrayWnd is the Windows taskbar window class; it is made
                            // foreground and then this window is activated.
                            int i_hr = NativeMethods.SetForegroundWindow(_handel);

                            bool result = Window.Activate();
                        }
                        catch (Exception e)
                        {
                            string msg = e.ToString();
                            // A failure to bring the window forward is only logged; the switch to
                            // full screen still goes on.
                            log.Info("Activate: window", msg);
                        }
                    }
                    //以正常方式显示窗口
                    IntPtr hr = NativeMethods.ShowWindow(_hwndSource, NativeMethods.SW_WINDOW.SW_SHOWNORMAL);
                    break;
            }
            //每种状态下的窗体轮廓
            UpdateChrome(state);
        }

        /// <summary>
        /// 设置每种状态下的窗体轮廓
        /// </summary>
        /// <param name="state"></param>
        private void UpdateChrome(States state)
        {
            // Assumes a WindowChrome is attached to the window; otherwise chrome is null here.
            var chrome = WindowChrome.GetWindowChrome(Window);
            if (state == States.FullScreen || state == States.Maximized)
            {
                // No resize border when the window covers the screen; 3 px in Normal and
                // Minimized.
                chrome.ResizeBorderThickness = new Thickness(0);
            }
            else
            {
                chrome.ResizeBorderThickness = new Thickness(3);
            }
        }

        /// <summary>
        /// 从最大化拖动还原时，计算窗口的左侧位置，使窗口位于鼠标下方且不超出屏幕
        /// </summary>
        /// <param name="cursorX">鼠标的横坐标</param>
        /// <param name="oldLeft">还原前窗口的左侧位置</param>
        /// <returns></returns>
        private double CalculateRestoreLeft(double cursorX, double oldLeft)
        {
            // Called right after State = Normal, so this is the restored normal width. area is in
            // screen pixels, so Window.Width is divided by DpiXScale before comparing with it; the
            // caller scales the result back.
            var width = Window.Width;
            var area = preferedScreen.WorkingArea;

            double left;
            
            //窗口比屏幕宽
            if (width > area.Width * CommonHelper.DpiXScale)
            {
                // A window wider than the area is pinned left when the cursor is in the left two
                // thirds of the area, otherwise its right edge is lined up with the area's right
                // edge.
                if (cursorX < area.X + area.Width * (2d / 3))
                {
                    left = area.X;
                }
                else
                {
                    left = area.Left - (Window.Width / CommonHelper.DpiXScale - area.Width);
                }
            }
            else
            {
                //窗口中心对准鼠标
                left = cursorX - Window.Width / CommonHelper.DpiXScale / 2d;
                // Example with area X=0, Width=1920, scale 1, width 1024: cursor 100 gives -412,
                // clamped to 0; cursor 1800 gives 1288, whose right edge 2312 exceeds 1920, so it
                // becomes 896.
                if (left < area.Left)
                {
                    left = area.X;
                }
                else if (left * CommonHelper.DpiXScale + Window.Width > area.Left * CommonHelper.DpiXScale + area.Width * CommonHelper.DpiXScale)
                {
                    left = area.Left + area.Width - Window.Width / CommonHelper.DpiXScale;
                }
            }
            return left;
        }

        /// <summary>
        /// 检查鼠标当前位于哪个屏幕
        /// </summary>
        /// <returns></returns>
        public Screen CheckCurrentScreen()
        {
            var mousePosition = System.Windows.Forms.Control.MousePosition;
            // Both the mouse X and Y are used, so the screen under the cursor is chosen.
            // Screen.FromPoint returns the nearest screen when the point lies on
            // none.
            windowPos = new Point(mousePosition.X, mousePosition.Y);
            return Screen.FromPoint(windowPos);
        }

        #endregion

        #region 状态切换与鼠标处理

        /// <summary>
        /// 在全屏与最大化之间切换
        /// </summary>
        public void ToggleFullScreen()
        {
            // From FullScreen goes to Maximized; from any other state goes to FullScreen.
            State = (State != States.FullScreen ? States.FullScreen : States.Maximized);
        }

        /// <summary>
        /// 最小化窗口
        /// </summary>
        public void Minimize()
        {
            State = States.Minimized;
        }
        
        /// <summary>
        /// 在最大化与正常之间切换
        /// </summary>
        public void ToggleMaximize()
        {
            // From Maximized goes to Normal; from any other state, FullScreen included, goes to
            // Maximized.
            State = (State == States.Maximized ? States.Normal : States.Maximized);
        }

        /// <summary>
        /// 鼠标按下：双击时切换最大化，否则记录按下的时间与位置
        /// </summary>
        /// <param name="e"></param>
        public void HandleMouseDown(MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                // A double click only toggles and does not start a drag gesture.
                ToggleMaximize();
                return;
            }

            _lastClick = DateTime.Now;
            mouseDownPoint = System.Windows.Forms.Cursor.Position;
            // Arms the drag. HandleMouseMove starts at most one DragMove per press and then
            // disarms it.
            gesturing = true;
        }

        /// <summary>
        /// 鼠标抬起时结束拖动
        /// </summary>
        /// <param name="e"></param>
        public void HandleMouseUp(MouseButtonEventArgs e)
        {
            gesturing = false;
        }

        /// <summary>
        /// 鼠标移动时拖动窗口，最大化或全屏时先还原
        /// </summary>
        /// <param name="e"></param>
        public void HandleMouseMove(MouseEventArgs e)
        {
            // DragMove needs the left button held, so moves without it are ignored.
            if (e.LeftButton != MouseButtonState.Pressed)    return;

            if (!gesturing)  return;

            e.Handled = true;
            //偏移量超过阈值才拖动
            var diff = GarsaVik.Client.LayoutControls.Tools.Theme.GarsaVikParameters.Common.ScrollPixelLimit;
            // The cursor must move more than ScrollPixelLimit on X or Y from the press point
            // before a drag starts.
            if (Math.Abs(mouseDownPoint.X - System.Windows.Forms.Cursor.Position.X) > diff || Math.Abs(mouseDownPoint.Y - System.Windows.Forms.Cursor.Position.Y) > diff)
            {
                if (State == States.Maximized || State == States.FullScreen)
                {
                    //刚按下鼠标的300毫秒内不拖动
                    if (_lastClick >= DateTime.Now.AddMilliseconds(-MaxPlus))
                    {
                        // Returns without disarming, so a later move after the 300 ms delay can
                        // still restore and drag.
                        return;
                    }
                    // Cursor X is read before the state changes, which moves and resizes the
                    // window.
                    var cursorX = System.Windows.Forms.Control.MousePosition.X;
                    var oldLeft = Window.Left;
                    State = States.Normal;
                    //对于多显示器环境，用鼠标所在的显示器显示窗口
                    if (preferedScreen == null)     preferedScreen = CheckCurrentScreen();
                    if (preferedScreen != null)
                    {
                        // Top is the working area's Y without DPI scaling, while Left below is
                        // scaled.
                        Window.Top = preferedScreen.WorkingArea.Location.Y;
                    }
                    Window.Left = CalculateRestoreLeft(cursorX, oldLeft) * CommonHelper.DpiXScale;
                }
                // Moves the window with the mouse until the button is released.
                Window.DragMove();
                gesturing = false;
            }
        }

        #endregion

        #region 保存与恢复

        /// <summary>
        /// 保存窗口当前的位置及大小，用于下次启动时自动恢复
        /// </summary>
        public MainWindowStates SaveStore(MainWindowStates toSave)
        {
            if (toSave == null)
                toSave = new MainWindowStates();
            toSave.Width = Window.Width;
            toSave.Height = Window.Height;
            toSave.Left = Window.Left;
            toSave.Top = Window.Top;
            // The stored bounds are the window's current ones, so for a maximized window they are
            // the screen-sized bounds, not the normal ones.
            toSave.State = this._state;
            return toSave;
        }

        /// <summary>
        /// 启动时恢复窗口位置与尺寸
        /// </summary>
        public MainWindowStates Restore(MainWindowStates toRestore)
        {
            if (toRestore != null) //还原上次退出时的窗口位置和大小
            {
                Window.Width = toRestore.Width;
                Window.Height = toRestore.Height;
                Window.Left = toRestore.Left;
                Window.Top = toRestore.Top;
                // _state is set directly, so ApplyState, UpdateChrome and StateChanged do not run.
                this._state = toRestore.State;
            }
            else  //启动时默认最大化显示
            {
                // With nothing stored, the window fills the primary screen's working area, without
                // the 1 px overhang or DPI scaling used by ApplyState.
                Window.Width = Screen.PrimaryScreen.WorkingArea.Width;
                Window.Height = Screen.PrimaryScreen.WorkingArea.Height;
                Window.Left = Screen.PrimaryScreen.WorkingArea.X;
                Window.Top = Screen.PrimaryScreen.WorkingArea.Y;
                this._state = States.Maximized;
                // A new record is returned so the caller has a value to store.
                toRestore = new MainWindowStates { Width = Window.Width, Height = Window.Height, Left = Window.Left, Top = Window.Top, State = this._state };
            }

            if (_state == States.Maximized) //最大化时窗口大小不能变化，避免不能完全覆盖
            {
                Window.ResizeMode = ResizeMode.CanMinimize;
            }
            return toRestore;
        }

        #endregion

        #region Other Function

        /// <summary>
        /// 根据启动时的命令行参数设置窗口状态
        /// </summary>
        /// <param name="parameteres"></param>
        public void ApplyStartupParameter(string parameteres)
        {
            if (!string.IsNullOrWhiteSpace(parameteres))
            {
                // Any non-blank parameter picks the primary screen and maximizes; the text itself
                // is not read.
                foreach (Screen scr in Screen.AllScreens)
                {
                    //寻找主屏幕
                    if (!scr.Equals(Screen.PrimaryScreen)) continue;

                    preferedScreen = scr;
                    break;
                }
                State = States.Maximized;
            }
            //设置边框
            this.UpdateChrome(State);
        }

        /// <summary>
        /// 最大化状态下按系统给出的最大尺寸和位置放置窗口
        /// </summary>
        /// <param name="size"></param>
        public void ApplyMinMaxInfo(NativeMethods.MINMAXINFO size)
        {
            // Ignored unless Maximized, so normal and full-screen bounds are left unchanged.
            if (State != States.Maximized)    return;
            
            // Same one-pixel overhang on each side as the Maximized case of ApplyState, taken from
            // ptMaxSize and ptMaxPosition without DPI scaling.
            Window.Width = size.ptMaxSize.x + 2;
            Window.Height = size.ptMaxSize.y + 2;
            Window.Left = size.ptMaxPosition.x - 1;
            Window.Top = size.ptMaxPosition.y - 1;
        }

        #endregion

        /// <summary>
        /// 窗口状态
        /// </summary>
        public enum States
        {
            /// <summary>
            /// The values are explicit, so each state keeps the same number.
            /// </summary>
            Normal = 0,
            Minimized = 1,
            Maximized = 2,
            FullScreen = 3,
        }
    }
}

/*
 * Shows a picture of the dragged element that follows the pointer during a WPF drag-and-drop. A
 * press records the start point, and a later move starts a drag once the pointer has travelled
 * past the ScrollBox.MinimumForDragProperty default value, horizontally or, if enabled,
 * vertically. DoDrag starts a separate STA thread with its own dispatcher, which hosts a
 * DragablePreviewAborner around a Border painted from a WriteableBitmap. On each
 * CompositionTargetEx.FrameUpdating the dragged element is rendered into a pixel buffer, and the
 * pixels are posted to that thread. When the blocking DoDragDrop returns, CloseAborner tears the
 * window and thread down; all the preview state is static, so every instance shares it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
using NLog;
using DragDropEffects = System.Windows.DragDropEffects;
using Mouse = System.Windows.Input.Mouse;
using TreeView = System.Windows.Controls.TreeView;

namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
    public class DragablePreviewHelper
    {
        #region Const

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Fields

        /// <summary>
        /// Preview window, created on the preview thread and disposed and closed on that same
        /// thread by CloseAborner.
        /// </summary>
        private static DragablePreviewAborner _dpAborner;
        /// <summary>
        /// Preview thread; null means no preview is running, which both CloseAborner and the frame
        /// handler test first.
        /// </summary>
        private static Thread _thread;
        private static Border _visualLayer;
        /// <summary>
        /// Element rendered each frame: either a new Border painted with a VisualBrush of the
        /// dragged element, or the caller's element itself.
        /// </summary>
        private static FrameworkElement _aborner;
        private static WriteableBitmap _writeableBitmap;
        /// <summary>
        /// Frame pixels, one int per Pbgra32 pixel, Width*Height entries, written by CopyPixels and
        /// read by WritePixels.
        /// </summary>
        private static int[] _buffer;
        /// <summary>
        /// Stride in bytes, four per pixel; a preview 200 pixels wide gives 800.
        /// </summary>
        private static int _widthInBytes;
        private static RenderTargetBitmap _targetBitmap;

        #endregion

        #region Properties

        public bool VerticalMouseHandleIsEnabled { get; set; }
        public FrameworkElement AbornerElement { get; set; }
        /// <summary>
        /// Press point relative to the sender, used for the drag threshold and as the preview
        /// offset when the element is rendered directly.
        /// </summary>
        public static Point MousePosition { get; private set; }
        public static int Width { get; private set; }
        public static int Height { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Set to 0.7 by list, grid and tree drags and never reset, so afterwards this instance
        /// keeps 0.7 for other sources too.
        /// </summary>
        private double _opacity = 1d;
        readonly DoubleAnimation _openAnimation = new DoubleAnimation
        {
            From = 0d,
            To = 1d,
            Duration = TimeSpan.FromSeconds(0.2)
        };

        public DragablePreviewHelper()
        {
            // A frozen Freezable may be used from other threads, which lets the preview thread
            // start this animation although it was created here.
            _openAnimation.Freeze();
        }

        /// <summary>
        /// Armed by a single-click press; cleared on button up and as soon as a drag starts.
        /// </summary>
        private bool _dragAllowed;

        public void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount > 1) return;

            _dragAllowed = true;
            MousePosition = e.GetPosition((IInputElement) sender);
        }

        /// <summary>
        /// Returns null when no drag started, otherwise the effect that DoDragDrop reports.
        /// </summary>
        public DragDropEffects? OnMouseMove(object sender, MouseEventArgs e, object data)
        {
            if (!_dragAllowed) return null;

            var point = e.GetPosition((IInputElement) sender);
            var xDelta = Math.Abs(MousePosition.X - point.X);
            // If the threshold were 4, a move from X 10 to X 15 (delta 5) would start a drag,
            // while a move to X 14 would not.
            bool doDragAllowed = xDelta > (int) ScrollBox.MinimumForDragProperty.DefaultMetadata.DefaultValue;

            if (VerticalMouseHandleIsEnabled)
            {
                var yDelta = Math.Abs(MousePosition.Y - point.Y);
                if (yDelta > (int) ScrollBox.MinimumForDragProperty.DefaultMetadata.DefaultValue)
                    doDragAllowed = true;
            }

            if (doDragAllowed)
            {
                // Disarmed before the blocking drag starts, so later move events cannot start a
                // second drag until the button is pressed again.
                _dragAllowed = false;

                var listBox = sender as ListBox;
                if (listBox != null)
                {
                    // A list without a selection starts nothing, and because the flag is already
                    // cleared, a new press is needed.
                    if (listBox.SelectedItem == null) return null;
                    _opacity = 0.7;
                    var lbitem = listBox.ContainerFromElement((DependencyObject) e.OriginalSource) as FrameworkElement;
                    if (lbitem != null) return DoDrag(listBox, data, lbitem);
                    return null;
                }

                var gridControl = sender as GridControl;
                if (gridControl != null)
                {
                    _opacity = 0.7;
                    // The grid row element that contains the element hit by the pointer is
                    // pictured.
                    var source = gridControl.View.GetRowElementByTreeElement((DependencyObject) e.OriginalSource);
                    if (source != null) return DoDrag(gridControl, data, source);
                    return null;
                }

                var treeView = sender as TreeView;
                if (treeView != null)
                {
                    _opacity = 0.7;

                    // Only used when the nearest ItemsControl ancestor is a BaseTreeViewItem that
                    // has a RowElement.
                    var z = ExVisualTreeHelper.FindVisualParent<ItemsControl>((DependencyObject) e.OriginalSource) as BaseTreeViewItem;
                    if (z != null && z.RowElement != null)
                        return DoDrag(treeView, data, z.RowElement);
                    return null;
                }

                // Any other element pictures AbornerElement directly at the current opacity;
                // DoDrag throws when AbornerElement is null.
                var uielement = sender as FrameworkElement;
                if (uielement != null)
                    return DoDrag(uielement, data, AbornerElement, true);
            }
            return null;
        }

        public void OnMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            _dragAllowed = false;
        }

        public static void OnClose(object sender, EventArgs e)
        {
            if (_dpAborner != null) CloseAborner();
        }

        private static void CloseAborner()
        {
            // Without a preview thread there is nothing to tear down, so a second call after
            // cleanup does nothing.
            if (_thread == null) return;

            // Unhooked first so that no further frames are rendered or posted while the window is
            // being torn down.
            CompositionTargetEx.FrameUpdating -= CompositionTargetExOnFrameUpdating;

            var dispatcher = Dispatcher.FromThread(_thread);

            if (dispatcher != null)
            {
                try
                {
                    // The window belongs to the preview thread, so it is released there
                    // synchronously; BeginInvokeShutdown then ends Dispatcher.Run and lets the
                    // thread finish.
                    dispatcher.Invoke(
                        new Action(() =>
                        {
                            _writeableBitmap = null;
                            _visualLayer = null;
                            _dpAborner.Dispose();
                            _dpAborner.Close();
                            _dpAborner = null;
                        }));

                    dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                }
                catch (TaskCanceledException exception)
                {
                    // The exception is logged, and the static fields below are still cleared.
                    Logger.Error(exception);
                }
            }

            _targetBitmap = null;
            _aborner = null;
            _thread = null;
        }

        /// <summary>
        /// When needLayoutUpdate is false, the element is wrapped in a Border with a VisualBrush;
        /// when it is true, the element itself is laid out and rendered each frame. The method
        /// blocks until the drop ends.
        /// </summary>
        private DragDropEffects DoDrag(DependencyObject sender, object data, FrameworkElement aborner, bool needLayoutUpdate = false)
        {
            if (aborner == null)
                throw new NullReferenceException("Aborner can't be null");

            _aborner = !needLayoutUpdate ? new Border {Background = new VisualBrush(aborner)} : aborner;

            // The explicit size is used when set, otherwise the actual size; an ActualWidth of
            // 180.6 makes _aborner.Width 180.6 and the static Width 180.
            Width = (int) (_aborner.Width = !double.IsNaN(aborner.Width) ? aborner.Width : aborner.ActualWidth);
            Height = (int) (_aborner.Height = !double.IsNaN(aborner.Height) ? aborner.Height : aborner.ActualHeight);

            // The offsets are negated pointer coordinates. For the wrapped case they come from the
            // pointer inside the dragged element, so a pointer at 30,12 within a row gives
            // -30,-12.
            double x = -MousePosition.X;
            double y = -MousePosition.Y;

            if (!needLayoutUpdate)
            {
                var point = Mouse.GetPosition(aborner);
                x = -point.X;
                y = -point.Y;
            }

            _targetBitmap = new RenderTargetBitmap(Width, Height, 96.0, 96.0, PixelFormats.Pbgra32);
            _buffer = new int[Width*Height];
            _widthInBytes = 4*Width;

            // WPF objects belong to the thread that creates them, so the preview thread builds its
            // window and bitmap itself and then runs a dispatcher loop until shutdown.
            _thread = new Thread(
                () =>
                {
                    _visualLayer = new Border {Width = Width, Height = Height, Opacity = 0};
                    _dpAborner = new DragablePreviewAborner(_visualLayer, (int) x, (int) y) {Opacity = _opacity};

                    _writeableBitmap = new WriteableBitmap(new RenderTargetBitmap(Width, Height, 96.0, 96.0, PixelFormats.Pbgra32));

                    _visualLayer.Background = new ImageBrush(_writeableBitmap);
                    _visualLayer.BeginAnimation(UIElement.OpacityProperty, _openAnimation);

                    Dispatcher.Run();
                });

            // WPF UI needs an STA thread; making it a background thread keeps it from holding the
            // process open.
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Priority = ThreadPriority.Highest;
            _thread.IsBackground = true;
            _thread.Start();

            CompositionTargetEx.FrameUpdating += CompositionTargetExOnFrameUpdating;

            ScrollBox.OnStopScroll();
            Mouse.OverrideCursor = null;
            Mouse.SetCursor(GarsaVik.Client.LayoutControls.Tools.Theme.Cursors.ClosedHand);
            // Blocks until the drop or cancel; the preview is closed right after.
            var result = System.Windows.DragDrop.DoDragDrop(sender, data, DragDropEffects.Move);
            CloseAborner();
            return result;
        }

        private static void CompositionTargetExOnFrameUpdating(object sender, RenderingEventArgs renderingEventArgs)
        {
            if (_thread == null || _aborner == null) return;
            // The wrapper Border has no parent, so it is measured and arranged to the fixed size
            // here before every render.
            _aborner.Measure(new Size(Width, Height));
            _aborner.Arrange(new Rect(new Size(Width, Height)));
            _aborner.UpdateLayout();
            if (_targetBitmap == null) return;
            // Cleared so the previous frame does not show through the new one.
            _targetBitmap.Clear();
            _targetBitmap.Render(_aborner);
            _targetBitmap.CopyPixels(_buffer, _widthInBytes, 0);
            // A buffer of all zeros is fully transparent and is skipped, so the preview keeps the
            // last picture it showed.
            if (_buffer.Any(x => x != 0))
            {
                var dispatcher = Dispatcher.FromThread(_thread);
                if (dispatcher != null)
                {
                    // Posted asynchronously to the preview thread, which owns the WriteableBitmap.
                    dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            // The bitmap is null before the preview thread has created it and
                            // after CloseAborner has cleared it.
                            if (_writeableBitmap == null) return;
                            _writeableBitmap.WritePixels(new Int32Rect(0, 0, Width, Height), _buffer, _widthInBytes, 0);
                        }));
                }
            }
        }
        #endregion
    }
}

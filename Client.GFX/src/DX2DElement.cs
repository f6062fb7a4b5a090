using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GarsaVik.Client.GFX.Charts;
using SharpDX;
using ExceptionEventArgs = GarsaVik.Client.Infrastructure.ExceptionEventArgs;
using Size = System.Windows.Size;

namespace GarsaVik.Client.GFX
{
    /// <summary>
    /// Hosts a chart renderer in WPF: keeps a device of the element's pixel size while it is
    /// loaded, draws a frame whenever the renderer is invalidated and shows it as a bitmap, and
    /// hands mouse input on to the renderer.
    /// </summary>
    internal sealed class DX2DElement : FrameworkElement
    {
        private DX2DDeviceManager _manager;
        private WriteableBitmap _bitmap;
        private readonly DispatcherTimer _resizeTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };

        internal DX2DElement()
        {
            Dpi = new Size2F(96f, 96f);
            Loaded += (sender, args) =>
            {
                CreateResources();
                CompositionTarget.Rendering += OnRendering;
            };
            Unloaded += (sender, args) =>
            {
                CompositionTarget.Rendering -= OnRendering;
                ReleaseResources();
            };
            // A resize that has settled draws the whole chart again.
            _resizeTimer.Tick += (sender, args) =>
            {
                _resizeTimer.Stop();
                Renderer.JustResized = false;
                Renderer.Invalidate();
            };
        }

        internal IChart2DRenderer Renderer { get; set; }

        /// <summary>
        /// The DPI the renderer draws at; 96 unless set.
        /// </summary>
        internal Size2F Dpi { get; set; }

        /// <summary>
        /// When false, only the background is drawn while the element is being resized.
        /// </summary>
        internal bool IntermediateRenderingMode { get; set; }

        /// <summary>
        /// Raised when the device or the renderer's resources cannot be created.
        /// </summary>
        internal Action<ExceptionEventArgs> InitializationError;

        internal void Invalidate()
        {
            Renderer.Invalidate();
        }

        /// <summary>
        /// Draws the chart once at the given pixel size and returns the image. Resources held for
        /// the screen are handed back to the renderer afterwards.
        /// </summary>
        internal ImageSource ForceRender(Size size)
        {
            var screen = _manager;
            if (screen != null)
                Renderer.OnReleaseResources();
            try
            {
                using (var manager = new DX2DDeviceManager((int) size.Width, (int) size.Height, Dpi))
                {
                    var bitmap = manager.CreateBitmap();
                    Renderer.OnCreateResources(manager);
                    Renderer.Invalidate();
                    manager.Draw(Renderer, bitmap);
                    Renderer.OnReleaseResources();
                    return bitmap;
                }
            }
            finally
            {
                if (screen != null)
                {
                    Renderer.OnCreateResources(screen);
                    Renderer.Invalidate();
                }
            }
        }

        private void CreateResources()
        {
            ReleaseResources();
            var scale = VisualTreeHelper.GetDpi(this);
            var width = (int) (ActualWidth * scale.DpiScaleX);
            var height = (int) (ActualHeight * scale.DpiScaleY);
            if (width > 0 && height > 0)
            {
                try
                {
                    _manager = new DX2DDeviceManager(width, height, Dpi);
                    _bitmap = _manager.CreateBitmap();
                    Renderer.OnCreateResources(_manager);
                    Renderer.Invalidate();
                }
                catch (Exception ex)
                {
                    ReleaseResources();
                    if (InitializationError != null)
                        InitializationError(new ExceptionEventArgs(ex));
                }
            }
            InvalidateVisual();
        }

        private void ReleaseResources()
        {
            if (_manager == null)
                return;
            Renderer.OnReleaseResources();
            _manager.Dispose();
            _manager = null;
            _bitmap = null;
        }

        private void OnRendering(object sender, EventArgs e)
        {
            if (_manager != null && Renderer.Invalidated)
                _manager.Draw(Renderer, _bitmap);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (!IsLoaded)
                return;
            CreateResources();
            if (!IntermediateRenderingMode)
            {
                Renderer.JustResized = true;
                _resizeTimer.Stop();
                _resizeTimer.Start();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (_bitmap != null)
                drawingContext.DrawImage(_bitmap, new Rect(RenderSize));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Renderer.OnMouseMove(this, e);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            Renderer.OnMouseEnter(this, e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            Renderer.OnMouseLeave(this, e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Renderer.OnMouseClick(this, e);
        }
    }
}

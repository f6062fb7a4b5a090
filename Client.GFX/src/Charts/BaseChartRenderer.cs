/*
 * Shared core for the 2D charts. Chart content is drawn into an off-screen bitmap layer only after
 * Invalidate flags it, and each Render copies that bitmap to the main target and redraws series
 * markers on top. A rebuild gathers real (data) bounds from the series, lets the subclass adjust
 * them, and applies explicit axis limits. It then draws axes and clipped series through hooks that
 * the subclasses override. CreateResources and ReleaseResources pair up the layer, the text
 * format, the brushes and each series' Renderer link, and mouse input goes to the series from last
 * to first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.GFX.Interfaces;
using GarsaVik.Client.GFX.Tools;
using NLog;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using BitmapRenderTarget = SharpDX.Direct2D1.BitmapRenderTarget;
using PixelFormat = SharpDX.Direct2D1.PixelFormat;
using TextAntialiasMode = SharpDX.Direct2D1.TextAntialiasMode;
using Point = System.Windows.Point;

namespace GarsaVik.Client.GFX.Charts
{
    internal abstract class BaseChartRenderer<T> : Base2DRenderer, IChart2DRenderer where T : BaseChart
    {
        public bool JustResized { get; set; }
        private enum MouseEvent
        {
            Move, Leave, Click
        }
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        public const float StrokeWidth = 0.8f;

        protected readonly T Chart;

        private BitmapRenderTarget _chartLayer;
        private TextFormat _textFormat;
        protected SolidColorBrush AxisLabelBrush;
        protected Brush BorderBrush;
        private Color4 _backgroundColor;
        /// <summary>
        /// Set by Invalidate and cleared after a rebuild; while it is false, Render reuses the last
        /// bitmap.
        /// </summary>
        private bool _chartInvalidated;
        private bool _isSeriesDataEmpty;


        /// <summary>
        /// Data-space bounds: Top holds the smallest Y and Bottom the largest, as the series fill
        /// them.
        /// </summary>
        protected RectangleD _realBounds;
        /// <summary>
        /// Taken from GetPixelBounds when resources are created; subclasses may narrow it while
        /// drawing axes.
        /// </summary>
        protected SharpDX.RectangleF _pixelBounds;

        internal BaseChartRenderer(T chart)
        {
            Chart = chart;
        }

        protected abstract RectangleF GetPixelBounds();
        protected TextFormat TextFormat
        {
            get { return _textFormat; }
        }
        protected bool IsSeriesDataEmpty
        {
            get { return _isSeriesDataEmpty; }
        }
        /// <summary>
        /// Pixels per real unit on each axis across the padded plot, e.g. a real width of 10 over
        /// 200 padded pixels gives X = 20.
        /// </summary>
        public Point Ratio
        {
            get { return new Point((PixelBounds.Width - PixelPadding.Left - PixelPadding.Right) / RealBounds.Width, (PixelBounds.Height - PixelPadding.Top - PixelPadding.Bottom) / RealBounds.Height); }
        }
        public RectangleD RealBounds { get { return _realBounds; } }
        public RectangleF PixelBounds { get { return _pixelBounds; } }
        public RectangleF PixelChartArea { get
        { 
            var v = PixelBounds;
            return new RectangleF(v.Left + PixelPadding.Left, 
                PixelBounds.Top + PixelPadding.Top, 
                PixelBounds.Width - PixelPadding.Left - PixelPadding.Right, 
                PixelBounds.Height - PixelPadding.Top - PixelPadding.Bottom); } }
        public RectangleF PixelPadding { get { return Chart.DrawingAreaPadding.RectangleF(); } }

        public RenderTarget RenderTarget { get { return _chartLayer; } }
        
        /// <summary>
        /// Inverse of TranslateToVisual: padded pixel offsets are divided by Ratio, and Y is
        /// measured down from Bottom because larger values are drawn higher.
        /// </summary>
        public Point TranslateFromVisual(Point point)
        {
            return new Point((point.X - PixelPadding.Left - PixelBounds.Left)/Ratio.X + _realBounds.Left,
                _realBounds.Bottom - (point.Y - PixelPadding.Top - PixelBounds.Top) / Ratio.Y);
        }

        /// <summary>
        /// Y is flipped, so a value equal to Bottom, the maximum, maps to the top of the padded
        /// area.
        /// </summary>
        public Point TranslateToVisual(Point point)
        {
            return new Point((point.X - _realBounds.Left)*Ratio.X + PixelPadding.Left + PixelBounds.Left,
                (_realBounds.Bottom - (point.Y))*Ratio.Y + PixelPadding.Top + PixelBounds.Top);
        }

        /// <summary>
        /// Marks the layer stale so the next Render rebuilds bounds, axes and series. Calling
        /// base.Invalidate alone, as the mouse handling does, leaves the old bitmap in use.
        /// </summary>
        public override void Invalidate()
        {
            _chartInvalidated = true;
            base.Invalidate();
        }

        /// <summary>
        /// Recreates every resource so changed colors take effect. Without a D2D target there is
        /// nothing to rebuild yet.
        /// </summary>
        public void InvalidateTheme()
        {
            if (D2D == null) return;
            ReleaseResources();
            CreateResources();
            Invalidate();
        }

        /// <summary>
        /// Sealed so the base setup runs before CreateResources, which uses D2D, DW and DXManager.
        /// </summary>
        public override sealed void OnCreateResources(IDX11DeviceManager manager)
        {
            base.OnCreateResources(manager);
            CreateResources();
        }

        protected virtual void CreateResources()
        {
            try
            {
                // A failure here is only logged, and the rest of the setup still runs.
                _chartLayer = new BitmapRenderTarget(D2D,
                 CompatibleRenderTargetOptions.None,
                 new PixelFormat(SharpDX.DXGI.Format.Unknown, AlphaMode.Premultiplied))
                {
                    TextAntialiasMode = TextAntialiasMode.Cleartype,
                    TextRenderingParams = new RenderingParams(DW, 1f, 1f, 1f, 
                        SharpDX.DirectWrite.PixelGeometry.Flat,
                        SharpDX.DirectWrite.RenderingMode.GdiNatural),
                };
            }
            catch (Exception ex) { Logger.ErrorException(ex.Message, ex); }
            // At exactly 96 DPI the text uses Verdana at size 9.3, and at any other DPI a thin
            // Verdana at size 6.
            _textFormat = Math.Abs(D2D.DotsPerInch.Height - 96f) < double.Epsilon ?
                new TextFormat(DW, "Verdana", 9.3f) : new TextFormat(DW, "Verdana", SharpDX.DirectWrite.FontWeight.Thin, SharpDX.DirectWrite.FontStyle.Normal, 6f);
            // Renderer is set before each series creates its resources, because series such as
            // TickSeries build brushes through Renderer.DXManager.
            foreach (var s in Chart.Series)
            {
                s.Renderer = this;
                s.OnCreateResources();
            }
            Chart.AxisX.OnCreateResources(DXManager);
            Chart.AxisY.OnCreateResources(DXManager);

            _backgroundColor = Chart.BackgroundColor.Color4();
            AxisLabelBrush = new SolidColorBrush(D2D, Chart.AxisLabelColor.Color4());
            BorderBrush = new SolidColorBrush(D2D, Chart.BorderColor.Color4());

            // Resetting here means recreating resources also undoes the narrowing from the last
            // axis pass.
            _pixelBounds = GetPixelBounds();
        }

        public override sealed void OnReleaseResources()
        {
            ReleaseResources();
            base.OnReleaseResources();
        }
        /// <summary>
        /// Each series releases its resources before its Renderer link is cleared.
        /// </summary>
        protected virtual void ReleaseResources()
        {
            Disposer.RemoveAndDispose(ref AxisLabelBrush);
            Disposer.RemoveAndDispose(ref BorderBrush);
            Chart.AxisX.OnReleaseResources();
            Chart.AxisY.OnReleaseResources();
            foreach (var s in Chart.Series)
            {
                s.OnReleaseResources();
                s.Renderer = null;
            }
            
            Disposer.RemoveAndDispose(ref _textFormat);
            Disposer.RemoveAndDispose(ref _chartLayer);
        }

        public override void Render()
        {
            if (_chartInvalidated)
            {
                D2D.StrokeWidth = StrokeWidth;
                
                // Non-absolute series fold their values into these bounds.
                _realBounds = GetRealBounds();
                foreach (var series in Chart.Series)
                {
                    if (!series.IsAbsolute)
                        series.CalculateMinMax(ref _realBounds);
                }
                // A Top still at positive infinity, or Left and Right both at 0, counts as no
                // data.
                if (double.IsPositiveInfinity(_realBounds.Top)
                    || _realBounds.Left.Equals(_realBounds.Right) && Math.Abs(_realBounds.Left - 0.0) < double.Epsilon)
                {
                    _isSeriesDataEmpty = true;
                }
                else
                {
                    _isSeriesDataEmpty = false;
                }
                // Subclass padding runs before the explicit axis limits; NaN means automatic, and
                // any set value overrides the padded one.
                OnRealBoundsCalculated();

                if (!double.IsNaN(Chart.AxisX.Min))
                    _realBounds.Left = Chart.AxisX.Min;
                if (!double.IsNaN(Chart.AxisX.Max))
                    _realBounds.Right = Chart.AxisX.Max;
                if (!double.IsNaN(Chart.AxisY.Min))
                    _realBounds.Top = Chart.AxisY.Min;
                if (!double.IsNaN(Chart.AxisY.Max))
                    _realBounds.Bottom = Chart.AxisY.Max;

                _chartLayer.BeginDraw();
                _chartLayer.Clear(_backgroundColor);
                RenderTarget.AntialiasMode = AntialiasMode.Aliased;
                // Y is drawn before X because DrawAxisY may narrow PixelBounds, which DrawAxisX
                // and the clip below use. Just after a resize, only the background is drawn.
                if (!JustResized)
                {
                    DrawAxisY();
                    DrawAxisX();
                }
                _chartLayer.AntialiasMode = AntialiasMode.PerPrimitive;
                // The clip is one pixel larger than the plot so lines on the right and bottom
                // edges still show.
                _chartLayer.PushAxisAlignedClip(new RectangleF(PixelBounds.X, PixelBounds.Y, PixelBounds.Width + 1, PixelBounds.Height + 1), AntialiasMode.Aliased);
                if (!JustResized)
                {
                    foreach (var series in Chart.Series)
                    {
                        series.Draw();
                    }
                }
                _chartLayer.PopAxisAlignedClip();
                _chartLayer.EndDraw();
                _chartInvalidated = false;
            }
            //Writing layered renderer
            using (var bitmap = _chartLayer.Bitmap)
            {
                // The bitmap is copied every frame, whether or not the layer was rebuilt.
                D2D.DrawBitmap(bitmap, 1f, BitmapInterpolationMode.NearestNeighbor); 
            }
            D2D.AntialiasMode = AntialiasMode.PerPrimitive;
            // Markers go straight onto the main target after the copy, so they sit above the
            // cached content and are never part of it.
            foreach (var s in Chart.Series)
            {
                s.DrawMarkers();
            }

            base.Render();
        }

        protected virtual void OnRealBoundsCalculated() { }
        protected virtual void DrawAxisX() { }
        protected virtual void DrawAxisY() { }

        protected virtual RectangleD GetRealBounds()
        {
            return RectangleD.InfiniteInverted;
        }

        public override void OnMouseMove(IInputElement sender, MouseEventArgs e)
        {
            OnMouseEvent(sender, e, MouseEvent.Move);
        }

        public override void OnMouseLeave(IInputElement sender, MouseEventArgs e)
        {
            OnMouseEvent(sender, e, MouseEvent.Leave);
        }

        public override void OnMouseClick(IInputElement sender, MouseEventArgs e)
        {
            OnMouseEvent(sender, e, MouseEvent.Click);
        }

        private void OnMouseEvent(IInputElement sender, MouseEventArgs e, MouseEvent @event)
        {
            var args = new DXMouseEventArgs(e.GetPosition(sender));
            // Reversed so the last series, drawn on top, sees the event first; the loop stops at
            // the first series that sets Handled.
            var array = Chart.Series.Reverse().ToArray();
            Series current = null;
            foreach (var series in array)
            {
                current = series;
                switch (@event)
                {
                    case MouseEvent.Move:
                        series.OnMouseMove(args);
                        break;
                    case MouseEvent.Leave:
                        series.OnMouseLeave(args);
                        break;
                    case MouseEvent.Click:
                        series.OnMouseClick(args);
                        break;
                }
                // This repeats the frame without rebuilding the layer.
                if (args.NeedRedraw)
                    base.Invalidate();
                if (args.Handled)
                    break;
            }
            // current is the series that handled the event, or the last one visited if none did.
            // On Move every other series highlights at the pointer, on Leave all clear, and Click
            // changes nothing here.
            if (Chart.HighlightYPoints)
            {
                foreach (var series in array)
                {
                    switch (@event)
                    {
                        case MouseEvent.Move:
                            if (ReferenceEquals(current, series)) continue;
                            series.Highlight(args.Point);
                            break;
                        case MouseEvent.Leave:
                            series.Highlight(null);
                            break;
                    }

                }
            }
        }
    }
}

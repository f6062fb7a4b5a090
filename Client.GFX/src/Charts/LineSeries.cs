/*
 * Draws a data series as a polyline with Direct2D, optionally filling the area between the line
 * and a baseline, and adds hover and click markers on its points. Draw translates every item to
 * pixels through the renderer and hands the vectors to DrawLineSeries, which RangeSeries also uses
 * for its edge strokes. Mouse moves hit-test the items against a small square around each point,
 * keep the hit in _currentPoint, set the hand cursor and show the item's tooltip. A click with
 * MarkerCommand bound copies that point to _savedPoint and runs the command on the item;
 * DrawMarkers then draws both points, and the brushes follow OnCreateResources and
 * OnReleaseResources.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GarsaVik.Client.GFX.Tools;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using SharpDX;
using SharpDX.Direct2D1;
using Brush = SharpDX.Direct2D1.Brush;
using Color = System.Windows.Media.Color;
using Cursors = System.Windows.Input.Cursors;
using Ellipse = SharpDX.Direct2D1.Ellipse;
using PathGeometry = SharpDX.Direct2D1.PathGeometry;
using Point = System.Windows.Point;
using SolidColorBrush = SharpDX.Direct2D1.SolidColorBrush;
using StrokeStyle = SharpDX.Direct2D1.StrokeStyle;

namespace GarsaVik.Client.GFX.Charts
{
    public sealed class LineSeries : Series<PointSeriesItem>
    {
        /// <summary>
        /// Shared by every LineSeries and RangeSeries through DrawLineSeries: when true, each
        /// segment after the first starts half a pixel back towards the previous point, so
        /// consecutive segments overlap at their joints.
        /// </summary>
        public static bool EnableCorrectionLineConnections = true;

        /// <summary>
        /// Pixel half-width of the hit square around each point, and radius of the outer marker
        /// circle.
        /// </summary>
        private const float MarkerSize = 5;

        private Brush _areaBrush;
        /// <summary>
        /// Created lazily through MarkerBrush and released together with _areaBrush in
        /// OnReleaseResources.
        /// </summary>
        private Brush _markerBrush;

        #region Dependency properties
        public bool MarkerIsEnabled
        {
            get { return (bool)GetValue(MarkerIsEnabledProperty); }
            set { SetValue(MarkerIsEnabledProperty, value); }
        }

        public float StrokeWidth
        {
            get { return (float)GetValue(StrokeWidthProperty); }
            set { SetValue(StrokeWidthProperty, value); }
        }

        public bool FillArea
        {
            get { return (bool)GetValue(FillAreaProperty); }
            set { SetValue(FillAreaProperty, value); }
        }

        public bool FillToBottom
        {
            get { return (bool)GetValue(FillToBottomProperty); }
            set { SetValue(FillToBottomProperty, value); }
        }

        public Color AreaColor
        {
            get { return (Color)GetValue(AreaColorProperty); }
            set { SetValue(AreaColorProperty, value); }
        }

        public static readonly DependencyProperty MarkerIsEnabledProperty = DependencyProperty.Register("MarkerIsEnabled", typeof(bool), typeof(LineSeries), new PropertyMetadata(false));
        public static readonly DependencyProperty StrokeWidthProperty = DependencyProperty.Register("StrokeWidth", typeof(float), typeof(LineSeries), new PropertyMetadata(1.1f));
        public static readonly DependencyProperty FillAreaProperty = DependencyProperty.Register("FillArea", typeof(bool), typeof(LineSeries), new PropertyMetadata(false));
        public static readonly DependencyProperty FillToBottomProperty = DependencyProperty.Register("FillToBottom", typeof(bool), typeof(LineSeries), new PropertyMetadata(false));
        public static readonly DependencyProperty AreaColorProperty = DependencyProperty.Register("AreaColor", typeof(Color), typeof(LineSeries), new PropertyMetadata(Colors.White));
        public static readonly DependencyProperty ToolTipTemplateProperty = DependencyProperty.Register("ToolTipTemplate", typeof(DataTemplate), typeof(LineSeries), new PropertyMetadata(null));
        /// <summary>
        /// The change callback mirrors the value into _markerCommand, which the mouse and marker
        /// code read; the default is null.
        /// </summary>
        public static readonly DependencyProperty MarkerCommandProperty = DependencyProperty.Register("MarkerCommand", typeof(ICommand), typeof(LineSeries), new PropertyMetadata(OnSetMarkerCommand));

        public DataTemplate ToolTipTemplate
        {
            get { return (DataTemplate) GetValue(ToolTipTemplateProperty); }
            set { SetValue(ToolTipTemplateProperty, value); }
        }

        public ICommand MarkerCommand
        {
            get { return (ICommand) GetValue(MarkerCommandProperty); }
            set { SetValue(MarkerCommandProperty, value); }
        }
        #endregion


        /// <summary>
        /// Pairs a hit item with its pixel position; one instance serves as the hover point and one
        /// as the clicked point.
        /// </summary>
        private class SeriesPoint
        {
            internal PointSeriesItem _markerItem;
            /// <summary>
            /// Pixel position of the point at the moment it was hit, so the hover marker is drawn
            /// where the mouse found it; a clicked point's is set again on each draw.
            /// </summary>
            internal Point? _markerPos;            
        }


        private SolidColorBrush GetMarkerBrush()
        {
            // Picks one of two fixed colors by whether the current theme scheme differs from the
            // enum's default value.
            Color4 rgb = ThemeManager.CurrentColorScheme != default(ThemeManager.ColorSchemeName)
                ? new Color4(0.9137255f, 0.50980395f, 0.50980395f, 1f)
                : new Color4(1f, 0.8f, 0f, 1f);
            // The brush is bound to the current render target and is released in
            // OnReleaseResources.
            return new SolidColorBrush(Renderer.DXManager.D2DRenderTarget, rgb);
        }

        public LineSeries()
        {
        }

        /// <summary>
        /// Point under the mouse, set by OnHandleActionOnPoint and cleared on every move and on
        /// leave; null when no point is hovered.
        /// </summary>
        private SeriesPoint _currentPoint;
        private ICommand _markerCommand;

        /// <summary>
        /// Hover handling runs only with markers enabled and items present, and hit-testing also
        /// needs the series visible and a renderer.
        /// </summary>
        internal override void OnMouseMove(DXMouseEventArgs e)
        {
            if (MarkerIsEnabled && Items != null)
            {
                // Any current point is dropped first, which hides the tooltip and restores the
                // arrow cursor, then the hit test runs again, so resting over the same point
                // leaves and re-enters it on every move.
                if (_currentPoint != null)
                {
                    _currentPoint = null;
                    e.NeedRedraw = true;
                    OnMouseLeavePoint();
                }

                if (IsVisible && Renderer != null)
                    OnHandleActionOnPoint(e, OnMouseEnterPoint);
            }
        }

        private void OnHandleActionOnPoint(DXMouseEventArgs e, Action<DXMouseEventArgs> callback)
        {
            // The mouse position is scaled by the DPI factors into the space TranslateToVisual
            // returns. Example: with a scale of 1.25, a mouse at (80, 40) becomes (100, 50).
            var mp = new Point(e.Position.X * CommonHelper.DpiXScale, e.Position.Y * CommonHelper.DpiYScale);
            foreach (var item in Items)
            {
                Point tr = Renderer.TranslateToVisual(new Point(item.X, item.Y));
                // Strict bounds give an open square of plus or minus MarkerSize: for a point at
                // (100, 50), a mouse at (104, 53) hits while (105, 50) misses. Items are tested in
                // order, and the break makes the first hit win.
                if (mp.X > tr.X - MarkerSize && mp.X < tr.X + MarkerSize && mp.Y > tr.Y - MarkerSize && mp.Y < tr.Y + MarkerSize)
                {
                    // Stores the pixel position at hit time, reports the item on the event and
                    // marks it handled before the callback, which reads e.Point or _currentPoint.
                    _currentPoint = new SeriesPoint { _markerPos = tr, _markerItem = item };
                    e.Point = _currentPoint._markerItem;
                    e.NeedRedraw = true;
                    e.Handled = true;

                    callback(e);

                    break;
                }
            }
        }

        /// <summary>
        /// Clears the hover point when the mouse leaves, reporting the item that was hovered on the
        /// event.
        /// </summary>
        internal override void OnMouseLeave(DXMouseEventArgs e)
        {
            if (_currentPoint != null)
            {
                e.Point = _currentPoint._markerItem;
                e.NeedRedraw = true;
                _currentPoint = null;                
                OnMouseLeavePoint();
            }
        }

        internal override void OnMouseClick(DXMouseEventArgs e)
        {
            // A click does nothing unless a point is hovered and MarkerCommand is bound.
            if (_currentPoint == null || _markerCommand == null)
                return;
            
            // The hovered point becomes the clicked marker before the hit test repeats; the
            // command then runs on the item found at the click position, and only if one is found.
            _savedPoint = _currentPoint;
            e.Handled = true;
            OnHandleActionOnPoint(e, x => _markerCommand.Execute(x.Point));
        }

        private void OnMouseEnterPoint(DXMouseEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Hand;
            ShowToolTipOnPoint(_currentPoint);
        }

        private void ShowToolTipOnPoint(SeriesPoint seriesPoint)
        {
            // A tooltip is shown only when the renderer implements IToolTipService and the item
            // carries a ToolTip; ToolTipTemplate is passed along and may be null.
            var toolTipService = Renderer as IToolTipService;
            if (toolTipService != null && seriesPoint._markerItem.ToolTip != null)
                toolTipService.ShowToolTip(seriesPoint._markerItem.ToolTip, ToolTipTemplate);
        }

        /// <summary>
        /// Resets the cursor to the arrow and hides any tooltip the renderer shows.
        /// </summary>
        private void OnMouseLeavePoint()
        {
            Mouse.OverrideCursor = Cursors.Arrow;
            var toolTipService = Renderer as IToolTipService;
            if (toolTipService != null)
                toolTipService.HideToolTip();
        }

        internal override void Draw()
        {
            // Nothing is drawn when the series is hidden or has no items, which also keeps the
            // array and path code below from running on zero items.
            if (!IsVisible || Items == null || Items.Count == 0)
                return;

            // Items are translated once into pixel vectors shared by the fill path and the line.
            var transformed = new Vector2[Items.Count];
            for (int i = 0; i < Items.Count; i++)
            {
                PointSeriesItem p = Items[i];
                transformed[i] = D2DHelper.Vector2(Renderer.TranslateToVisual(new Point(p.X, p.Y)));
            }

            if (FillArea)
            {
                using (var pg = new PathGeometry(Renderer.DXManager.D2DFactory))
                {
                    using (GeometrySink gs = pg.Open())
                    {
                        // The baseline is the bottom of the pixel bounds with FillToBottom,
                        // otherwise the pixel position of data value 0; only its Y is used,
                        // truncated to a whole pixel.
                        Point bp = FillToBottom ? new Point(Renderer.PixelBounds.Left, Renderer.PixelBounds.Bottom) : Renderer.TranslateToVisual(new Point(0.0, 0.0));
                        for (int i = 0; i < transformed.Length; i++)
                        {
                            Vector2 p = transformed[i];
                            // The figure starts on the baseline below the first point, rises to
                            // it, follows the line, and after the last point drops back to the
                            // baseline, and closing it runs along the baseline. Example: points
                            // (10, 40) and (50, 20) over baseline 100 give (10, 100), (10, 40),
                            // (50, 20), (50, 100).
                            if (i == 0)
                            {
                                gs.BeginFigure(new Vector2(p.X, (int)bp.Y), FigureBegin.Filled);
                                gs.AddLine(p);
                            }
                            else
                                gs.AddLine(p);
                            if (i == Items.Count - 1)
                                gs.AddLine(new Vector2(p.X, (int)bp.Y));
                        }

                        if (transformed.Length > 0)
                            gs.EndFigure(FigureEnd.Closed);
                        gs.Close();
                    }

                    Renderer.RenderTarget.FillGeometry(pg, _areaBrush);
                }
            }

            // The line is drawn after the fill, so it stays on top of the area.
            DrawLineSeries(Renderer.RenderTarget, transformed, Brush, StrokeWidth, StrokeStyle, Renderer.DXManager.DpiRatio, AntialiasMode);
        }

        /// <summary>
        /// Draws each segment as its own DrawLine from points[i - 1] to points[i], with the
        /// target's antialias mode switched for the call and restored afterwards; fewer than two
        /// points draw nothing.
        /// </summary>
        internal static void DrawLineSeries(RenderTarget renderer, Vector2[] points, Brush brush, float strokeWidth, StrokeStyle strokeStyle,
            Size2F dpiRatio, AntialiasMode antialiasMode)
        {
            AntialiasMode am = renderer.AntialiasMode;
            renderer.AntialiasMode = antialiasMode;
            for (int i = 1; i < points.Length; i++)
            {
                var p1 = new Vector2(points[i - 1].X, points[i - 1].Y);
                if (i != 1 && EnableCorrectionLineConnections)
                {
                    // The angle points from the segment start back towards the previous point, so
                    // the start moves half a DPI-scaled pixel back along the previous segment.
                    // Example: previous (0, 0) and start (10, 0) give an angle of pi, so with a
                    // width ratio of 1 the start becomes (9.5, 0), and with 1.25 it becomes (9.6,
                    // 0).
                    double angle = Math.Atan2(points[i - 2].Y - points[i - 1].Y, points[i - 2].X - points[i - 1].X);
                    p1.X += (float)(0.5 * Math.Cos(angle) / dpiRatio.Width);
                    p1.Y += (float)(0.5 * Math.Sin(angle) / dpiRatio.Height);
                }
                else if (antialiasMode == AntialiasMode.Aliased)
                {
                    // For the first segment, or for every segment when correction is off, aliased
                    // drawing shifts only the start by half a pixel on both axes.
                    p1.X += 0.5f;
                    p1.Y += 0.5f;
                }
                renderer.DrawLine(p1, points[i], brush, strokeWidth, strokeStyle);
            }
            renderer.AntialiasMode = am;
        }

        internal override void DrawMarkers()
        {
            // The hover marker uses the position stored at hit time, while the clicked marker's
            // position is recomputed below.
            if (_currentPoint != null)
                DrawMarker(_currentPoint);

            // The clicked marker is placed from its item on every draw, so it follows a resize or
            // zoom, and is dropped once its item is no longer in Items.
            if (_savedPoint != null && (Items == null || !Items.Contains(_savedPoint._markerItem)))
                _savedPoint = null;

            if (_savedPoint != null)
            {
                _savedPoint._markerPos = Renderer.TranslateToVisual(new Point(_savedPoint._markerItem.X, _savedPoint._markerItem.Y));
                DrawMarker(_savedPoint,true);
            }
        }

        /// <summary>
        /// Point last clicked while MarkerCommand was bound; it stays marked until the next click
        /// or until its item leaves Items.
        /// </summary>
        private SeriesPoint _savedPoint = null;

        /// <summary>
        /// Creates the theme marker brush on first use, so after OnReleaseResources disposes it a
        /// new one is made on the next draw.
        /// </summary>
        private Brush MarkerBrush
        {
            get
            {                
                return _markerBrush ?? (_markerBrush = GetMarkerBrush());
            }
        }

        /// <summary>
        /// Draws an outer circle of radius MarkerSize in the series brush, plus a dot of radius 1
        /// only when MarkerCommand is bound. The clicked marker, passed with true, uses the series
        /// brush for the dot, and the hover marker uses the theme marker brush. _markerPos must be
        /// set, which holds for both points drawn here.
        /// </summary>
        private void DrawMarker(SeriesPoint currentPoint, bool isShowTooltip = false)
        {
            Point p = currentPoint._markerPos.Value;
            Renderer.DXManager.D2DRenderTarget.DrawEllipse(new Ellipse(new Vector2((float)p.X, (float)p.Y), MarkerSize, MarkerSize), Brush, 1f);

            if (_markerCommand != null)
                Renderer.DXManager.D2DRenderTarget.DrawEllipse(new Ellipse(new Vector2((float)p.X, (float)p.Y), 1, 1), isShowTooltip ? Brush : MarkerBrush, 2f);
            
        }

        /// <summary>
        /// Widens the given bounds in data units to cover every item, with Top taking the least Y
        /// and Bottom the greatest; null or empty Items leave them unchanged.
        /// </summary>
        internal override void CalculateMinMax(ref RectangleD realBounds)
        {
            if (Items == null)
                return;
            foreach (PointSeriesItem item in Items)
            {
                realBounds.Left = Math.Min(realBounds.Left, item.X);
                realBounds.Top = Math.Min(realBounds.Top, item.Y);
                realBounds.Right = Math.Max(realBounds.Right, item.X);
                realBounds.Bottom = Math.Max(realBounds.Bottom, item.Y);
            }
        }

        internal override void OnCreateResources()
        {
            base.OnCreateResources();

            // The area brush takes AreaColor as it is when resources are created.
            _areaBrush = new SolidColorBrush(Renderer.DXManager.D2DRenderTarget, D2DHelper.Color4(AreaColor));
        }

        internal override void OnReleaseResources()
        {
            Disposer.RemoveAndDispose(ref _areaBrush);
            Disposer.RemoveAndDispose(ref _markerBrush);
            base.OnReleaseResources();
        }

        /// <summary>
        /// A null value clears _markerCommand, which turns off clicks and the inner marker dot.
        /// </summary>
        private static void OnSetMarkerCommand(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var instance = d as LineSeries;
            if (instance == null)
                return;

            instance._markerCommand = e.NewValue as ICommand;
        }
    }
}

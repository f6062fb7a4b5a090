/*
 * Fills the band between two lines of a range chart, with the Y values on one side and the Y2
 * values on the other, using the series brush, and can stroke either edge. Draw builds a single
 * closed Direct2D path that runs forward through the Y points and back through the Y2 points. It
 * keeps both edges as pixel vectors, then reuses LineSeries.DrawLineSeries for the enabled
 * strokes. The stroke brushes are made in OnCreateResources and disposed in OnReleaseResources.
 */
using Media = System.Windows.Media;
using System;
using System.Windows;
using GarsaVik.Client.GFX.Tools;
using SharpDX;
using Brush = SharpDX.Direct2D1.Brush;
using SolidColorBrush = SharpDX.Direct2D1.SolidColorBrush;

namespace GarsaVik.Client.GFX.Charts
{
    public sealed class RangeSeries : Series<RangeSeriesItem>
    {
        #region Dependency properties
        public static readonly DependencyProperty StrokeY1IsEnabledProperty = DependencyProperty.Register("StrokeY1IsEnabled", typeof(bool), typeof(RangeSeries), new PropertyMetadata(false));
        public static readonly DependencyProperty StrokeY2IsEnabledProperty = DependencyProperty.Register("StrokeY2IsEnabled", typeof(bool), typeof(RangeSeries), new PropertyMetadata(false));
        public static readonly DependencyProperty StrokeY1WidthProperty = DependencyProperty.Register("StrokeY1Width", typeof(float), typeof(RangeSeries), new PropertyMetadata(1.5f));
        public static readonly DependencyProperty StrokeY2WidthProperty = DependencyProperty.Register("StrokeY2Width", typeof(float), typeof(RangeSeries), new PropertyMetadata(1.5f));
        public static readonly DependencyProperty StrokeY1ColorProperty = DependencyProperty.Register("StrokeY1Color", typeof(Media.Color), typeof(RangeSeries), new PropertyMetadata(Media.Colors.White));
        public static readonly DependencyProperty StrokeY2ColorProperty = DependencyProperty.Register("StrokeY2Color", typeof(Media.Color), typeof(RangeSeries), new PropertyMetadata(Media.Colors.White));

        public bool StrokeY1IsEnabled
        {
            get { return (bool)GetValue(StrokeY1IsEnabledProperty); }
            set { SetValue(StrokeY1IsEnabledProperty, value); }
        }

        public bool StrokeY2IsEnabled
        {
            get { return (bool)GetValue(StrokeY2IsEnabledProperty); }
            set { SetValue(StrokeY2IsEnabledProperty, value); }
        }

        public float StrokeY1Width
        {
            get { return (float)GetValue(StrokeY1WidthProperty); }
            set { SetValue(StrokeY1WidthProperty, value); }
        }

        public float StrokeY2Width
        {
            get { return (float)GetValue(StrokeY2WidthProperty); }
            set { SetValue(StrokeY2WidthProperty, value); }
        }

        public Media.Color StrokeY1Color
        {
            get { return (Media.Color)GetValue(StrokeY1ColorProperty); }
            set { SetValue(StrokeY1ColorProperty, value); }
        }

        public Media.Color StrokeY2Color
        {
            get { return (Media.Color)GetValue(StrokeY2ColorProperty); }
            set { SetValue(StrokeY2ColorProperty, value); }
        }
        #endregion

        /// <summary>
        /// Each brush is created only for a stroke that is enabled when resources are created, and
        /// Draw passes it only for a stroke enabled at draw time.
        /// </summary>
        private Brush _y1Brush, _y2Brush;

        internal override void Draw()
        {
            if (!IsVisible || Items == null || Items.Count == 0)
                return;

            // Both arrays are indexed by item, so each edge runs in item order when it is stroked.
            var transformedTop = new Vector2[Items.Count];
            var transformedBottom = new Vector2[Items.Count];

            using (var pg = new SharpDX.Direct2D1.PathGeometry(Renderer.DXManager.D2DFactory))
            {
                using (var gs = pg.Open())
                {
                    // top
                    for (int i = 0; i < Items.Count; i++)
                    {
                        RangeSeriesItem p = Items[i];
                        Vector2 vec = D2DHelper.Vector2(Renderer.TranslateToVisual(new System.Windows.Point(p.X, p.Y)));
                        if (i == 0)
                            gs.BeginFigure(vec, SharpDX.Direct2D1.FigureBegin.Filled);
                        else
                            gs.AddLine(vec);
                        transformedTop[i]=vec;
                    }

                    // bottom
                    for (int i = Items.Count - 1; i >= 0; i--)
                    {
                        // The Y2 edge is walked backwards, so the path returns along it and closes
                        // at the first Y point. Example: items (0, 1, 3) and (1, 2, 4) give (0,
                        // 1), (1, 2), (1, 4), (0, 3) before translation, then close back to (0,
                        // 1).
                        RangeSeriesItem p = Items[i];
                        Vector2 vec = D2DHelper.Vector2(Renderer.TranslateToVisual(new System.Windows.Point(p.X, p.Y2)));
                        gs.AddLine(vec);
                        transformedBottom[i] = vec;
                    }

                    if (Items.Count > 0)
                        gs.EndFigure(SharpDX.Direct2D1.FigureEnd.Closed);
                    gs.Close();
                }

                // The band is filled before the strokes, so the edges stay on top.
                Renderer.RenderTarget.FillGeometry(pg, Brush);
            }

            // The edges get the same joint correction and antialias handling as a LineSeries line.
            if (StrokeY1IsEnabled)
                LineSeries.DrawLineSeries(Renderer.RenderTarget, transformedTop, _y1Brush, StrokeY1Width, StrokeStyle, Renderer.DXManager.DpiRatio, AntialiasMode);

            if (StrokeY2IsEnabled)
                LineSeries.DrawLineSeries(Renderer.RenderTarget, transformedBottom, _y2Brush, StrokeY2Width, StrokeStyle, Renderer.DXManager.DpiRatio, AntialiasMode);
        }

        /// <summary>
        /// Widens the bounds so that both Y and Y2 of every item fit, with Top taking the least and
        /// Bottom the greatest of them; null Items leave the bounds unchanged.
        /// </summary>
        internal override void CalculateMinMax(ref RectangleD realBounds)
        {
            if (Items == null)
                return;
            foreach (RangeSeriesItem item in Items)
            {
                realBounds.Left = Math.Min(realBounds.Left, item.X);
                realBounds.Top = Math.Min(realBounds.Top, item.Y);
                realBounds.Right = Math.Max(realBounds.Right, item.X);
                realBounds.Bottom = Math.Max(realBounds.Bottom, item.Y);
                realBounds.Top = Math.Min(realBounds.Top, item.Y2);
                realBounds.Bottom = Math.Max(realBounds.Bottom, item.Y2);
            }
        }

        internal override void OnCreateResources()
        {
            base.OnCreateResources();

            // A stroke brush is made only when that stroke is enabled at this moment.
            if (StrokeY1IsEnabled)
                _y1Brush = new SolidColorBrush(Renderer.DXManager.D2DRenderTarget, D2DHelper.Color4(StrokeY1Color));

            if (StrokeY2IsEnabled)
                _y2Brush = new SolidColorBrush(Renderer.DXManager.D2DRenderTarget, D2DHelper.Color4(StrokeY2Color));
        }

        internal override void OnReleaseResources()
        {
            Disposer.RemoveAndDispose(ref _y1Brush);
            Disposer.RemoveAndDispose(ref _y2Brush);
            base.OnReleaseResources();
        }
    }
}

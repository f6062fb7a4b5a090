/*
 * Draws each point as a thin vertical bar that rises from the bottom edge of the chart's pixel
 * area. X comes from the renderer's coordinate translation, and the bar height is scaled so the
 * largest Y reaches MaxHeight of the area height. Draw computes that scale into _ratioY, and
 * GetLinePoints reuses it for both the bars and the highlight marker, so a marker uses whatever
 * scale the last Draw left. Highlight chooses the item to mark, and DrawMarkers overlays it with a
 * brush that OnCreateResources creates and OnReleaseResources disposes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GarsaVik.Client.GFX.Tools;
using SharpDX;
using SharpDX.Direct2D1;

namespace GarsaVik.Client.GFX.Charts
{
    public sealed class AbsoluteBarsSeries : Series<PointSeriesItem>
    {
        /// <summary>
        /// Pixels per Y unit, computed again on every Draw from the current largest Y, not from the
        /// axis range.
        /// </summary>
        private double _ratioY;

        /// <summary>
        /// Item that DrawMarkers outlines; null when no point is highlighted or no item matched.
        /// </summary>
        private PointSeriesItem _markerItem;

        /// <summary>
        /// Share of the pixel area's height given to the tallest bar; the default 0.2 gives one
        /// fifth of it.
        /// </summary>
        public static readonly DependencyProperty MaxHeightProperty = DependencyProperty.Register(
            "MaxHeight", typeof (double), typeof (AbsoluteBarsSeries), new PropertyMetadata(0.2));

        public static readonly DependencyProperty HighlightColorProperty = DependencyProperty.Register(
            "HighlightColor", typeof(System.Windows.Media.Color), typeof(Series), new PropertyMetadata(Colors.White));

        private SharpDX.Direct2D1.SolidColorBrush _highlightBrush;

        public double MaxHeight
        {
            get { return (double) GetValue(MaxHeightProperty); }
            set { SetValue(MaxHeightProperty, value);}
        }

        public System.Windows.Media.Color HighlightColor
        {
            get { return (System.Windows.Media.Color) GetValue(HighlightColorProperty); }
            set { SetValue(HighlightColorProperty, value);}
        }

        #region Data

        internal override void Draw()
        {
            if (!IsVisible || Items == null || Items.Count == 0) return;
            var oldMode = Renderer.RenderTarget.AntialiasMode;
            Renderer.RenderTarget.AntialiasMode = AntialiasMode.Aliased;
            Renderer.RenderTarget.StrokeWidth = 0.8f;


            double minY = double.MaxValue;
            double maxY = double.MinValue;
            foreach (var point in Items)
            {
                minY = System.Math.Min(minY, point.Y);
                maxY = System.Math.Max(maxY, point.Y);
            }

            // For example, with a 200 px tall area, MaxHeight 0.2 and a largest Y of 50, the ratio
            // is 200 * 0.2 / 50 = 0.8 px per unit, so Y = 50 gives a 40 px bar.
            _ratioY = (Renderer.PixelBounds.Height * MaxHeight)/maxY;

            foreach (var item in Items)
            {
                var points = GetLinePoints(item);
                Renderer.RenderTarget.DrawLine(points[0], points[1], Brush);
            }
            
            Renderer.RenderTarget.AntialiasMode = oldMode;
        }

        private Vector2[] GetLinePoints(PointSeriesItem item)
        {
            // Flooring and then adding half a pixel puts the line on a pixel centre, so the
            // aliased line covers whole pixels; Y = 50 at 0.8 px per unit gives 40.5.
            float valueY = (float) System.Math.Floor(item.Y * _ratioY) + .5f;
            float valueX;

            var pos = Renderer.TranslateToVisual(new System.Windows.Point(item.X, item.Y));

            valueX = (float) System.Math.Floor(pos.X) + .5f;

             // Small values still show: Y = 0.3 at 0.8 px per unit gives floor(0.24) + 0.5 = 0.5,
             // which is raised to 1.
             if (valueY < 1) valueY = 1;

             // The first point is the top of the bar, measured up from the bottom edge (Top +
             // Height); the second point lies one pixel below that edge.
             return new[]
                 {
                     new Vector2(valueX, Renderer.PixelBounds.Height + Renderer.PixelBounds.Top - valueY),
                     new Vector2(valueX, Renderer.PixelBounds.Height + Renderer.PixelBounds.Top +1)
                 };
        }

        internal override void Highlight(PointSeriesItem point)
        {
            base.Highlight(point);

            if (!VerticalHighlight) return;
            // Picks the first item whose X exactly equals the highlighted point's X; when
            // VerticalHighlight is off, the earlier marker item is left unchanged.
            _markerItem = point != null && Items != null ? Items.FirstOrDefault(x => Equals(x.X, point.X)) : null;
        }

        internal override void DrawMarkers()
        {
            if (_markerItem != null)
            {
                // The same geometry as the bar is used, so the marker covers its bar exactly,
                // drawn with the highlight brush at width 1.
                var points = GetLinePoints(_markerItem);
                Renderer.DXManager.D2DRenderTarget.AntialiasMode = AntialiasMode.Aliased;
                Renderer.DXManager.D2DRenderTarget.DrawLine(
                    points[0], points[1],
                    _highlightBrush, 1);
                Renderer.DXManager.D2DRenderTarget.AntialiasMode = AntialiasMode.PerPrimitive;
            }
        }

        internal override void OnCreateResources()
        {
            base.OnCreateResources();

            // The colour is read only here, so a later HighlightColor change shows only after
            // resources are created again.
            _highlightBrush = new SharpDX.Direct2D1.SolidColorBrush(Renderer.DXManager.D2DRenderTarget, D2DHelper.Color4(HighlightColor));
        }


        internal override void OnReleaseResources()
        {
            base.OnReleaseResources();

            Disposer.RemoveAndDispose(ref _highlightBrush);
        }

        #endregion
    }
}

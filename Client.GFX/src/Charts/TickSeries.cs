/*
 * A chart series that joins its points into one line and carries it on flat from the last point to
 * the plot's right edge. It widens only the chart's Y range and creates a label brush next to the
 * base resources.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GarsaVik.Client.GFX.Tools;
using SharpDX.Direct2D1;
using Point = System.Windows.Point;
using Brush = SharpDX.Direct2D1.Brush;
using SolidColorBrush = SharpDX.Direct2D1.SolidColorBrush;
using Vector2 = SharpDX.Vector2;

namespace GarsaVik.Client.GFX.Charts
{
    public sealed class TickSeries : Series<PointSeriesItem>
    {
        /// <summary>
        /// Identifies the <see cref="StrokeWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeWidthProperty =
            DependencyProperty.Register(
                "StrokeWidth", typeof(float), typeof(TickSeries),
                new PropertyMetadata(1.0f));

        /// <summary>
        /// Gets or sets the width of the stroke.
        /// </summary>
        public float StrokeWidth
        {
            get { return (float)GetValue(StrokeWidthProperty); }
            set { SetValue(StrokeWidthProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="LabelColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelColorProperty =
            DependencyProperty.Register(
                "LabelColor", typeof (Color), typeof (TickSeries),
                new PropertyMetadata(default(Color), (o, args) =>
                {
                    ((TickSeries)o).InvalidateTheme();
                }));

        /// <summary>
        /// A change calls InvalidateTheme; the color is read into LabelBrush when resources are
        /// created.
        /// </summary>
        public Color LabelColor
        {
            get { return (Color)GetValue(LabelColorProperty); }
            set { SetValue(LabelColorProperty, value); }
        }

        internal Brush LabelBrush;

        internal override void Draw()
        {
            if (!IsVisible || Items == null || Items.Count == 0)
                return;
            // One slot more than the item count, for the end point added below.
            Vector2[] renderSet = new Vector2[Items.Count + 1];
            for (int i = 0; i < Items.Count; i++)
            {
                var v = Items[i];
                var p = Renderer.TranslateToVisual(new Point(v.X, v.Y));
                // Points snap to half pixels so aliased lines stay sharp.
                renderSet[i] = new Vector2((float)Math.Floor(p.X) + 0.5f, (float)Math.Floor(p.Y) + 0.5f);
            }
            // The extra point repeats the last item's Y one pixel past the plot's right edge; e.g.
            // a last point at y 120.5 adds (Right + 1, 120.5).
            var xAdd = new Vector2(Renderer.PixelBounds.Right + 1, renderSet[renderSet.Length - 2].Y);
            renderSet[renderSet.Length - 1] = xAdd;

            LineSeries.DrawLineSeries(Renderer.RenderTarget, renderSet, Brush, StrokeWidth, StrokeStyle, Renderer.DXManager.DpiRatio, AntialiasMode.Aliased);
        }

        /// <summary>
        /// Only Top and Bottom are widened, so the X bounds come from other series or the axis
        /// limits.
        /// </summary>
        internal override void CalculateMinMax(ref RectangleD realBounds)
        {
            if (Items == null)
                return;
            foreach (var point in Items)
            {
                realBounds.Top = Math.Min(realBounds.Top, point.Y);
                realBounds.Bottom = Math.Max(realBounds.Bottom, point.Y);
            }
        }

        internal override void OnCreateResources()
        {
            base.OnCreateResources();
            // Needs Renderer, which the chart renderer sets before calling this.
            LabelBrush = new SolidColorBrush(Renderer.DXManager.D2DRenderTarget, LabelColor.Color4());
        }

        internal override void OnReleaseResources()
        {
            Disposer.RemoveAndDispose(ref LabelBrush);
            base.OnReleaseResources();
        }
    }
}

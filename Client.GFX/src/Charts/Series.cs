/*
 * Base for chart series. It turns the Color and StrokeDashes properties into a Direct2D brush and
 * stroke style, and declares the drawing, hit-testing and marker hooks that the chart's renderer
 * calls. Renderer must be assigned before OnCreateResources, which reads its device manager.
 * Changing Color asks the parent BaseChart to refresh its theme. Series<T> adds a typed view of
 * Items on top of the shared untyped Items property.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using GarsaVik.Client.GFX.Data;
using GarsaVik.Client.GFX.Tools;
using SharpDX.Direct2D1;

namespace GarsaVik.Client.GFX.Charts
{
    public abstract class Series : DataContextProvider
    {
        /// <summary>
        /// Brush and StrokeStyle exist only between OnCreateResources and OnReleaseResources;
        /// StrokeStyle stays null when no dashes are set.
        /// </summary>
        internal SharpDX.Direct2D1.Brush Brush;
        protected SharpDX.Direct2D1.StrokeStyle StrokeStyle;

        internal IChart2DRenderer Renderer;


        /// <summary>
        /// The change callback refreshes the parent chart's theme so that the brush is built again
        /// with the new colour.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof (Color), typeof (Series), new PropertyMetadata(Colors.White, (o, args) =>
                {
                    ((Series) o).InvalidateTheme();
                }));

        public static readonly DependencyProperty StrokeDashesProperty = DependencyProperty.Register(
            "StrokeDashes", typeof (DoubleCollection), typeof (Series), new PropertyMetadata(null));

        public static readonly DependencyProperty AntialiasModeProperty = DependencyProperty.Register(
            "AntialiasMode", typeof (AntialiasMode), typeof (Series), new PropertyMetadata(AntialiasMode.PerPrimitive));

        private static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            "IsVisible", typeof (bool), typeof (Series), new PropertyMetadata(true));

        /// <summary>
        /// The property is registered as IList, and Series&lt;T&gt;.Items casts it to
        /// IList&lt;T&gt;, so a value has to implement both.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(
            "Items", typeof (IList), typeof (Series), new PropertyMetadata(null));

        public static readonly DependencyProperty VerticalHighlightProperty = DependencyProperty.Register(
            "VerticalHighlight", typeof (bool), typeof (AbsoluteBarsSeries), new PropertyMetadata(true));

        public static readonly DependencyProperty IsAbsoluteProperty = DependencyProperty.Register(
            "IsAbsolute", typeof (bool), typeof (Series), new PropertyMetadata(false));

        /// <summary>
        /// The internal constructor means only this assembly can define series types.
        /// </summary>
        internal Series()
        {
        }

        public Color Color
        {
            get { return (Color) GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public DoubleCollection StrokeDashes
        {
            get { return (DoubleCollection) GetValue(StrokeDashesProperty); }
            set { SetValue(StrokeDashesProperty, value); }
        }

        public AntialiasMode AntialiasMode
        {
            get { return (AntialiasMode) GetValue(AntialiasModeProperty); }
            set { SetValue(AntialiasModeProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool) GetValue(IsVisibleProperty); }
            set
            {
                SetValue(IsVisibleProperty, value);
            }
        }

        public bool VerticalHighlight
        {
            get { return (bool) GetValue(VerticalHighlightProperty); }
            set { SetValue(VerticalHighlightProperty, value); }
        }

        public bool IsAbsolute
        {
            get { return (bool) GetValue(IsAbsoluteProperty); }
            set { SetValue(IsAbsoluteProperty, value); }
        }


        internal abstract void Draw();

        internal virtual void OnMouseMove(DXMouseEventArgs e)
        {
        }

        internal virtual void OnMouseLeave(DXMouseEventArgs e)
        {
        }

        internal virtual void OnMouseClick(DXMouseEventArgs e)
        {
        }

        internal virtual void DrawMarkers()
        {
        }

        /// <summary>
        /// Hook for a series to widen the bounds passed by ref; by default the bounds are left
        /// unchanged.
        /// </summary>
        internal virtual void CalculateMinMax(ref RectangleD realBounds)
        {
        }

        internal virtual void OnCreateResources()
        {
            Brush = new SharpDX.Direct2D1.SolidColorBrush(Renderer.DXManager.D2DRenderTarget, D2DHelper.Color4(Color));
            // A custom dash style is created only when dashes are given; the values are converted
            // to a float array for Direct2D.
            if (StrokeDashes != null)
            {
                StrokeStyle = new StrokeStyle(Renderer.DXManager.D2DFactory, new StrokeStyleProperties
                    {
                        DashStyle = SharpDX.Direct2D1.DashStyle.Custom
                    }, D2DHelper.ToFloatArray(StrokeDashes));
            }
        }

        internal virtual void OnReleaseResources()
        {
            Disposer.RemoveAndDispose(ref Brush);
            Disposer.RemoveAndDispose(ref StrokeStyle);
        }

        internal virtual void Highlight(PointSeriesItem point)
        {
        }

        protected void InvalidateTheme()
        {
            // Does nothing unless the parent is a BaseChart.
            var c = Parent as BaseChart;
            if (c != null)
                c.InvalidateTheme();
        }
    }

    public abstract class Series<T> : Series
    {
        internal Series()
        {
        }

        public IList<T> Items
        {
            // The cast throws if the stored list does not implement IList<T>.
            get { return (IList<T>) GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }
    }
}

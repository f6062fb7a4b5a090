// Stand-in for the DevExpress WPF controls: a chart of DevExpress.Xpf.Charts that draws bar series
// of points side by side and tells which bar a point of the control is over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]

namespace DevExpress.Xpf.Charts
{
    public partial class SeriesPoint
    {
        /// <summary>
        /// The data item the point stands for.
        /// </summary>
        public object Tag { get; set; }
    }

    /// <summary>
    /// The points of a series and how a point's tool tip looks.
    /// </summary>
    public abstract class Series : FrameworkContentElement
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(IEnumerable<SeriesPoint>), typeof(Series),
                new PropertyMetadata(null, (d, e) => ((Series)d).OnPointsChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty ToolTipPointTemplateProperty =
            DependencyProperty.Register("ToolTipPointTemplate", typeof(DataTemplate), typeof(Series), new PropertyMetadata(null));

        public static readonly DependencyProperty BrushProperty =
            DependencyProperty.Register("Brush", typeof(Brush), typeof(Series), new PropertyMetadata(Brushes.SteelBlue));

        public IEnumerable<SeriesPoint> Points
        {
            get { return (IEnumerable<SeriesPoint>)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        public DataTemplate ToolTipPointTemplate
        {
            get { return (DataTemplate)GetValue(ToolTipPointTemplateProperty); }
            set { SetValue(ToolTipPointTemplateProperty, value); }
        }

        public Brush Brush
        {
            get { return (Brush)GetValue(BrushProperty); }
            set { SetValue(BrushProperty, value); }
        }

        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(Series),
                new PropertyMetadata(null, (d, e) => ((Series)d).OnDataSourceChanged()));

        /// <summary>
        /// Data items that become the points: each keeps its item as its Tag.
        /// </summary>
        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// The data items' properties that give a point's argument and value.
        /// </summary>
        public string ArgumentDataMember { get; set; }

        public string ValueDataMember { get; set; }

        private void OnDataSourceChanged()
        {
            Func<object, string, object> member = (item, name) => item.GetType().GetProperty(name).GetValue(item);
            Points = DataSource == null ? null : DataSource.Cast<object>()
                .Select(item => new SeriesPoint(member(item, ArgumentDataMember), Convert.ToDouble(member(item, ValueDataMember))) { Tag = item })
                .ToList();
        }

        internal ChartControl Chart { get; set; }

        private void OnPointsChanged(object oldPoints, object newPoints)
        {
            var oldCollection = oldPoints as INotifyCollectionChanged;
            if (oldCollection != null)
                CollectionChangedEventManager.RemoveHandler(oldCollection, OnPointsCollectionChanged);
            var newCollection = newPoints as INotifyCollectionChanged;
            if (newCollection != null)
                CollectionChangedEventManager.AddHandler(newCollection, OnPointsCollectionChanged);
            OnPointsCollectionChanged(this, null);
        }

        private void OnPointsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Chart != null)
                Chart.InvalidateVisual();
        }
    }

    public class BarSideBySideSeries2D : Series
    {
    }

    /// <summary>
    /// What a point of a chart control is over: a bar of a series, or nothing.
    /// </summary>
    public class ChartHitInfo
    {
        internal ChartHitInfo(Series series, SeriesPoint seriesPoint)
        {
            Series = series;
            SeriesPoint = seriesPoint;
        }

        public Series Series { get; private set; }

        public SeriesPoint SeriesPoint { get; private set; }
    }

    /// <summary>
    /// Draws its series as bars: one slot per point index, the series side by side in a slot,
    /// the value axis running from the lowest value (or zero) to the highest (or zero).
    /// </summary>
    [ContentProperty("Series")]
    public class ChartControl : FrameworkElement
    {
        public ChartControl()
        {
            Series = new ObservableCollection<Series>();
            Series.CollectionChanged += OnSeriesChanged;
        }

        public ObservableCollection<Series> Series { get; private set; }

        /// <summary>
        /// The bar the point (in this control's coordinates) is over.
        /// </summary>
        public ChartHitInfo CalcHitInfo(Point point)
        {
            foreach (var bar in GetBars())
            {
                if (bar.Item3.Contains(point))
                    return new ChartHitInfo(bar.Item1, bar.Item2);
            }
            return new ChartHitInfo(null, null);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            foreach (var bar in GetBars())
                drawingContext.DrawRectangle(bar.Item1.Brush, null, bar.Item3);
        }

        private IEnumerable<Tuple<Series, SeriesPoint, Rect>> GetBars()
        {
            var series = Series.Where(s => s.Points != null).ToList();
            var slots = series.Count == 0 ? 0 : series.Max(s => s.Points.Count());
            if (slots == 0 || ActualWidth <= 0 || ActualHeight <= 0)
                yield break;
            var values = series.SelectMany(s => s.Points).Select(p => p.Value).ToList();
            double max = Math.Max(0, values.Max()), min = Math.Min(0, values.Min());
            double range = max - min == 0 ? 1 : max - min;
            double slotWidth = ActualWidth / slots, barWidth = slotWidth / series.Count;
            double zero = ActualHeight * max / range;
            for (int s = 0; s < series.Count; s++)
            {
                int index = 0;
                foreach (var point in series[s].Points)
                {
                    double y = ActualHeight * (max - point.Value) / range;
                    yield return Tuple.Create(series[s], point,
                        new Rect(index * slotWidth + s * barWidth, Math.Min(y, zero), barWidth, Math.Abs(zero - y)));
                    index++;
                }
            }
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Series series in e.NewItems)
                {
                    series.Chart = this;
                    AddLogicalChild(series);
                }
            }
            InvalidateVisual();
        }
    }
}

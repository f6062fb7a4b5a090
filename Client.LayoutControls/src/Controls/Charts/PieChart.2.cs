/*
 * Renders a pie or doughnut chart with a colored leader line and a templated label for each data
 * item, inside a canvas taken from the control template. Items from ItemsSource are read by
 * configurable property names into value and argument pairs, with a running total. RenderItems
 * then rebuilds every slice, line and label from scratch and finally shifts the labels on each
 * side so they do not overlap. Rendering needs the template canvas, a non-zero size, data and a
 * non-empty color scheme. It is triggered by template application, size changes, and changes of
 * ItemsSource, InnerRadius or StartAngle; the other properties take effect at the next such
 * render.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using GarsaVik.Client.LayoutControls.Controls.Charts.Pie;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.LayoutControls.Tools.Mathematica;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using Parts = GarsaVik.Client.LayoutControls.Controls.Charts.Pie.PieSliceAndLabel;

namespace GarsaVik.Client.LayoutControls.Controls.Charts
{
    public class PieChart : Control
    {
        /// <summary>
        /// Name of the item property read as the label argument. It has no change callback, so a
        /// new name applies only when the data is next loaded.
        /// </summary>
        public static readonly DependencyProperty ArgumentPropertyNameProperty =
            DependencyProperty.Register("ArgumentPropertyName", typeof(string), typeof(PieChart),
                new PropertyMetadata("Argument"));

        /// <summary>
        /// Hole size as a fraction of the outer radius, not an absolute length. For example, 0.5
        /// with an outer radius of 100 gives a hole of 50.
        /// </summary>
        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register("InnerRadius", typeof(double), typeof(PieChart),
                new PropertyMetadata(0.0, InnerRadiusPropertyChangedCallback));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(PieChart),
                new PropertyMetadata(null, ItemsSourcePropertyChangedCallback));

        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof(double), typeof(PieChart),
                new PropertyMetadata(0.0, StartAnglePropertyChangedCallback));

        public static readonly DependencyProperty ValuePropertyNameProperty =
            DependencyProperty.Register("ValuePropertyName", typeof(string), typeof(PieChart),
                new PropertyMetadata("Value"));

        /// <summary>
        /// Hover push-out distance, copied into every slice on render; zero keeps the slices still.
        /// </summary>
        public static readonly DependencyProperty PushOutValueProperty =
           DependencyProperty.Register("PushOutValue", typeof(double), typeof(PieChart),
               new PropertyMetadata(0.0));

        /// <summary>
        /// Colors assigned in turn to the slices; a null or empty array suppresses rendering.
        /// </summary>
        public static readonly DependencyProperty ColorSchemeProperty =
            DependencyProperty.Register("ColorScheme", typeof (Color[]), typeof (PieChart), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelTemplateProperty =
            DependencyProperty.Register("LabelTemplate", typeof (DataTemplate), typeof (PieChart),
                new PropertyMetadata(null));

        /// <summary>
        /// Length of the radial leader line beyond the outer edge. It is also subtracted from the
        /// radius so that the line fits inside the control.
        /// </summary>
        public static readonly DependencyProperty LabelLineOutLengthProperty =
            DependencyProperty.Register("LabelLineOutLength", typeof (double), typeof (PieChart), new PropertyMetadata(10d));

        /// <summary>
        /// Extra amount taken off the outer radius.
        /// </summary>
        public static readonly DependencyProperty RadiusReduceProperty =
            DependencyProperty.Register("RadiusReduce", typeof (double), typeof (PieChart), new PropertyMetadata(0d));

        /// <summary>
        /// Holds one entry per rendered item, in data order, so labels can be adjusted once all are
        /// placed. It is cleared together with the canvas on every render.
        /// </summary>
        private readonly List<Parts> _parts = new List<Parts>(); 

        /// <summary>
        /// Derived from the control size in OnRenderSizeChanged.
        /// </summary>
        private double _outerRadius;
        /// <summary>
        /// Sum of all values, used as the denominator for slice angles.
        /// </summary>
        private double _totalValue;
        private Canvas _canvas;
        /// <summary>
        /// Null when ItemsSource is null; otherwise rebuilt in full on each load.
        /// </summary>
        private List<DataItem> _dataItems;

        private double _pieCenterX;
        private double _pieCenterY;

        public string ArgumentPropertyName
        {
            get { return (string) GetValue(ArgumentPropertyNameProperty); }
            set { SetValue(ArgumentPropertyNameProperty, value); }
        }

        public double InnerRadius
        {
            get { return (double) GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value);}
        }

        public double StartAngle
        {
            get { return (double) GetValue(StartAngleProperty); }
            set {SetValue(StartAngleProperty, value);}
        }

        public string ValuePropertyName
        {
            get { return (string) GetValue(ValuePropertyNameProperty); }
            set { SetValue(ValuePropertyNameProperty, value); }
        }

        public double PushOutValue
        {
            get { return (double)GetValue(PushOutValueProperty); }
            set { SetValue(PushOutValueProperty, value); }
        }

        public Color[] ColorScheme
        {
            get { return (Color[]) GetValue(ColorSchemeProperty);}
            set { SetValue(ColorSchemeProperty, value); }
        }

        public DataTemplate LabelTemplate
        {
            get { return (DataTemplate) GetValue(LabelTemplateProperty); }
            set { SetValue(LabelTemplateProperty, value); }
        }

        public double LabelLineOutLength
        {
            get { return (double) GetValue(LabelLineOutLengthProperty); }
            set { SetValue(LabelLineOutLengthProperty, value); }
        }

        public double RadiusReduce
        {
            get { return (double) GetValue(RadiusReduceProperty); }
            set { SetValue(RadiusReduceProperty, value); }
        }

        /// <summary>
        /// Setting the radius also resizes the slices already on the canvas without rebuilding
        /// them.
        /// </summary>
        private double OuterRadius
        {
            get { return _outerRadius; }
            set
            {
                _outerRadius = value;
                foreach (var piece in Pieces)
                    piece.OuterRadius = OuterRadius;
            }
        }

        /// <summary>
        /// Reads the canvas children, so it needs the template canvas to be present.
        /// </summary>
        private IEnumerable<Piece> Pieces
        {
            get { return _canvas.Children.OfType<Piece>(); }
        }

        /// <summary>
        /// Points the default style key at this type so the theme style supplying the template with
        /// PART_Main can be found.
        /// </summary>
        static PieChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (PieChart),
                new FrameworkPropertyMetadata(typeof (PieChart)));
        }

        private void OnInnerRadiusChanged()
        {
            RenderItems();
        }

        private void OnItemsSourceChanged()
        {
            UpdateData();
            RenderItems();
        }

        private void OnStartAngleChanged()
        {
            RenderItems();
        }

        /// <summary>
        /// Copies the items into _dataItems and totals their values. Changes inside the items are
        /// not seen until ItemsSource is set again or the template is reapplied.
        /// </summary>
        private void UpdateData()
        {
            _totalValue = 0.0;

            if (ItemsSource == null)
            {
                _dataItems = null;
                return;
            }

            _dataItems = new List<DataItem>();

            foreach (var item in ItemsSource)
            {
                var value = Convert.ToDouble(DataHelper.ExGetPropValue(item, ValuePropertyName));
                _dataItems.Add(new DataItem()
                                    {
                                        Argument = DataHelper.ExGetPropValue(item, ArgumentPropertyName),
                                        Value = value
                                    });
                _totalValue += value;
            }
        }

        /// <summary>
        /// Clears everything first, so each early return below leaves an empty chart rather than
        /// stale slices.
        /// </summary>
        private void RenderItems()
        {
            if (_canvas == null) return;

            _canvas.Children.Clear();
            _parts.Clear();

            // Before the first layout pass the size is zero, and nothing is drawn.
            if (ActualWidth <= 0.0 || ActualHeight <= 0.0)
                return;

            if (_dataItems == null || ColorScheme == null || ColorScheme.Length == 0)
                return;
            
            double currentAngle = StartAngle;

            for (int i = 0; i < _dataItems.Count; i++)
            {
                var dataItem = _dataItems[i];

                // Colors cycle through the scheme: with 5 items and 3 colors the slices get colors
                // 0, 1, 2, 0, 1.
                var color = new SolidColorBrush(ColorScheme[i % ColorScheme.Length]);
                
                // Each slice's angle is its share of the full circle; values 1 and 3 give 90 and
                // 270.
                var angle = 360.0*dataItem.Value/_totalValue;

                // Each slice starts where the previous one ended, so together they cover the
                // circle from StartAngle.
                Piece piece = new Piece()
                {
                        InnerRadius = OuterRadius*InnerRadius,
                        OuterRadius = OuterRadius,
                        CenterX = _pieCenterX,
                        CenterY = _pieCenterY,
                        StartAngle = currentAngle,
                        Angle = angle,
                        Value = dataItem.Value,
                        PushOutValue = PushOutValue
                    };

                // Mid-angle of the slice, from which the leader line direction and the label side
                // are derived.
                double centerPieceAngle = currentAngle + angle/2;

                // The leader line runs radially from the outer edge to LabelLineOutLength beyond
                // it, and both points are then shifted to the pie center.
                Point linePoint1 = Mathematica.ComputeCartesianCoordinate(centerPieceAngle, piece.OuterRadius);
                Point linePoint2 = Mathematica.ComputeCartesianCoordinate(centerPieceAngle,
                                                                   piece.OuterRadius + LabelLineOutLength);

                linePoint1.Offset(_pieCenterX, _pieCenterY);
                linePoint2.Offset(_pieCenterX, _pieCenterY);

                var lineOut = new Line()
                {
                    X1 = linePoint1.X,
                    Y1 = linePoint1.Y,
                    X2 = linePoint2.X,
                    Y2 = linePoint2.Y,
                    StrokeThickness = 1.0
                };

                var label = new ContentPresenter()
                                {
                                    ContentTemplate = LabelTemplate,
                                    Content = new LabelData() {Label = dataItem.Argument, Color = color}
                                };
                // The label is measured before it is added to the canvas so its desired size can
                // be used to place it; the chart size serves as the available space.
                label.Measure(new Size(ActualWidth, ActualHeight));

                // The label is vertically centered on the leader line's outer end.
                var labelTop = linePoint2.Y - (label.DesiredSize.Height/2);
                Canvas.SetTop(label, labelTop);

                // Mid-angles below 180 after the modulo pin the label to the right edge. Other
                // labels leave Right as NaN and, with Left unset, sit at the left edge. The C#
                // remainder keeps the sign, so a negative mid-angle such as -90 also lands on the
                // right.
                if (centerPieceAngle%360 < 180.0)
                    Canvas.SetRight(label, 0.0);

                // Horizontal connector from the leader line's end. It starts as a single point,
                // and its X2 is set next.
                Line lineToLabel = new Line()
                                       {
                                           X1 = linePoint2.X,
                                           Y1 = linePoint2.Y,
                                           X2 = linePoint2.X,
                                           Y2 = linePoint2.Y,
                                           StrokeThickness = 1.0
                                       };

                // Right-side labels begin at ActualWidth minus their width, and left-side labels
                // end at their width, so the connector stops at the label's near side.
                lineToLabel.X2 = centerPieceAngle%360 < 180.0 
                    ? ActualWidth - label.DesiredSize.Width
                    : label.DesiredSize.Width; 

                piece.Fill = color;
                lineOut.Stroke = color;
                lineToLabel.Stroke = color;

                _parts.Add(new Parts() {Piece = piece, LineOut = lineOut, LineToLabel = lineToLabel, Label = label});

                // Added in this order so the label is drawn above its lines and the slice.
                _canvas.Children.Add(piece);
                _canvas.Children.Add(lineOut);
                _canvas.Children.Add(lineToLabel);
                _canvas.Children.Add(label);

                currentAngle += angle;
            }

            // Runs after all labels exist, because it compares the labels with one another.
            ResolveLabelsOverlap();

        }

        /// <summary>
        /// Moves a label and re-aims the connector's end at the label's vertical middle so the
        /// connector stays attached. The connector's start on the leader line stays put.
        /// </summary>
        private void SetLabelTop(Parts part, double value)
        {
            Canvas.SetTop(part.Label, value);
            part.LineToLabel.Y2 = value + part.Label.DesiredSize.Height/2;
        }


        /// <summary>
        /// Left and right labels are resolved separately, each as its own vertical stack.
        /// </summary>
        private void ResolveLabelsOverlap()
        {
            ResolveLabelsOverlap(true);
            ResolveLabelsOverlap(false);
        }

        private void ResolveLabelsOverlap(bool isLeft)
        {
            // The side is read from Canvas.Right, where NaN means a left-edge label. Sorting by
            // the connector's start Y, which SetLabelTop never changes, orders the labels by their
            // anchor on the pie.
            var sortedParts = _parts
                .Where(x => isLeft ? double.IsNaN(Canvas.GetRight(x.Label)) : !double.IsNaN(Canvas.GetRight(x.Label)))
                .OrderBy(x => x.LineToLabel.Y1)
                .ToArray();

            for (int i = 0; i < sortedParts.Length; ++i)
            {
                // The top label is only kept from extending above the canvas.
                if (i == 0)
                {
                    if (Canvas.GetTop(sortedParts[i].Label) < 0.0)
                        SetLabelTop(sortedParts[i], 0.0);
                    continue;
                }

                // A label that overlaps the one above it is pushed 1 below that label's bottom.
                // Labels are only ever moved down, never up.
                if (sortedParts[i - 1].LabelBottomPosition > sortedParts[i].LabelTopPosition)
                {
                    sortedParts[i].SetLabelTopPosition(sortedParts[i - 1].LabelBottomPosition + 1.0);
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must hold a Canvas named PART_Main, and an element of another type
            // there makes the cast throw. Loading data here covers an ItemsSource set before the
            // template existed, when rendering was skipped.
            _canvas = (Canvas)GetTemplateChild("PART_Main");
            OnItemsSourceChanged();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
 
            // The radius leaves room for the leader lines and the extra reduction. For example,
            // 400 by 300 with LabelLineOutLength 10 and RadiusReduce 0 gives 150 - 10 = 140,
            // centered at 200, 150.
            OuterRadius = Math.Min(sizeInfo.NewSize.Width, sizeInfo.NewSize.Height)/2 - 
                LabelLineOutLength - RadiusReduce;

            _pieCenterX = sizeInfo.NewSize.Width/2;
            _pieCenterY = sizeInfo.NewSize.Height/2;

            // The radius and center must be updated before this call, because RenderItems reads
            // them.
            RenderItems();
        }

        /// <summary>
        /// These static callbacks forward to the instance. All three properties cause a re-render,
        /// and ItemsSource also reloads the data first.
        /// </summary>
        private static void InnerRadiusPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var pieChart = (PieChart) obj;
            pieChart.OnInnerRadiusChanged();
        }

        private static void ItemsSourcePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var pieChart = (PieChart) obj;
            pieChart.OnItemsSourceChanged();
        }

        private static void StartAnglePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var pieChart = (PieChart) obj;
            pieChart.OnStartAngleChanged();
        }
    }
}

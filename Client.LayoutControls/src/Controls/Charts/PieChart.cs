/*
 * Draws a pie or ring chart from ItemsSource, reading each item's value and argument through
 * ExGetPropValue with the configured property names. When ItemsSource changes, RecalcItemsSource
 * copies the items into PieItem records and sums their values. RedrawAll then rebuilds the
 * template's canvas with one Piece per item, a leader line, a connector line and a templated
 * label. RecalcPositions then pushes labels down on each side so they do not overlap.
 * OnRenderSizeChanged sets the outer radius and centre offsets before redrawing, so nothing
 * appears until the canvas exists and layout has given a non-zero size. Only InnerRadius,
 * StartAngle and ItemsSource changes trigger a redraw; the other properties take effect at the
 * next redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using GarsaVik.Client.LayoutControls.Controls.Charts.Pie;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.LayoutControls.Tools.Mathematica;

namespace GarsaVik.Client.LayoutControls.Controls.Charts
{
    public class PieChart : Control
    {
        /// <summary>
        /// Name of the item property read into PieItem.Argument; it is read only in
        /// RecalcItemsSource, so a change takes effect only when ItemsSource is next recalculated.
        /// </summary>
        public static readonly DependencyProperty ArgumentPropertyNameProperty =
            DependencyProperty.Register("ArgumentPropertyName", typeof(string), typeof(PieChart), new PropertyMetadata(DataHelper.GetMemberName<PieChart>(ss => ss.ArgumentPropertyName)));

        //Радиус отверстия диаграммы
        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register("InnerRadius", typeof(double), typeof(PieChart), new PropertyMetadata(0.0, InnerRadiusPropertyChangedCallback));

        //Колекция данных для отображения
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(PieChart), new PropertyMetadata(null, ItemsSourcePropertyChangedCallback));
        //Стартовая позиция, с которой будут размещаться по кругу сегменты диаграммы, в градусах
        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof(double), typeof(PieChart), new PropertyMetadata(0d, StartAnglePropertyChangedCallback));

        public static readonly DependencyProperty ValuePropertyNameProperty =
            DependencyProperty.Register("ValuePropertyName", typeof(string), typeof(PieChart), new PropertyMetadata(DataHelper.GetMemberName<PieChart>(ss => ss.ValuePropertyName)));

        /// <summary>
        /// Copied into each Piece during RedrawAll; there is no change callback, so a new value
        /// shows only after the next redraw.
        /// </summary>
        public static readonly DependencyProperty PushOutValueProperty =
            DependencyProperty.Register("PushOutValue", typeof(double), typeof(PieChart), new PropertyMetadata(0.0));

        /// <summary>
        /// Colours are handed to slices cyclically by index; a null or empty array makes RedrawAll
        /// draw nothing at all.
        /// </summary>
        public static readonly DependencyProperty ColorSchemeProperty =
            DependencyProperty.Register("ColorScheme", typeof(Color[]), typeof(PieChart), new PropertyMetadata(null));

        /// <summary>
        /// Each label's content is an anonymous object with Label (the item's argument) and Color
        /// (the slice brush), so the template binds to those two names.
        /// </summary>
        public static readonly DependencyProperty LabelTemplateProperty =
            DependencyProperty.Register("LabelTemplate", typeof(DataTemplate), typeof(PieChart), new PropertyMetadata(null));

        /// <summary>
        /// Length of the radial leader line beyond the rim; it is also subtracted from the outer
        /// radius so the leader lines fit inside the control.
        /// </summary>
        public static readonly DependencyProperty LabelLineOutLengthProperty =
            DependencyProperty.Register("LabelLineOutLength", typeof(double), typeof(PieChart), new PropertyMetadata(10.0));

        /// <summary>
        /// Extra margin subtracted from the outer radius; read only in OnRenderSizeChanged, so a
        /// change applies at the next size change.
        /// </summary>
        public static readonly DependencyProperty RadiusReduceProperty =
            DependencyProperty.Register("RadiusReduce", typeof(double), typeof(PieChart), new PropertyMetadata(0d));

        /// <summary>
        /// One record per slice holding its shape, both lines and its label, rebuilt by RedrawAll
        /// and used by RecalcPositions to move labels.
        /// </summary>
        private readonly List<PieceVisual> _pieces = new List<PieceVisual>();
        private double _outerRadius;
        /// <summary>
        /// Sum of all item values, the divisor that turns each value into a sweep angle.
        /// </summary>
        private double _valueTotal;
        private Canvas _canvas;
        /// <summary>
        /// Snapshot of ItemsSource as PieItem records; null when ItemsSource is null, which stops
        /// RedrawAll from drawing.
        /// </summary>
        private List<PieItem> _сollection;
        //Смещения для размещения по кругу
        private double _offsetX;
        private double _offsetY;

        static PieChart()
        {
            // Makes the control look up its default style, and so the template holding the canvas,
            // under the PieChart type key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PieChart), new FrameworkPropertyMetadata(typeof(PieChart)));
        }

        public PieChart()
        {
        }

        public string ArgumentPropertyName
        {
            get
            {
                return (string) GetValue(ArgumentPropertyNameProperty);
            }
            set
            {
                SetValue(ArgumentPropertyNameProperty, value);
            }
        }

        /// <summary>
        /// Used as a fraction of the outer radius, not as pixels: 0.5 with an outer radius of 90
        /// gives a hole of radius 45, and 0 draws a full pie.
        /// </summary>
        public double InnerRadius
        {
            get
            {
                return (double) GetValue(InnerRadiusProperty);
            }
            set
            {
                SetValue(InnerRadiusProperty, value);
            }
        }

        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable) GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public double StartAngle
        {
            get
            {
                return (double) GetValue(StartAngleProperty);
            }
            set
            {
                SetValue(StartAngleProperty, value);
            }
        }

        public string ValuePropertyName
        {
            get
            {
                return (string) GetValue(ValuePropertyNameProperty);
            }
            set
            {
                SetValue(ValuePropertyNameProperty, value);
            }
        }

        public double PushOutValue
        {
            get
            {
                return (double) GetValue(PushOutValueProperty);
            }
            set
            {
                SetValue(PushOutValueProperty, value);
            }
        }

        public Color[] ColorScheme
        {
            get
            {
                return (Color[]) GetValue(ColorSchemeProperty);
            }
            set
            {
                SetValue(ColorSchemeProperty, value);
            }
        }

        public DataTemplate LabelTemplate
        {
            get
            {
                return (DataTemplate) GetValue(LabelTemplateProperty);
            }
            set
            {
                SetValue(LabelTemplateProperty, value);
            }
        }

        public double LabelLineOutLength
        {
            get
            {
                return (double) GetValue(LabelLineOutLengthProperty);
            }
            set
            {
                SetValue(LabelLineOutLengthProperty, value);
            }
        }

        public double RadiusReduce
        {
            get
            {
                return (double) GetValue(RadiusReduceProperty);
            }
            set
            {
                SetValue(RadiusReduceProperty, value);
            }
        }

        /// <summary>
        /// Setting the radius also pushes it into every Piece currently on the canvas, so existing
        /// slices resize without a full redraw.
        /// </summary>
        private double OuterRadius
        {
            get
            {
                return _outerRadius;
            }
            set
            {
                _outerRadius = value;
                foreach (Piece piece in Pieces)
                {
                    piece.OuterRadius = _outerRadius;
                }
            }
        }

        /// <summary>
        /// Filters the canvas children down to Piece shapes, skipping the lines and labels that
        /// share the canvas.
        /// </summary>
        private IEnumerable<Piece> Pieces
        {
            get
            {
                return _canvas.Children.OfType<Piece>();
            }
        }

        private void InnerRadiusPropertyChangedCallback()
        {
            RedrawAll();
        }

        /// <summary>
        /// Order matters: the snapshot and total must be rebuilt before RedrawAll divides by the
        /// total.
        /// </summary>
        private void ItemsSourcePropertyChangedCallback()
        {
            RecalcItemsSource();
            RedrawAll();
        }

        private void StartAnglePropertyChangedCallback()
        {
            RedrawAll();
        }

        private void RecalcItemsSource()
        {
            _valueTotal = 0;
            if (ItemsSource == null)
            {
                _сollection = null;
                return;
            }
            _сollection = new List<PieItem>();
            foreach (object item in ItemsSource)
            {
                double val = Convert.ToDouble(item.ExGetPropValue(ValuePropertyName));
                _сollection.Add(new PieItem { Argument = item.ExGetPropValue(ArgumentPropertyName), Value = val });
                _valueTotal += val;
            }
        }

        private void RedrawAll()
        {
            if (_canvas == null)
                return;
            // Every redraw starts from an empty canvas and an empty visual list, so no stale
            // slices or labels remain.
            _canvas.Children.Clear();
            _pieces.Clear();
            // Nothing is drawn until layout has given a size, or while there is no data or no
            // colour to fill the slices with.
            if (ActualWidth <= 0 || ActualHeight <= 0 || _сollection == null || ColorScheme == null || ColorScheme.Length == 0)
                return;
            double angle = StartAngle;
            for (int i = 0; i < _сollection.Count; i++)
            {
                PieItem item = _сollection[i];
                // Colours repeat once the items outnumber them: with three colours, item 3 reuses
                // colour 0.
                SolidColorBrush brush = new SolidColorBrush(ColorScheme[i % ColorScheme.Length]);
                // Sweep in degrees proportional to the value: with a total of 4, a value of 1
                // sweeps 360 × 1 / 4 = 90 degrees.
                double pieceValue = (360 * item.Value) / _valueTotal;
                Piece piece = new Piece()
                {
                    InnerRadius = OuterRadius * InnerRadius,
                    OuterRadius = OuterRadius,
                    OffsetX = _offsetX,
                    OffsetY = _offsetY,
                    StartAngle = angle,
                    SweepAngle = pieceValue,
                    Value = item.Value,
                    PushOutValue = PushOutValue
                };

                double middleAngle = angle + pieceValue / 2;
                // The leader line starts on the rim at the slice's middle angle and ends
                // LabelLineOutLength further out; both points are computed around the origin and
                // then shifted to the control's centre.
                Point lineOutStartPoint = Mathematica.ComputeCartesianCoordinate(middleAngle, piece.OuterRadius);
                Point lineOutEndPoint = Mathematica.ComputeCartesianCoordinate(middleAngle, piece.OuterRadius + LabelLineOutLength);
                lineOutStartPoint.Offset(_offsetX, _offsetY);
                lineOutEndPoint.Offset(_offsetX, _offsetY);
                Line lineOut = new Line()
                {
                    X1 = lineOutStartPoint.X,
                    Y1 = lineOutStartPoint.Y,
                    X2 = lineOutEndPoint.X,
                    Y2 = lineOutEndPoint.Y,
                    Stroke = brush,
                    StrokeThickness = 1,
                };
                ContentPresenter label = new ContentPresenter()
                {
                    ContentTemplate = LabelTemplate,
                    Content = new
                    {
                        Label = item.Argument,
                        Color = brush
                    }
                };
                // Measuring against the whole control gives DesiredSize before placement, so the
                // label can be centred vertically on the leader line's end.
                label.Measure(new Size(ActualWidth, ActualHeight));
                double lineToLabelEndY = lineOutEndPoint.Y - label.DesiredSize.Height / 2;
                label.SetValue(Canvas.TopProperty, lineToLabelEndY);
                // Middle angles below 180 after the remainder are pinned to the right edge, and so
                // are negative remainders: -90 % 360 is -90. Others keep Canvas.Left unset (NaN),
                // sit at the left edge, and RecalcPositions uses that NaN to tell the sides apart.
                if (middleAngle % 360 < 180)
                    label.SetValue(Canvas.LeftProperty, ActualWidth - label.DesiredSize.Width);

                // Connector from the leader end towards the label; it starts flat with Y2 equal to
                // Y1, and ReDrawLabelLine later bends its end to a moved label.
                Line lineToLabel = new Line()
                {
                    X1 = lineOutEndPoint.X,
                    Y1 = lineOutEndPoint.Y,
                    X2 = lineOutEndPoint.X,
                    Y2 = lineOutEndPoint.Y,
                    Stroke = brush,
                    StrokeThickness = 1,
                };
                // On the right the connector ends at the label's left edge; on the left it ends at
                // the label's width, which is its right edge since the label sits at x = 0.
                if (middleAngle % 360 < 180)
                    lineToLabel.X2 = ActualWidth - label.DesiredSize.Width;
                else
                    lineToLabel.X2 = label.DesiredSize.Width;

                piece.Fill = brush;
                _pieces.Add(new PieceVisual() { Piece = piece, LineOut = lineOut, LineToLabel = lineToLabel, Label = label });

                // Add order sets the stacking: slice first, then both lines, then the label on
                // top.
                _canvas.Children.Add(piece);
                _canvas.Children.Add(lineOut);
                _canvas.Children.Add(lineToLabel);
                _canvas.Children.Add(label);
                // The next slice starts where this one ended.
                angle += pieceValue;
            }
            //Выравниваем лейблы внутри основного круга
            RecalcPositions();
        }

        /// <summary>
        /// Moves the label's top to newY and re-aims the connector's end at the label's vertical
        /// middle, leaving its start on the leader line.
        /// </summary>
        private void ReDrawLabelLine(PieceVisual pie, double newY)
        {
            pie.Label.SetValue(Canvas.TopProperty, newY);
            pie.LineToLabel.Y2 = newY + pie.Label.DesiredSize.Height / 2;
        }

        // Выравниваем лейблы внутри основного круга
        private void RecalcPositions()
        {
            RecalcPositions(true);
            //правый список по возрастанию
            RecalcPositions(false);
        }

        //left - true : left list
        //left - flase : right list
        private void RecalcPositions(bool left)
        {
            // Side is inferred from whether RedrawAll set Canvas.Left: NaN means left. Each side
            // is sorted by the connector's start Y, top to bottom.
            PieceVisual[] pieces;
            if (left)
                pieces = _pieces.Where(pp => double.IsNaN(Canvas.GetLeft(pp.Label))).OrderBy(GetLineToLabelY).ToArray();
            else
                pieces = _pieces.Where(pp => !double.IsNaN(Canvas.GetLeft(pp.Label))).OrderBy(GetLineToLabelY).ToArray();
            // A single top-down pass: only the first label is clamped at the top, and each later
            // label is moved to one pixel below its predecessor when they overlap; this loop never
            // moves labels up and has no bottom check.
            for (int i = 0; i < pieces.Length; i++)
            {
                //выравниваем первый лейбл станится на свой адрес
                if (i == 0)
                {
                    // A label centred on a leader end near the top can start above the canvas; for
                    // example a top of -6 is moved to 0.
                    if (Canvas.GetTop(pieces[i].Label) < 0)
                    ReDrawLabelLine(pieces[i], 0);

                }
                // выравниваем остальные пересекающиеся лейблы
                else if (pieces[i - 1].LabelBottom > pieces[i].LabelTop)
                    pieces[i].MoveLabelTo(pieces[i - 1].LabelBottom + 1);

            }
        }

        /// <summary>
        /// Fetches the canvas named _canvas from the template, then rebuilds data and redraws,
        /// because ItemsSource may have been set before the template existed and RedrawAll does
        /// nothing without the canvas.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _canvas = (Canvas) GetTemplateChild(nameof (_canvas));
            ItemsSourcePropertyChangedCallback();
        }

        /// <summary>
        /// Radius and centre must be set before RedrawAll reads them. For example a 300 × 200
        /// control with LabelLineOutLength 10 and RadiusReduce 0 gets radius 200 / 2 − 10 = 90,
        /// centred at (150, 100).
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Size sizeTemplateSize = sizeInfo.NewSize;
            OuterRadius = Math.Min(sizeTemplateSize.Width, sizeTemplateSize.Height) / 2 - LabelLineOutLength - RadiusReduce;
            _offsetX = sizeInfo.NewSize.Width / 2;
            _offsetY = sizeInfo.NewSize.Height / 2;
            RedrawAll();
        }

        /// <summary>
        /// These static dependency-property callbacks cast the sender to PieChart and forward to
        /// the instance method of the same name.
        /// </summary>
        private static void InnerRadiusPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            PieChart pieChart = (PieChart) obj;
            pieChart.InnerRadiusPropertyChangedCallback();
        }

        private static void ItemsSourcePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            PieChart pieChart = (PieChart) obj;
            pieChart.ItemsSourcePropertyChangedCallback();
        }

        private static void StartAnglePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            PieChart pieChart = (PieChart) obj;
            pieChart.StartAnglePropertyChangedCallback();
        }

        /// <summary>
        /// Sort key is the connector's start, the leader line's end Y, which ReDrawLabelLine leaves
        /// untouched, so the order follows the slices and not the moved labels.
        /// </summary>
        private static double GetLineToLabelY(PieceVisual pie)
        {
            return pie.LineToLabel.Y1;
        }
    }
}

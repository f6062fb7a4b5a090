/*
 * Draws one slice of a pie or doughnut chart as a WPF shape and slides it outward while the mouse
 * is over it. The dependency properties for center, angles, radii and PushOut are all registered
 * with AffectsMeasure and AffectsRender, so any change makes WPF read DefiningGeometry again.
 * DefiningGeometry rebuilds the outline through AttachOutline from the current property values.
 * The mouse handlers animate PushOut between zero and PushOutValue, and each animated step redraws
 * the slice shifted along its bisector.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using GarsaVik.Client.LayoutControls.Tools.Mathematica;

namespace GarsaVik.Client.LayoutControls.Controls.Charts.Pie
{
    /// <summary>
    /// Кусочек пончика или диаграммы.
    /// </summary>
    internal sealed class Piece : Shape
    {
        #region Private fields

        /// <summary>
        /// Reused on every mouse enter; its To is set just before starting, so a changed
        /// PushOutValue takes effect on the next hover.
        /// </summary>
        private readonly DoubleAnimation _pushOutAnimation;
        /// <summary>
        /// Always targets 0, so leaving returns the slice to the center no matter how far it had
        /// moved out.
        /// </summary>
        private readonly DoubleAnimation _pushInAnimation;

        /// <summary>
        /// A plain field, not a dependency property, so changing it neither redraws the slice nor
        /// restarts a running animation.
        /// </summary>
        private double _pushOutValue;
        private double _value;

        #endregion

        #region Ctor

        /// <summary>
        /// Создает кусочек пончика или диаграммы.
        /// </summary>
        public Piece()
        {
            // No From is set, so the animation starts from PushOut's current animated value, which
            // allows re-entering mid-retraction.
            _pushOutAnimation = new DoubleAnimation {Duration = new Duration(TimeSpan.FromSeconds(0.1))};

            // The retraction lasts five times longer than the 0.1 s slide-out.
            _pushInAnimation = new DoubleAnimation {Duration = new Duration(TimeSpan.FromSeconds(0.5)), To = 0};
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Координата X центра.
        /// </summary>
        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register("CenterX", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(default(double),
                    FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Координата Y центра.
        /// </summary>
        public static readonly DependencyProperty CenterYProperty =
            DependencyProperty.Register("CenterY", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(default(double),
                    FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Начальный угол в градусах от начала координат.
        /// </summary>
        public static readonly DependencyProperty StartAngleInDegreesProperty =
            DependencyProperty.Register("StartAngleInDegrees", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(default(double),
                    FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Угол раствора кусочка в градусах.
        /// </summary>
        public static readonly DependencyProperty WedgeAngleInDegreesProperty =
            DependencyProperty.Register("WedgeAngleInDegrees", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(default(double),
                    FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Радиус внутренней окружности.
        /// </summary>
        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register("InnerRadius", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(default(double),
                    FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Радиус внешней окружности.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("Radius", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(default(double),
                    FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Текущее смещение кусочка от центра.
        /// </summary>
        public static readonly DependencyProperty PushOutProperty =
            DependencyProperty.Register("PushOut", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(default(double),
                    FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Координата X центра.
        /// </summary>
        public double CenterX
        {
            get { return (double) GetValue(CenterXProperty); }
            set { SetValue(CenterXProperty, value); }
        }

        /// <summary>
        /// Координата Y центра.
        /// </summary>
        public double CenterY
        {
            get { return (double) GetValue(CenterYProperty); }
            set { SetValue(CenterYProperty, value); }
        }

        /// <summary>
        /// Начальный угол в градусах от начала координат.
        /// </summary>
        public double StartAngleInDegrees
        {
            get { return (double) GetValue(StartAngleInDegreesProperty); }
            set { SetValue(StartAngleInDegreesProperty, value); }
        }

        /// <summary>
        /// Угол раствора кусочка в градусах.
        /// </summary>
        public double WedgeAngleInDegrees
        {
            get { return (double) GetValue(WedgeAngleInDegreesProperty); }
            set { SetValue(WedgeAngleInDegreesProperty, value); }
        }

        /// <summary>
        /// Радиус внутренней окружности.
        /// </summary>
        public double InnerRadius
        {
            get { return (double) GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        /// <summary>
        /// Радиус внешней окружности.
        /// </summary>
        public double Radius
        {
            get { return (double) GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        /// <summary>
        /// Текущее смещение кусочка от центра.
        /// </summary>
        public double PushOut
        {
            get { return (double) GetValue(PushOutProperty); }
            set { SetValue(PushOutProperty, value); }
        }

        /// <summary>
        /// Смещение кусочка от центра при наведении.
        /// </summary>
        public double PushOutValue
        {
            get { return _pushOutValue; }
            set { _pushOutValue = value; }
        }

        /// <summary>
        /// Значение, представляемое кусочком.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Вычисление геометрической фигуры элемента управления.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                // A new frozen geometry is built on each read; the Affects* metadata flags decide
                // when WPF reads it again.
                var streamGeometry = new StreamGeometry();
                // With EvenOdd the closed ring outline fills only the area between the two arcs.
                streamGeometry.FillRule = FillRule.EvenOdd;
                using (StreamGeometryContext context = streamGeometry.Open())
                {
                    // The context must be disposed, which the using block does, before Freeze, or
                    // the stream stays open and the figures are not committed.
                    AttachOutline(context);
                }
                // Freezing makes the geometry read-only, so WPF need not track changes to it.
                streamGeometry.Freeze();
                return streamGeometry;
            }
        }

        /// <summary>
        /// При наведении.
        /// </summary>
        /// <param name="e">Параметры события.</param>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Written as a negated comparison so that zero, negative values and NaN all disable
            // the hover effect.
            if (!(PushOutValue > 0))
            {
                return;
            }
            // Set before BeginAnimation so the reused animation aims at the current PushOutValue.
            _pushOutAnimation.To = PushOutValue;
            // Starting an animation on the property replaces whatever animation is running, for
            // example an unfinished retraction.
            BeginAnimation(PushOutProperty, _pushOutAnimation);
        }

        /// <summary>
        /// При отведении.
        /// </summary>
        /// <param name="e">Параметры события.</param>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Uses the same check as OnMouseEnter, so a slice that never slides out does not start
            // a retraction.
            if (!(PushOutValue > 0))
            {
                return;
            }
            BeginAnimation(PushOutProperty, _pushInAnimation);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Формирует контур кусочка.
        /// </summary>
        /// <param name="streamGeometryContext">Контекст для формирования.</param>
        private void AttachOutline(StreamGeometryContext streamGeometryContext)
        {
            // When true the slice is a doughnut segment with an inner arc; otherwise the figure
            // starts and ends at the center, giving a pie wedge.
            var isSmallerEndAngle = InnerRadius > 0;
            // The center is the default start point for the pie case; for a doughnut it is
            // overwritten below.
            var ptInnerEnd = new Point(CenterX, CenterY);
            var ptInnerStart = new Point();
            if (isSmallerEndAngle)
            {
                // The helper's result is treated as an offset from the origin, so the center is
                // added afterwards in the following lines.
                ptInnerEnd = Mathematica.ComputeCartesianCoordinate(StartAngleInDegrees, InnerRadius);
                // The inner start lies at the far angle because the inner arc is traced backward,
                // from the end angle to the start angle.
                ptInnerStart = Mathematica.ComputeCartesianCoordinate(StartAngleInDegrees + WedgeAngleInDegrees, InnerRadius);

                ptInnerEnd = new Point(ptInnerEnd.X + CenterX, ptInnerEnd.Y + CenterY);
                ptInnerStart = new Point(ptInnerStart.X + CenterX, ptInnerStart.Y + CenterY);
            }
            // Despite their names, startExt is the outer point at the start angle and startInt is
            // the outer point at the end angle.
            var startExt = Mathematica.ComputeCartesianCoordinate(StartAngleInDegrees, Radius);
            var startInt = Mathematica.ComputeCartesianCoordinate(StartAngleInDegrees + WedgeAngleInDegrees, Radius);

            startExt = new Point(startExt.X + CenterX, startExt.Y + CenterY);
            startInt = new Point(startInt.X + CenterX, startInt.Y + CenterY);
            // Every point gets the same offset, so the slice moves without changing shape.
            if (PushOut > 0)
            {
                // The offset follows the bisector: with start 0, wedge 90 and PushOut 10, every
                // point moves 10 units along the 45 degree direction.
                var centroid =
                    Mathematica.ComputeCartesianCoordinate(StartAngleInDegrees + WedgeAngleInDegrees / 2, PushOut);

                startExt = new Point(startExt.X + centroid.X, startExt.Y + centroid.Y);
                startInt = new Point(startInt.X + centroid.X, startInt.Y + centroid.Y);

                // In the pie case this shifts the center point too, so the apex of the wedge moves
                // with the slice.
                ptInnerEnd = new Point(ptInnerEnd.X + centroid.X, ptInnerEnd.Y + centroid.Y);
                ptInnerStart = new Point(ptInnerStart.X + centroid.X, ptInnerStart.Y + centroid.Y);
            }

            // The figure is closed and filled, so the final segment back to the start point is
            // drawn automatically.
            streamGeometryContext.BeginFigure(ptInnerEnd, true, true);

            streamGeometryContext.LineTo(startExt, true, true);
            // The large-arc flag is set only above 180 degrees: a 90 degree wedge takes the short
            // arc and a 270 degree wedge takes the long one. At exactly 180 both arcs are the same
            // length.
            streamGeometryContext.ArcTo(startInt,
                new Size(Radius, Radius), 0, WedgeAngleInDegrees > 180,
                SweepDirection.Clockwise, true, true);

            if (isSmallerEndAngle)
            {
                // Runs only when InnerRadius is positive; in the pie case the closing segment runs
                // from the outer end straight back to the center.
                streamGeometryContext.LineTo(ptInnerStart, true, true);
                // Counterclockwise, the opposite of the outer arc, so the inner edge returns from
                // the end angle to the start angle and closes the ring segment.
                streamGeometryContext.ArcTo(ptInnerEnd,
                    new Size(InnerRadius, InnerRadius), 0, WedgeAngleInDegrees > 180,
                    SweepDirection.Counterclockwise, true, true);
            }
        }

        #endregion
    }
}

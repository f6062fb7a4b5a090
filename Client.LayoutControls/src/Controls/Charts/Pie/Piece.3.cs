/*
 * Draws one pie or doughnut slice as a WPF shape and slides it outward along its bisector while
 * the mouse is over it. Seven dependency properties describe the slice geometry, and each is
 * registered as affecting measure and render. A change to any of them, including every frame of
 * the PushOut animation, therefore leads to layout and redraw. DefiningGeometry opens a
 * StreamGeometry and lets DrawGeometry trace the outline. The mouse handlers drive PushOut between
 * zero and PushOutValue using two reusable animations.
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
    /// Mathematica.ComputeCartesianCoordinate returns points relative to the origin, and this class
    /// shifts them by CenterX and CenterY to place them.
    /// </summary>
    class Piece : Shape
    {
        /// <summary>
        /// Pivot X of the slice in the parent's coordinates; every outline point is offset by it.
        /// </summary>
        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register("CenterX", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                   FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty CenterYProperty =
            DependencyProperty.Register("CenterY", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                   FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Angle where the slice begins; the slice spans from here to StartAngle + Angle.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                   FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Angular size of the slice; above 180 the arcs are drawn with the large-arc flag.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                   FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Radius of the hole. Zero or less draws a wedge closed at the center, and a positive
        /// value draws a ring segment.
        /// </summary>
        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register("InnerRadius", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                   FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty OuterRadiusProperty =
            DependencyProperty.Register("OuterRadius", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                   FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Current displacement along the bisector, driven by the mouse handlers; while an
        /// animation holds it, the animated value takes precedence over a locally set one.
        /// </summary>
        public static readonly DependencyProperty PushOutProperty =
            DependencyProperty.Register("PushOut", typeof (double), typeof (Piece),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                   FrameworkPropertyMetadataOptions.AffectsRender));

        public double CenterX
        {
            get { return (double) GetValue(CenterXProperty); }
            set { SetValue(CenterXProperty, value); }
        }

        public double CenterY
        {
            get { return (double) GetValue(CenterYProperty); }
            set { SetValue(CenterYProperty, value); }
        }

        public double StartAngle
        {
            get { return (double) GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double Angle
        {
            get { return (double) GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public double InnerRadius
        {
            get { return (double) GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        public double OuterRadius
        {
            get { return (double) GetValue(OuterRadiusProperty); }
            set { SetValue(OuterRadiusProperty, value); }
        }

        public double PushOut
        {
            get { return (double) GetValue(PushOutProperty); }
            set { SetValue(PushOutProperty, value); }
        }

        /// <summary>
        /// Target distance for the hover animation. It is a plain property rather than a dependency
        /// property, and zero or less turns the hover effect off.
        /// </summary>
        public double PushOutValue { get; set; }

        /// <summary>
        /// Data value the slice was built from.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Rise animation. Its To is set to PushOutValue on each mouse enter, and because it has no
        /// From it starts from the current PushOut, so a slice that is still sinking rises from
        /// where it is.
        /// </summary>
        private readonly DoubleAnimation _pushOutStartAnimation = new DoubleAnimation()
                                                            {
                                                                Duration = TimeSpan.FromSeconds(0.1)
                                                            };

        /// <summary>
        /// Fall animation back to zero. It also starts from the current value, so leaving mid-rise
        /// reverses smoothly.
        /// </summary>
        private readonly DoubleAnimation _pushOutEndAnimation = new DoubleAnimation()
                                                            {
                                                                Duration = TimeSpan.FromSeconds(0.5),
                                                                To = 0.0
                                                            };

        /// <summary>
        /// Traces one closed figure: from the inner start out to the outer arc start, then
        /// clockwise along the outer arc, then for a ring inward and counterclockwise along the
        /// inner arc. Example: StartAngle 0, Angle 90 and InnerRadius 0 give center, outer start,
        /// quarter arc, then the closing edge back to the center.
        /// </summary>
        private void DrawGeometry(StreamGeometryContext context)
        {
            // A ring segment is drawn only when the hole is positive. Otherwise the inner start
            // stays at the center and the inner end point is not used in the figure.
            bool doWhole = InnerRadius > 0.0;

            Point innerArcStartPoint = new Point(CenterX, CenterY);
            Point innerArcEndPoint = new Point();
            
            if (doWhole)
            {
                innerArcStartPoint = Mathematica.ComputeCartesianCoordinate(StartAngle, InnerRadius);
                innerArcEndPoint = Mathematica.ComputeCartesianCoordinate(StartAngle + Angle, InnerRadius);

                // The computed points are relative to the origin, so they are moved to the slice
                // center.
                innerArcStartPoint.Offset(CenterX, CenterY);
                innerArcEndPoint.Offset(CenterX, CenterY);
            }

            Point outerArcStartPoint = Mathematica.ComputeCartesianCoordinate(StartAngle, OuterRadius);
            Point outerArcEndPoint = Mathematica.ComputeCartesianCoordinate(StartAngle + Angle, OuterRadius);

            outerArcStartPoint.Offset(CenterX, CenterY);
            outerArcEndPoint.Offset(CenterX, CenterY);

            if (PushOut > 0.0)
            {
                // The offset is computed at the mid-angle with length PushOut, so all four points
                // move radially outward along the bisector. For example, StartAngle 0 and Angle 90
                // move them by PushOut at angle 45.
                Point offset = Mathematica.ComputeCartesianCoordinate(StartAngle + Angle/2, PushOut);

                outerArcStartPoint.Offset(offset.X, offset.Y);
                outerArcEndPoint.Offset(offset.X, offset.Y);

                innerArcStartPoint.Offset(offset.X, offset.Y);
                innerArcEndPoint.Offset(offset.X, offset.Y);
            }

            // The figure is filled and closed, so the last edge back to the start is implicit.
            // With no hole, that edge runs from the outer end point to the center.
            context.BeginFigure(innerArcStartPoint, true, true);

            context.LineTo(outerArcStartPoint, true, true);

            // The large-arc flag is needed for slices over 180; without it the shorter arc between
            // the same end points would be drawn.
            context.ArcTo(outerArcEndPoint, new Size(OuterRadius, OuterRadius), 0, Angle > 180.0,
                          SweepDirection.Clockwise, true, true);

            if (doWhole)
            {
                context.LineTo(innerArcEndPoint, true, true);

                // The inner arc runs counterclockwise, opposite to the outer arc, so the outline
                // stays a single loop that does not cross itself.
                context.ArcTo(innerArcStartPoint, new Size(InnerRadius, InnerRadius), 0, Angle > 180.0,
                              SweepDirection.Counterclockwise, true, true);
            }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                var streamGeometry = new StreamGeometry()
                {
                    FillRule = FillRule.EvenOdd
                };

                using (var context = streamGeometry.Open())
                {
                    DrawGeometry(context);
                }
                // The geometry is built fresh on every request and never edited afterwards.
                // Freezing makes it read-only and lets rendering use it without change tracking.
                streamGeometry.Freeze();

                return streamGeometry;
            }
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // Hover does nothing when no push-out distance is configured.
            if (PushOutValue <= 0.0)
                return;

            _pushOutStartAnimation.To = PushOutValue;
            // BeginAnimation replaces any running animation on PushOut, including a fall started
            // by an earlier mouse leave.
            BeginAnimation(PushOutProperty, _pushOutStartAnimation);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (PushOutValue <= 0.0)
                return;

            // Animates back to zero, which puts the slice at its resting position.
            BeginAnimation(PushOutProperty, _pushOutEndAnimation);
        } 
    }
}

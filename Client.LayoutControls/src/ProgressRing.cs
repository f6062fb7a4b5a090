/*
 * A busy indicator control that fills the template's PART_Panel with CountOfCircles small circles
 * when its template is applied, each spinning endlessly around the panel centre. Each circle
 * starts its rotation DelayBetweenCircles after the one before it, so they trail one another, and
 * all share the same Duration and easing. Size, fill and outline follow DiameterOfCircles,
 * Foreground and BorderBrush through bindings, so they update live. CountOfCircles,
 * DelayBetweenCircles, Duration and UseDifferentOpacityOfCircles are read only inside
 * OnApplyTemplate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace GarsaVik.Client.LayoutControls
{
    public class ProgressRing : Control
    {
        /// <summary>
        /// The ellipses bind to this property, so changing it after the template is applied resizes
        /// the circles already drawn. The default is 9.
        /// </summary>
        public static readonly DependencyProperty DiameterOfCirclesProperty =
            DependencyProperty.Register("DiameterOfCircles",
                typeof(double), typeof(ProgressRing), new PropertyMetadata(9d));


        /// <summary>
        /// When true, each circle is drawn fainter than the one before it, using the steps worked
        /// out in OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty UseDifferentOpacityOfCirclesProperty =
            DependencyProperty.Register("UseDifferentOpacityOfCircles",
                typeof(bool), typeof(ProgressRing), new PropertyMetadata(false));

        static ProgressRing()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressRing),
                new FrameworkPropertyMetadata(typeof (ProgressRing)));
        }

        /// <summary>
        /// These are plain fields, not dependency properties, so they cannot be bound or styled.
        /// Changing them affects only circles built by a later template application.
        /// </summary>
        private int _countOfCircles = 6;
        private TimeSpan _delayBetweenCircles = TimeSpan.FromMilliseconds(220);
        private TimeSpan _duration = TimeSpan.FromSeconds(2.5);

        private Panel _panel;

        public ProgressRing()
        {
        }

        public int CountOfCircles
        {
            get { return _countOfCircles; }
            set { _countOfCircles = value; }
        }

        public TimeSpan DelayBetweenCircles
        {
            get { return _delayBetweenCircles; }
            set { _delayBetweenCircles = value; }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public double DiameterOfCircles
        {
            get { return (double) GetValue(DiameterOfCirclesProperty); }
            set { SetValue(DiameterOfCirclesProperty, value); }
        }

        public bool UseDifferentOpacityOfCircles
        {
            get { return (bool) GetValue(UseDifferentOpacityOfCirclesProperty); }
            set { SetValue(UseDifferentOpacityOfCirclesProperty, value); }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no Panel named PART_Panel, no circles are created.
            _panel = GetTemplateChild("PART_Panel") as Panel;
            // Opacity for the next circle when UseDifferentOpacityOfCircles is set. It drops by
            // 0.16 per circle, so six circles get 1, 0.84, 0.68, 0.52, 0.36 and 0.2, and a seventh
            // would get about 0.04.
            double count = 1;
            if (_panel != null)
            {
                for (int i = 0; i < CountOfCircles; i++)
                {
                    // The pivot is the decorator's centre, which fills the panel and so follows the
                    // control's size. The ellipse is top-aligned, so it orbits that point.
                    var rotateTransform = new RotateTransform(0);

                    var decorator = new Decorator {RenderTransform = rotateTransform, RenderTransformOrigin = new Point(0.5, 0.5)};

                    var ellipse = new Ellipse {VerticalAlignment = VerticalAlignment.Top};

                    // Width and Height both bind to DiameterOfCircles, which keeps each circle
                    // round.
                    ellipse.SetBinding(WidthProperty, new Binding
                    {
                        Source = this,
                        Path = new PropertyPath(DiameterOfCirclesProperty),
                        Mode = BindingMode.OneWay
                    });

                    ellipse.SetBinding(HeightProperty, new Binding
                    {
                        Source = this,
                        Path = new PropertyPath(DiameterOfCirclesProperty),
                        Mode = BindingMode.OneWay
                    });

                    ellipse.SetBinding(Shape.FillProperty, new Binding
                    {
                        Source = this,
                        Path = new PropertyPath(ForegroundProperty),
                        Mode = BindingMode.OneWay
                    });

                    ellipse.SetBinding(Shape.StrokeProperty, new Binding
                    {
                        Source = this,
                        Path = new PropertyPath(BorderBrushProperty),
                        Mode = BindingMode.OneWay
                    });

                    // Without this flag every circle keeps full opacity, and count stays at 1.
                    if (UseDifferentOpacityOfCircles)
                    {
                        ellipse.Opacity = count;
                        count = count - 0.16;
                    }

                    ellipse.StrokeThickness = 1;

                    //rotate
                    var rotatingAnimation = new DoubleAnimation
                    {
                        From = 0,
                        To = 360,
                        RepeatBehavior = RepeatBehavior.Forever,
                        EasingFunction = new ExponentialEase
                        {
                            EasingMode = EasingMode.EaseInOut,
                            Exponent = 1.3
                        },
                        Duration = new Duration(Duration),
                        BeginTime = TimeSpan.FromMilliseconds(DelayBetweenCircles.TotalMilliseconds*i)
                    };

                    // BeginTime above is the delay multiplied by the circle index. With the
                    // defaults, circle 0 starts at once, circle 1 after 220 ms and circle 5 after
                    // 1100 ms, and each then loops a 2.5 s turn.
                    rotatingAnimation.Freeze();

                    // Animating the transform's Angle directly starts the spin immediately, with
                    // no storyboard involved.
                    rotateTransform.BeginAnimation(RotateTransform.AngleProperty, rotatingAnimation);

                    decorator.Child = ellipse;

                    _panel.Children.Add(decorator);
                }
            }
        }
    }
}

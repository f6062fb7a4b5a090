/*
 * Extends ScrollViewer with drag scrolling by pointer, an eased glide after a quick release, eased
 * mouse-wheel steps and a smooth scroll to a given offset. Handlers on the template's content
 * presenter follow the pointer and move the offsets directly. They leave the next glide as a
 * length and an angle in _distance and _angle. Animate turns that into an ease-out driven by
 * CompositionTargetEx.FrameUpdating, which runs until ScrollDuration milliseconds pass.
 * Inheritable attached properties choose wheel handling in the tunneling phase and which axes may
 * start a drag, and the static OnStopScroll ends drags in subscribed instances.
 */
namespace GarsaVik.Client.LayoutControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using GarsaVik.Client.LayoutControls.Tools;
    using GarsaVik.Client.LayoutControls.Tools.Theme;

    [TemplatePart(Name = "PART_ScrollContentPresenter", Type = typeof(ScrollContentPresenter))]
    public class ScrollBox : ScrollViewer
    {
        /// <summary>
        /// Start value of the ease; Animate subtracts it from _distance, so at zero the glide
        /// length is _distance itself.
        /// </summary>
        private const double Begin = 0;
        public static readonly DependencyProperty FramesPerSecondProperty;
        public static readonly DependencyProperty MinimumForDragProperty;
        public static readonly DependencyProperty ScrollDurationProperty;
        public static readonly DependencyProperty IsDraggingProperty;
        public static readonly DependencyProperty IsStaticProperty;
        public static readonly DependencyProperty IsPreviewMouseEnabledProperty;
        public static readonly DependencyProperty HorizontalMouseHandleIsEnabledProperty;
        public static readonly DependencyProperty VerticalMouseHandleIsEnabledProperty;
        
        private ScrollContentPresenter _contentPresenter;
        /// <summary>
        /// Set by a single-click press; _isDragging follows only once the pointer passes
        /// MinimumForDrag and capture is taken.
        /// </summary>
        private bool _isDragging;
        private bool _isDraggingCore;
        /// <summary>
        /// Counts wheel notches within one running wheel animation; _scrollFactor keeps the last
        /// Delta, whose sign detects a reversal.
        /// </summary>
        private int _step;
        /// <summary>
        /// Press point, the fixed anchor for the drag threshold, while _pointToContent moves with
        /// each handled move.
        /// </summary>
        private Point _lock;
        private Point _pointToContent;
        private bool _isInAnimation;
        private int _scrollFactor;
        private bool _keepStep;
        private double _startOffsetX;
        private double _startOffsetY;
        private DateTime _animationStartTime;
        private DateTime _lastMoveTime;
        /// <summary>
        /// With _distance, the next glide as a polar vector in offset space: cosine gives the
        /// horizontal part and sine the vertical part.
        /// </summary>
        private double _angle;
        private double _distance;
        /// <summary>
        /// Length the frame handler eases, after any conversion into logical units in Animate.
        /// </summary>
        private double _animationDistance;
        /// <summary>
        /// True only while ScrollToOffsetSmoothly calls Animate, whose distance is already in
        /// offset units and is not rescaled.
        /// </summary>
        private bool _distanceInOffsetUnits;


        /// <summary>
        /// Defaults are 60 frames per second, a drag threshold of 5 device-independent units and a
        /// 600 millisecond ease. The three attached properties inherit, so setting one on an
        /// ancestor reaches this control, which reads them through the Get helpers on itself;
        /// vertical drag starts are on and horizontal off by default.
        /// </summary>
        static ScrollBox()
        {
            FramesPerSecondProperty = DependencyProperty.Register("FramesPerSecond", typeof(int), typeof(ScrollBox), new FrameworkPropertyMetadata(60));
            MinimumForDragProperty = DependencyProperty.Register("MinimumForDrag", typeof(int), typeof(ScrollBox), new FrameworkPropertyMetadata(5));
            ScrollDurationProperty = DependencyProperty.Register("ScrollDuration", typeof(int), typeof(ScrollBox), new FrameworkPropertyMetadata(600));
            IsDraggingProperty = DependencyProperty.Register("IsDragging", typeof(bool), typeof(ScrollBox), new PropertyMetadata(false));
            IsStaticProperty = DependencyProperty.Register("IsStatic", typeof(bool), typeof(ScrollBox), new FrameworkPropertyMetadata(false));
            IsPreviewMouseEnabledProperty = DependencyProperty.RegisterAttached("IsPreviewMouseEnabled", typeof(bool), typeof(ScrollBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
            HorizontalMouseHandleIsEnabledProperty = DependencyProperty.RegisterAttached("HorizontalMouseHandleIsEnabled", typeof(bool), typeof(ScrollBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
            VerticalMouseHandleIsEnabledProperty = DependencyProperty.RegisterAttached("VerticalMouseHandleIsEnabled", typeof(bool), typeof(ScrollBox), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));
        }

        /// <summary>
        /// Helper for setting <see cref="IsPreviewMouseEnabledProperty"/> on a <see cref="UIElement"/>.
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> to set <see cref="IsPreviewMouseEnabledProperty"/> on.</param>
        /// <param name="value">IsPreviewMouseEnabled property value.</param>
        public static void SetIsPreviewMouseEnabled(UIElement element, bool value)
        {
            element.SetValue(IsPreviewMouseEnabledProperty, value);
        }

        /// <summary>
        /// Helper for getting <see cref="IsPreviewMouseEnabledProperty"/> from a <see cref="UIElement"/>.
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> to read <see cref="IsPreviewMouseEnabledProperty"/> from.</param>
        /// <returns>IsPreviewMouseEnabled property value.</returns>
        public static bool GetIsPreviewMouseEnabled(UIElement element)
        {
            return (bool)element.GetValue(IsPreviewMouseEnabledProperty);
        }

        /// <summary>
        /// Helper for setting <see cref="HorizontalMouseHandleIsEnabledProperty"/> on a <see cref="UIElement"/>.
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> to set <see cref="HorizontalMouseHandleIsEnabledProperty"/> on.</param>
        /// <param name="value">HorizontalMouseHandleIsEnabled property value.</param>
        public static void SetHorizontalMouseHandleIsEnabled(UIElement element, bool value)
        {
            element.SetValue(HorizontalMouseHandleIsEnabledProperty, value);
        }

        /// <summary>
        /// Helper for getting <see cref="HorizontalMouseHandleIsEnabledProperty"/> from a <see cref="UIElement"/>.
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> to read <see cref="HorizontalMouseHandleIsEnabledProperty"/> from.</param>
        /// <returns>HorizontalMouseHandleIsEnabled property value.</returns>
        public static bool GetHorizontalMouseHandleIsEnabled(UIElement element)
        {
            return (bool)element.GetValue(HorizontalMouseHandleIsEnabledProperty);
        }

        /// <summary>
        /// Helper for setting <see cref="VerticalMouseHandleIsEnabledProperty"/> on a <see cref="UIElement"/>.
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> to set <see cref="VerticalMouseHandleIsEnabledProperty"/> on.</param>
        /// <param name="value">VerticalMouseHandleIsEnabled property value.</param>
        public static void SetVerticalMouseHandleIsEnabled(UIElement element, bool value)
        {
            element.SetValue(VerticalMouseHandleIsEnabledProperty, value);
        }

        /// <summary>
        /// Helper for getting <see cref="VerticalMouseHandleIsEnabledProperty"/> from a <see cref="UIElement"/>.
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> to read <see cref="VerticalMouseHandleIsEnabledProperty"/> from.</param>
        /// <returns>VerticalMouseHandleIsEnabled property value.</returns>
        public static bool GetVerticalMouseHandleIsEnabled(UIElement element)
        {
            return (bool)element.GetValue(VerticalMouseHandleIsEnabledProperty);
        }

        #region Public Properties

        public int FramesPerSecond
        {
            get { return (int)GetValue(FramesPerSecondProperty); }
            set { SetValue(FramesPerSecondProperty, value); }
        }
        
        public int MinimumForDrag
        {
            get { return (int)GetValue(MinimumForDragProperty); }
            set { SetValue(MinimumForDragProperty, value); }
        }

        public int ScrollDuration
        {
            get { return (int)GetValue(ScrollDurationProperty); }
            set { SetValue(ScrollDurationProperty, value); }
        }

        /// <summary>
        /// Set true only when a drag starts while a scroll bar is visible, and cleared on release
        /// and in StopDrag, so templates can bind to it.
        /// </summary>
        public bool IsDragging
        {
            get { return (bool)GetValue(IsDraggingProperty); }
            set { SetValue(IsDraggingProperty, value); }
        }

        public bool IsStatic
        {
            get { return (bool)GetValue(IsStaticProperty); }
            set { SetValue(IsStaticProperty, value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Measures straight from the current offsets. For example, from (0, 100) to (0, 300) the
        /// distance is 200 and the angle is Atan2(200, 0), straight down. The flag is reset right
        /// away, since Animate reads it synchronously.
        /// </summary>
        public void ScrollToOffsetSmoothly(double offsetX, double offsetY)
        {
            _distance = Math.Sqrt(Math.Pow(HorizontalOffset - offsetX, 2) + Math.Pow(VerticalOffset - offsetY, 2));
            _angle = Math.Atan2(offsetY - VerticalOffset, offsetX - HorizontalOffset);
            _lastMoveTime = DateTime.Now;
            _distanceInOffsetUnits = true;
            Animate(false);
            _distanceInOffsetUnits = false;
        }

        /// <summary>
        /// Goes through OnMouseWheel, so it scrolls only when IsPreviewMouseEnabled is false on
        /// this control, and it marks the args handled.
        /// </summary>
        public void EmulateMouseWheel(MouseWheelEventArgs e)
        {
            OnMouseWheel(e);
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Quadratic ease-out from start by change over duration. With change 240 and duration 600,
        /// time 300 gives t = 0.5 and -240 * 0.5 * -1.5 = 180, three quarters of the way at half
        /// the time.
        /// </summary>
        private static double EaseOutQuad(double time, double start, double change, double duration)
        {
            time = (time / duration);
            return -change * time * (time - 2) + start;
        }

        /// <summary>
        /// Solves EaseOutQuad for change, given that value was reached after time. At time 0 the
        /// divisor t * (t - 2) is zero, which yields infinity or NaN; Animate discards such a
        /// length.
        /// </summary>
        private static double GetEasingChange(double time, double start, double value, double duration)
        {
            time = (time / duration);
            return (start - value) / (time * (time - 2));
        }
   
        #endregion

        #region Protected Members

        /// <summary>
        /// The base handler is never called, so this control does no default wheel scrolling;
        /// marking the event handled keeps outer elements from scrolling too.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (!GetIsPreviewMouseEnabled(this))
            {
                Scroll(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// In preview mode the wheel scrolls during tunneling and is left unhandled, so inner
        /// elements still receive it.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (GetIsPreviewMouseEnabled(this))
            {
                Scroll(e);
            }
        }

        #endregion

        #region Event Handlers

        private void Scroll(MouseWheelEventArgs v)
        {
            // A reversal stops the running animation and resets _step, so the new direction starts
            // at a single step.
            if (v.Delta > 0)
            {
                if (_scrollFactor < 0) StopAnimation(false);
                // Wheel up gives -π/2, whose sine of -1 lowers the vertical offset; a Delta of
                // zero takes the downward branch.
                _angle = Math.Atan2(-1, 0);
            } else {
                if (_scrollFactor > 0) StopAnimation(false);
                _angle = Math.Atan2(1, 0);
            }
            _scrollFactor = v.Delta;
            // Notches during one animation add up: three quick notches ask for 80, 160 and 240
            // units from the offset at each notch. Animate(true) keeps this count, and the count
            // resets only when an animation stops without keepStep.
            if (_isInAnimation) _step++; else { _isInAnimation = true; _step = 1; }
            double x = 80 * _step;
            _distance = Math.Sqrt(Math.Pow(0, 2) + Math.Pow(x, 2));
            _lastMoveTime = DateTime.Now;
            Animate(true);
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Second and later clicks of a multi-click do not start a drag.
            if (e.ClickCount > 1) return;

            _isDraggingCore = true;
            _pointToContent = e.GetPosition(_contentPresenter);
            _lock = _pointToContent;
            // A press halts any glide or wheel animation in progress.
            StopAnimation(false);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDraggingCore) return;
            
            var position = e.GetPosition(_contentPresenter);
            
            // No capture until the pointer moves MinimumForDrag from the press point, so plain
            // clicks still reach the content.
            if (!_isDragging)
            {
                var capture = false;
                
                // These flags only choose which axis can start a drag; once started, both offsets
                // follow the pointer.
                if (GetHorizontalMouseHandleIsEnabled(this))
                {
                    if (Math.Abs(_lock.X - position.X) >= MinimumForDrag) capture = true;
                }

                if (GetVerticalMouseHandleIsEnabled(this))
                {
                    if (Math.Abs(_lock.Y - position.Y) >= MinimumForDrag) capture = true;
                }
                
                // We should start dragging
                if (capture)
                {
                    var mouseMode = Mouse.Capture(_contentPresenter);

                    _isDragging = true;

                    // The hand cursor and IsDragging show only when there is something to scroll.
                    if (ComputedVerticalScrollBarVisibility == Visibility.Visible || ComputedHorizontalScrollBarVisibility == Visibility.Visible)
                    {
                        _contentPresenter.Cursor = Tools.Theme.Cursors.ClosedHand;
                        IsDragging = true;
                    }
                }
                else
                {
                    return;
                }
            }

            // Delta since the previous handled move, not since the press.
            var deltaY = position.Y - _pointToContent.Y;
            var deltaX = position.X - _pointToContent.X;

            // With logical scrolling the offsets are not in device-independent units, so each
            // delta is rescaled by that axis's ratio of presenter size to extent.
            if (CanContentScroll)
            {
                deltaY = deltaY / (_contentPresenter.ActualHeight / ExtentHeight);
                deltaX = deltaX / (_contentPresenter.ActualWidth / ExtentWidth);
            }

            // Subtracting makes the content follow the pointer: dragging down lowers the offset.
            ScrollToVerticalOffset(VerticalOffset - deltaY);
            ScrollToHorizontalOffset(HorizontalOffset - deltaX);

            var distance = Math.Sqrt(Math.Pow(_pointToContent.X - position.X, 2) + Math.Pow(_pointToContent.Y - position.Y, 2));

            TimeSpan animationSpan = DateTime.Now - _lastMoveTime;

            // Turns this move into a glide length for release. With ScrollDuration 600, a move of
            // 10 over 60 ms gives t = 0.1 and 10 / 0.19, about 52.6, so faster moves give longer
            // glides.
            _distance = GetEasingChange(animationSpan.TotalMilliseconds, 0, distance, ScrollDuration);
                        
            // Points from the new position back to the old, which is the direction the offsets
            // moved.
            _angle = Math.Atan2(_pointToContent.Y - position.Y, _pointToContent.X - position.X);

            _pointToContent = position;
            _lastMoveTime = DateTime.Now;
        }

        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_isDragging)
            {
                if (_keepStep)
                {
                    _keepStep = false;
                }
            }

            // A completed drag marks the release handled, so the content does not treat it as a
            // click.
            if (_isDraggingCore && _isDragging) e.Handled = true;

            _isDraggingCore = false;
            _isDragging = false;

            var t = DateTime.Now;
            var d = t - _lastMoveTime;
            // Only a release within 100 ms of the last recorded move glides, using the _distance
            // and _angle left by that move; a paused pointer just stops.
            if (d.TotalMilliseconds < 100) Animate(false);

            // The flags are cleared first, so the LostMouseCapture raised here finds _isDragging
            // false and does not run StopDrag.
            _contentPresenter.ReleaseMouseCapture();
            _contentPresenter.Cursor = null;
            IsDragging = false;
        }

        /// <summary>
        /// Capture taken away elsewhere ends the drag without a glide.
        /// </summary>
        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            if (_isDragging) StopDrag();
        }

        /// <summary>
        /// A drag-and-drop running through the content ends the scroll drag.
        /// </summary>
        private void OnPreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            StopDrag();
        }

        private void OnPreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            StopDrag();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts an ease of _distance along _angle from the current offsets; keepStep passes
        /// through to StopAnimation to keep wheel notch counting.
        /// </summary>
        private void Animate(bool keepStep)
        {
            // Unsubscribing first leaves at most one frame subscription, so a new request replaces
            // a running one.
            StopAnimation(keepStep);

            _animationDistance = _distance - Begin;

            // Drag and wheel lengths are in device-independent units, and the angle is recomputed
            // because the two axis ratios can differ.
            if (CanContentScroll && !_distanceInOffsetUnits)
            {
                // Each axis converts by its own ratio, as the drag does.
                double changeX = _animationDistance * Math.Cos(_angle) / (_contentPresenter.ActualWidth / ExtentWidth);
                double changeY = _animationDistance * Math.Sin(_angle) / (_contentPresenter.ActualHeight / ExtentHeight);
                _animationDistance = Math.Sqrt(changeX * changeX + changeY * changeY);
                _angle = Math.Atan2(changeY, changeX);
            }

            _animationStartTime = DateTime.Now;

            // This returns after the stop above, so a NaN or infinite distance leaves no animation running.
            if (double.IsNaN(_animationDistance) || double.IsInfinity(_animationDistance)) return;

            // Start offsets are fixed here, so each frame sets absolute offsets from them rather
            // than adding increments.
            _startOffsetX = HorizontalOffset;
            _startOffsetY = VerticalOffset;

            CompositionTargetEx.FrameUpdating += CompositionTargetExOnFrameUpdating;
        }

        /// <summary>
        /// Runs once per frame while subscribed and places the offsets on the eased curve for the
        /// time elapsed since Animate.
        /// </summary>
        private void CompositionTargetExOnFrameUpdating(object sender, RenderingEventArgs e)
        {
            TimeSpan s = DateTime.Now - _animationStartTime;
            var elapsedMilliseconds = s.TotalMilliseconds;

            // The frame that reaches the duration only unsubscribes and applies no further offset.
            if (elapsedMilliseconds >= ScrollDuration) { StopAnimation(false); return; }

            // Eased length along the path, split into axes by the angle's cosine and sine.
            var offset = EaseOutQuad(elapsedMilliseconds, 0, _animationDistance, ScrollDuration);
            var deltaX = offset * Math.Cos(_angle);
            var deltaY = offset * Math.Sin(_angle);

            InvalidateScrollInfo();

            // Offsets below zero are clamped to zero.
            var newVal1 = Math.Max(0, _startOffsetX + deltaX);
            var newVal2 = Math.Max(0, _startOffsetY + deltaY);
            if (newVal1 >= 0) ScrollToHorizontalOffset(newVal1);
            if (newVal2 >= 0) ScrollToVerticalOffset(newVal2);

            // Forces layout now, so the new offsets show in this frame.
            UpdateLayout();
        }

        private void OnStopScroll(object sender, EventArgs e)
        {
            StopDrag();
        }
        
        #endregion

        /// <summary>
        /// Added on Loaded and removed on Unloaded, so the static handler list does not keep
        /// unloaded controls reachable.
        /// </summary>
        private void SubscribeStopScroll()
        {
            StopScroll += OnStopScroll;
        }

        private void UnsubscribeStopScroll()
        {
            StopScroll -= OnStopScroll;
        }

        /// <summary>
        /// Always drops the frame subscription; the wheel state is reset unless keepStep is set.
        /// </summary>
        private void StopAnimation(bool keepStep)
        {
            CompositionTargetEx.FrameUpdating -= CompositionTargetExOnFrameUpdating;

            if (keepStep) return;
            _isInAnimation = false;
            _step = 0;
            _scrollFactor = 0;
        }

        /// <summary>
        /// Raises the shared event with a null sender, ending the drag of every instance subscribed
        /// at that moment.
        /// </summary>
        public static void OnStopScroll()
        {
            // A local copy keeps the null check and the call on the same delegate.
            var handler = StopScroll;
            if (handler != null) handler(null, EventArgs.Empty);
        }

        /// <summary>
        /// Ends a drag without a glide; flags are cleared before the capture release for the same
        /// reason as on button up.
        /// </summary>
        private void StopDrag()
        {
            _isDraggingCore = false;
            _isDragging = false;

            _contentPresenter.ReleaseMouseCapture();
            _contentPresenter.Cursor = null;
            IsDragging = false;
        }
        
        /// <summary>
        /// The presenter must be found before wiring, since every drag handler is attached to it.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _contentPresenter = (ScrollContentPresenter)GetTemplateChild("PART_ScrollContentPresenter");

            SetPreviewMouseEvents();

            Loaded += (sender, args) => SubscribeStopScroll();
            Unloaded += (sender, args) => UnsubscribeStopScroll();
        }

        /// <summary>
        /// IsPreviewMouseEnabled is read once, here; in preview mode drag scrolling is off because
        /// the press and move handlers are removed.
        /// </summary>
        private void SetPreviewMouseEvents()
        {
            if (_contentPresenter == null) return;

            if (!GetIsPreviewMouseEnabled(this))
            {
                _contentPresenter.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                _contentPresenter.PreviewMouseMove += OnPreviewMouseMove;
            }
            else
            {
                _contentPresenter.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
                _contentPresenter.PreviewMouseMove -= OnPreviewMouseMove;
            }
            // These stay attached in both modes, so releases, capture loss and drag-and-drop still
            // reset drag state.
            _contentPresenter.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
            _contentPresenter.LostMouseCapture += OnLostMouseCapture;
            _contentPresenter.PreviewGiveFeedback += OnPreviewGiveFeedback;
            _contentPresenter.PreviewQueryContinueDrag += OnPreviewQueryContinueDrag;
        }
        
        /// <summary>
        /// Static, so one handler list is shared by all instances.
        /// </summary>
        private static EventHandler StopScroll { get; set; }
    }
}

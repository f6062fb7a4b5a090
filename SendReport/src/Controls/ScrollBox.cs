/*
 * Adds drag-to-pan, release inertia and eased smooth scrolling to a ScrollViewer. Mouse handlers
 * on the template's content presenter pan the offsets directly and keep a projected fling distance
 * and angle in _totalDistance and _angle. Scroll reads those fields when the button is released
 * and also when a wheel notch or ScrollToOffsetSmoothly sets them. Scroll then attaches a
 * per-frame handler to CompositionTargetEx.FrameUpdating, which moves the offsets along a
 * quadratic ease-out for ScrollDuration milliseconds until StopTimer detaches it. OnApplyTemplate
 * must run first, because it fetches the presenter that every handler uses.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SendReport.Controls
{
	[TemplatePart(Name = "PART_ScrollContentPresenter", Type = typeof(ScrollContentPresenter))]
	public class ScrollBox : ScrollViewer
	{
		#region Constants

		/// <summary>
		/// Start value of the easing curve, so _change in Scroll equals _totalDistance.
		/// </summary>
		private const double Begin = 0.0;

		#endregion

		#region Properties

		public static readonly DependencyProperty FramesPerSecondProperty =
			DependencyProperty.Register("FramesPerSecond", typeof(int), typeof(ScrollBox),
				new PropertyMetadata(60));

		public int FramesPerSecond
		{
			get { return (int)GetValue(FramesPerSecondProperty); }
			set { SetValue(FramesPerSecondProperty, value); }
		}

		/// <summary>
		/// Distance in pixels the pointer must move from the press point along an enabled axis
		/// before panning starts and the mouse is captured.
		/// </summary>
		public static readonly DependencyProperty MinimumForDragProperty =
			DependencyProperty.Register("MinimumForDrag", typeof(int), typeof(ScrollBox),
				new PropertyMetadata(5));

		public int MinimumForDrag
		{
			get { return (int)GetValue(MinimumForDragProperty); }
			set { SetValue(MinimumForDragProperty, value); }
		}

		/// <summary>
		/// Length of the eased animation in milliseconds; the inverse easing also uses it as the
		/// duration when it projects a fling.
		/// </summary>
		public static readonly DependencyProperty ScrollDurationProperty =
			DependencyProperty.Register("ScrollDuration", typeof(int), typeof(ScrollBox),
				new PropertyMetadata(600));

		public int ScrollDuration
		{
			get { return (int)GetValue(ScrollDurationProperty); }
			set { SetValue(ScrollDurationProperty, value); }
		}

		/// <summary>
		/// Set to true only when a drag passes the threshold while a scrollbar is visible; it is
		/// reset on release or cancel.
		/// </summary>
		public static readonly DependencyProperty IsDraggingProperty =
			DependencyProperty.Register("IsDragging", typeof(bool), typeof(ScrollBox),
				new FrameworkPropertyMetadata(false));

		public bool IsDragging
		{
			get { return (bool)GetValue(IsDraggingProperty); }
			set { SetValue(IsDraggingProperty, value); }
		}

		public static readonly DependencyProperty IsStaticProperty =
			DependencyProperty.Register("IsStatic", typeof(bool), typeof(ScrollBox),
				new PropertyMetadata(false));

		public bool IsStatic
		{
			get { return (bool)GetValue(IsStaticProperty); }
			set { SetValue(IsStaticProperty, value); }
		}

		#region IsPreviewMouseEnabled

		/// <summary>
		/// Inherited attached flag that makes the handlers use tunneling preview events instead of
		/// bubbling ones. Subscribe reads it once when the template is applied, while the wheel
		/// handlers read it on every event.
		/// </summary>
		public static readonly DependencyProperty IsPreviewMouseEnabledProperty =
			DependencyProperty.RegisterAttached("IsPreviewMouseEnabled", typeof(bool), typeof(ScrollBox),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		public static void SetIsPreviewMouseEnabled(UIElement element, bool value)
		{
			element.SetValue(IsPreviewMouseEnabledProperty, value);
		}

		public static bool GetIsPreviewMouseEnabled(UIElement element)
		{
			return (bool)element.GetValue(IsPreviewMouseEnabledProperty);
		}

		#endregion

		#region HorizontalMouseHandleIsEnabledProperty

		/// <summary>
		/// Only decides whether horizontal pointer travel counts toward the drag threshold; once a
		/// drag starts, both axes pan.
		/// </summary>
		public static readonly DependencyProperty HorizontalMouseHandleIsEnabledProperty =
			DependencyProperty.RegisterAttached("HorizontalMouseHandleIsEnabled", typeof(bool), typeof(ScrollBox),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		public static void SetHorizontalMouseHandleIsEnabled(UIElement element, bool value)
		{
			element.SetValue(HorizontalMouseHandleIsEnabledProperty, value);
		}

		public static bool GetHorizontalMouseHandleIsEnabled(UIElement element)
		{
			return (bool)element.GetValue(HorizontalMouseHandleIsEnabledProperty);
		}

		#endregion

		#region VerticalMouseHandleIsEnabledProperty

		/// <summary>
		/// Defaults to true, so vertical travel alone can start a drag.
		/// </summary>
		public static readonly DependencyProperty VerticalMouseHandleIsEnabledProperty =
			DependencyProperty.RegisterAttached("VerticalMouseHandleIsEnabled", typeof(bool), typeof(ScrollBox),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

		public static void SetVerticalMouseHandleIsEnabled(UIElement element, bool value)
		{
			element.SetValue(VerticalMouseHandleIsEnabledProperty, value);
		}

		public static bool GetVerticalMouseHandleIsEnabled(UIElement element)
		{
			return (bool)element.GetValue(VerticalMouseHandleIsEnabledProperty);
		}

		#endregion

		#endregion

		#region Variables

		private ScrollContentPresenter _contentPresenter;

		/// <summary>
		/// _dragAllowed is set by a single-click press; _dragAllowedByPixelLimit is set once the
		/// threshold is passed and the mouse is captured.
		/// </summary>
		private bool _dragAllowed;
		private bool _dragAllowedByPixelLimit;
		/// <summary>
		/// Time of the last pan step or fling setup, used to measure pointer speed and how long the
		/// pointer was idle before release.
		/// </summary>
		private DateTime _lastTime;
		private Point _firstMousePosition;
		private Point _lastMousePosition;

		private bool _mouseWheelScrollActive;
		/// <summary>
		/// Number of wheel notches in a row; it is cleared only by StopTimer(false).
		/// </summary>
		private int _mouseWheelScrollCount;

		private bool _enableElementOffset;

		private double _angle;
		private double _totalDistance;
		/// <summary>
		/// Last wheel delta, kept so that a change of wheel direction can reset the accumulated
		/// notches.
		/// </summary>
		private int _mouseWheelDelta;

		// variables for the smooth scrolling when panning
		private DateTime _startTime;
		private double _startOffsetX;
		private double _startOffsetY;
		private double _change;
		/// <summary>
		/// When true, Scroll treats the distance as offset units and skips the pixel-to-unit
		/// conversion.
		/// </summary>
		private bool _changeInOffsetUnits;

		#endregion

		#region Methods

		/// <summary>
		/// Distance and angle run from the current offsets to the target, so from (0,0) to (30,40)
		/// the distance is 50 along atan2(40,30). The flag is set only for this Scroll call,
		/// because the targets are already offsets.
		/// </summary>
		public void ScrollToOffsetSmoothly(double offsetX, double offsetY)
		{
			_totalDistance = Math.Sqrt(Math.Pow(HorizontalOffset - offsetX, 2) + Math.Pow(VerticalOffset - offsetY, 2));
			_angle = Math.Atan2(offsetY - VerticalOffset, offsetX - HorizontalOffset);

			_lastTime = DateTime.UtcNow;

			_changeInOffsetUnits = true;
			Scroll(false);
			_changeInOffsetUnits = false;
		}

		/// <summary>
		/// Эмулятор MouseWheel эвентов
		/// </summary>
		/// <param name="e"></param>
		public void EmulateMouseWheel(MouseWheelEventArgs e)
		{
			// Goes through OnMouseWheel, so it scrolls only while IsPreviewMouseEnabled is false.
			OnMouseWheel(e);
		}

		#endregion

		#region Constructors

		static ScrollBox()
		{
		}

		#endregion

		#region Events

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_contentPresenter = (ScrollContentPresenter)GetTemplateChild("PART_ScrollContentPresenter");
			Subscribe();

			// Only loaded instances listen to the static StopScroll, so unloaded ones are not
			// reached by it.
			Loaded += (sender, args) => SubscribeEvents();
			Unloaded += (sender, args) => UnsubscribeEvents();
		}

		#region Subscribe

		private void Subscribe()
		{
			if (_contentPresenter == null) return;

			// Bubbling events let child elements that handle the press block panning; preview
			// events see the press before the children do.
			if (!GetIsPreviewMouseEnabled(this))
			{
				_contentPresenter.MouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
				_contentPresenter.MouseMove += OnPreviewMouseMove;
			}
			else
			{
				_contentPresenter.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
				_contentPresenter.PreviewMouseMove += OnPreviewMouseMove;
			}

			// Release and capture loss are always observed through these events, whichever mode
			// was chosen for press and move.
			_contentPresenter.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
			_contentPresenter.LostMouseCapture += OnLostMouseCapture;
			// Any drag-and-drop that starts inside the content ends the pan.
			_contentPresenter.PreviewGiveFeedback += OnPreviewGiveFeedback;
			_contentPresenter.PreviewQueryContinueDrag += OnPreviewQueryContinueDrag;
		}

		#endregion

		#region Function

		/// <summary>
		/// Quadratic ease-out: it returns b at t=0 and b+c at t=d. For c=100 and d=600 at t=300, t
		/// becomes 0.5 and the result is 75.
		/// </summary>
		private static double SimpeEasing(double t, double b, double c, double d)
		{
			t /= d;
			return -c * t * (t - 2) + b;
		}

		/// <summary>
		/// Solves the easing for c: the total distance whose curve would cover pos in time t. For
		/// 15 px in 50 ms with d=600, t(t-2) is about -0.16, giving about 94. At t=0 the division
		/// yields infinity or NaN, and Scroll then skips the animation.
		/// </summary>
		private static double ReverseEasingFunction(double t, double b, double pos, double d)
		{
			t /= d;
			return (b - pos) / (t * (t - 2));
		}

		#endregion

		#region Scroll

		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			// The base handler is never called, so the stock wheel scrolling does not run; the
			// event is marked handled only in bubbling mode.
			if (!GetIsPreviewMouseEnabled(this))
			{
				ScrollWheel(e);
				e.Handled = true;
			}
		}

		protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
		{
			if (GetIsPreviewMouseEnabled(this)) ScrollWheel(e);
		}

		private void ScrollWheel(MouseWheelEventArgs e)
		{
			// A positive delta scrolls up (sin of -π/2 is -1). A reversal against the last delta
			// clears the notch count before it grows again.
			if (e.Delta > 0)
			{
				if (_mouseWheelDelta < 0) StopTimer(false);

				_angle = Math.Atan2(-1, 0);
			}
			else
			{
				if (_mouseWheelDelta > 0) StopTimer(false);

				_angle = Math.Atan2(1, 0);
			}

			_mouseWheelDelta = e.Delta;

			// Notches made while the count survives accumulate, because Scroll(true) keeps it:
			// three quick notches give 80, 160 and then 240, each eased from the current offset.
			if (_mouseWheelScrollActive)
				_mouseWheelScrollCount++;
			else
			{
				_mouseWheelScrollActive = true;
				_mouseWheelScrollCount = 1;
			}

			var distanceToTravel = 80 * _mouseWheelScrollCount;
			_totalDistance = Math.Sqrt(Math.Pow(0, 2) + Math.Pow(distanceToTravel, 2));

			_lastTime = DateTime.UtcNow;

			Scroll(true);
		}

		#endregion

		#region Preview

		private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Double-clicks are ignored so they do not start a pan.
			if (e.ClickCount > 1) return;

			_dragAllowed = true;

			_lastMousePosition = e.GetPosition(_contentPresenter);
			_firstMousePosition = _lastMousePosition;

			// Pressing halts any inertia or wheel animation and clears the wheel notches.
			StopTimer(false);
		}

		private void OnPreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (!_dragAllowed) return;

			var mousePosition = e.GetPosition(_contentPresenter);
			// Until the threshold is reached, moves are ignored, so plain clicks on the content
			// still reach it.
			if (!_dragAllowedByPixelLimit)
			{
				bool enoughForDrag = false;

				if (GetHorizontalMouseHandleIsEnabled(this) &&
					Math.Abs(_firstMousePosition.X - mousePosition.X) >= MinimumForDrag) enoughForDrag = true;

				if (GetVerticalMouseHandleIsEnabled(this) &&
					Math.Abs(_firstMousePosition.Y - mousePosition.Y) >= MinimumForDrag) enoughForDrag = true;

				if (enoughForDrag)
				{
					_contentPresenter.CaptureMouse();
					_dragAllowedByPixelLimit = true;

					// Capture and panning happen regardless; only the cursor and IsDragging depend
					// on a visible scrollbar.
					if (ComputedVerticalScrollBarVisibility == Visibility.Visible ||
						ComputedHorizontalScrollBarVisibility == Visibility.Visible)
					{
						_contentPresenter.Cursor = Cursors.ClosedHand;
						IsDragging = true;
					}
				}
				else return;
			}

			double deltaMouseY = mousePosition.Y - _lastMousePosition.Y;
			double deltaMouseX = mousePosition.X - _lastMousePosition.X;

			// With logical scrolling the offsets count units, not pixels, so the delta is divided
			// by pixels per unit: a 400 px presenter showing 10 units gives 40, and a 20 px move
			// becomes 0.5.
			if (CanContentScroll)
			{
				deltaMouseY /= (_contentPresenter.ActualHeight / ViewportHeight);
				deltaMouseX /= (_contentPresenter.ActualWidth / ViewportWidth);
			}

			// Subtracting makes the content follow the pointer.
			ScrollToVerticalOffset(VerticalOffset - deltaMouseY);
			ScrollToHorizontalOffset(HorizontalOffset - deltaMouseX);

			var distance = Math.Sqrt(Math.Pow(_lastMousePosition.X - mousePosition.X, 2) +
				Math.Pow(_lastMousePosition.Y - mousePosition.Y, 2));

			// Projects a fling from the speed of this step alone; the value stays in pixels until
			// Scroll converts it.
			_totalDistance = ReverseEasingFunction(
				DateTime.UtcNow.Subtract(_lastTime).TotalMilliseconds, 0.0, distance, ScrollDuration);

			// Points from the new position back to the old one, the same direction the offsets
			// just moved.
			_angle = Math.Atan2(_lastMousePosition.Y - mousePosition.Y, _lastMousePosition.X - mousePosition.X);

			_lastMousePosition = mousePosition;

			_lastTime = DateTime.UtcNow;
		}

		private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (!_dragAllowedByPixelLimit && _enableElementOffset) _enableElementOffset = false;

			// Only a real drag swallows the release, so plain clicks pass through to the content.
			if (_dragAllowed && _dragAllowedByPixelLimit) e.Handled = true;

			_dragAllowed = false;
			_dragAllowedByPixelLimit = false;

			// Inertia runs only if the last move was under 100 ms ago; a pointer held still before
			// release does not fling.
			if (DateTime.UtcNow.Subtract(_lastTime).TotalMilliseconds < 100) Scroll(false);

			// Both flags are already cleared, so the capture loss this raises does not reach
			// IntermidiateCancel.
			_contentPresenter.ReleaseMouseCapture();
			_contentPresenter.Cursor = null;
			IsDragging = false;
		}

		private void OnLostMouseCapture(object sender, MouseEventArgs e)
		{
			// Capture taken elsewhere in mid-drag ends the pan without inertia.
			if (_dragAllowedByPixelLimit) IntermidiateCancel();
		}

		private void OnPreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			IntermidiateCancel();
		}

		private void OnPreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			IntermidiateCancel();
		}

		#endregion

		#region Smooth
		
		/// <summary>
		/// Detaches any previous frame handler first, so at most one animation runs; saveMouse=true
		/// keeps the wheel notch count.
		/// </summary>
		private void Scroll(bool saveMouse)
		{
			StopTimer(saveMouse);

			_change = _totalDistance - Begin;

			// Each axis converts by its own pixel-per-unit ratio.
			if (CanContentScroll && !_changeInOffsetUnits)
			{
				// For example, with 40 px per vertical unit, a 200 px straight-down fling becomes
				// 5 units.
				double changeX = _change * Math.Cos(_angle) / (_contentPresenter.ActualWidth / ViewportWidth);
				double changeY = _change * Math.Sin(_angle) / (_contentPresenter.ActualHeight / ViewportHeight);
				_change = Math.Sqrt(changeX * changeX + changeY * changeY);
				_angle = Math.Atan2(changeY, changeX);
			}

			// initialize for the unnoticeable animation
			_startTime = DateTime.UtcNow;

			// A NaN or infinite distance from the inverse easing or a zero viewport means no
			// animation. The previous animation has already been stopped.
			if (Double.IsNaN(_change) || Double.IsInfinity(_change)) return;

			_startOffsetX = HorizontalOffset;
			_startOffsetY = VerticalOffset;

			// The handler stays attached until StopTimer, which runs at the end of the duration or
			// on the next press or scroll.
			CompositionTargetEx.FrameUpdating += CompositionTargetExOnFrameUpdating;
		}

		private void CompositionTargetExOnFrameUpdating(object sender, RenderingEventArgs e)
		{
			// using the current time minus the scroll start time
			// get the offset between the scrollviewer start point and
			// the point determined by our easing function (see below)
			var seconds = DateTime.UtcNow.Subtract(_startTime).TotalMilliseconds;

			// The value is in milliseconds, matching ScrollDuration.
			if (seconds >= ScrollDuration)
			{
				// if our time index is greater than the scroll duration,
				// we're at the point where we should stop the timer
				// we should also ensure the user hasn't grabbed the scroll 
				// bar or we'll lose the instance of the scrollviewer
				StopTimer(false);

				return;
			}

			// Each frame's position is computed from the start offsets and elapsed time, not step
			// by step, so the path does not depend on frame rate.
			var offset = SimpeEasing(seconds, 0, _change, ScrollDuration);
			var deltaX = offset * Math.Cos(_angle);
			var deltaY = offset * Math.Sin(_angle);

			BeginInit();

			// adding the offset to the start point
			double offsetX = Math.Max(0, _startOffsetX + deltaX);
			// Offsets are clamped at zero only.
			double offsetY = Math.Max(0, _startOffsetY + deltaY);

			// if the computed scrollviewer point is greater than zero
			// in other words, don't overscroll, assign the value
			// to the scrollviewer
			if (offsetX >= 0) ScrollToHorizontalOffset(offsetX);
			if (offsetY >= 0) ScrollToVerticalOffset(offsetY);

			EndInit();
		}

		#endregion

		#region EMULATOR ROUTED

		/// <summary>
		/// Эмулятор обработчика отмены анимации прокрутки
		/// </summary>
		public static void OnStopScroll()
		{
			if (StopScroll != null)
				StopScroll(null, EventArgs.Empty);
		}

		/// <summary>
		/// Эмулятор роутед евент.
		/// </summary>
		private static EventHandler StopScroll { get; set; }

		private void OnStopScroll(object sender, EventArgs e)
		{
			IntermidiateCancel();
		}

		private void SubscribeEvents()
		{
			StopScroll += OnStopScroll;
		}

		private void UnsubscribeEvents()
		{
			StopScroll -= OnStopScroll;
		}

		#endregion

		private void StopTimer(bool saveMouse)
		{
			CompositionTargetEx.FrameUpdating -= CompositionTargetExOnFrameUpdating;

			if (!saveMouse)
			{
				_mouseWheelScrollActive = false;
				_mouseWheelScrollCount = 0;
				_mouseWheelDelta = 0;
			}
		}

		/// <summary>
		/// Ends a drag without inertia; unlike a button release it does not call Scroll, and it
		/// leaves a running animation alone.
		/// </summary>
		private void IntermidiateCancel()
		{
			_dragAllowed = false;
			_dragAllowedByPixelLimit = false;

			_contentPresenter.ReleaseMouseCapture();
			_contentPresenter.Cursor = null;
			IsDragging = false;
		}

		#endregion
	}
}

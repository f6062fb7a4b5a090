/*
 * Shows a themed tooltip in its own Popup on demand, using WPF ToolTipService's default show
 * delay, duration, between-show delay and offsets. Show either opens the popup at once or starts
 * the initial-delay timer. That timer's tick opens the popup and starts the duration timer, whose
 * tick calls Hide. Hide records the closing time, so a Show soon afterwards reopens at once
 * without animation. A position tooltip instead moves the popup up and left of the pointer once it
 * opens, measured against the WinForms Control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cursor = System.Windows.Forms.Cursor;
using Point = System.Drawing.Point;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public class ExToolTipService
    {
        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.RegisterAttached("Context", typeof(ExToolTipService), typeof(ExToolTipService));

        public static void SetContext(DependencyObject element, ExToolTipService value) => element.SetValue(ContextProperty, value);

        public object Content
        {
            get { return _content.Content; }
            set { _content.Content = value; }
        }

        public Style Style
        {
            get { return _content.Style; }
            set { _content.Style = value; }
        }
        public Popup Popup
        {
            get { return _popup; }
        }

        public DataTemplate ContentTemplate
        {
            get { return _content.ContentTemplate; }
            set { _content.ContentTemplate = value; }
        }

        public DataTemplateSelector ContentTemplateSelector
        {
            get { return _content.ContentTemplateSelector; }
            set { _content.ContentTemplateSelector = value; }
        }

        public Rect PlacementRectangle { get; set; }

        public System.Windows.Forms.Control Control { get; set; }

        public UIElement PlacementTarget { get; set; }

        /// <summary>
        /// Intervals and offsets come from the default metadata of ToolTipService's attached
        /// properties, so they match framework defaults, not values set on any element.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer _initialShowDelayTimer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds((int)ToolTipService.InitialShowDelayProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue)
        };

        private readonly System.Windows.Threading.DispatcherTimer _showDurationTimer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds((int)ToolTipService.ShowDurationProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue)
        };

        private readonly Popup _popup = new Popup
        {
            IsHitTestVisible = false,
            Placement = PlacementMode.Mouse,
            HorizontalOffset = (double)ToolTipService.HorizontalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue,
            VerticalOffset = (double)ToolTipService.VerticalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue
        };

        /// <summary>
        /// This is created with each instance, so constructing the service needs a running
        /// Application whose resources contain Theme.Common.StaticTooltip; FindResource throws
        /// otherwise.
        /// </summary>
        private readonly ContentControl _content = new ContentControl { Style = (Style)System.Windows.Application.Current.FindResource("Theme.Common.StaticTooltip"), IsEnabled = true };

        private readonly TimeSpan _betweenShowDelay = TimeSpan.FromMilliseconds((int)ToolTipService.BetweenShowDelayProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue);

        private DateTime _lastClose;
        private double? _horizontalTooltipOffset;
        private double? _verticalTooltipOffset;

        public ExToolTipService()
        {
            _initialShowDelayTimer.Tick += InitialShowDelayTimerOnTick;
            _showDurationTimer.Tick += ShowDurationTimerOnTick;
            _popup.Child = _content;
        }

        private void SetOffset(bool isPositionTooltip)
        {
            // PopupOpened detaches itself after one run, so each position show attaches it again;
            // the current placement and offsets are left for that handler to replace.
            if (isPositionTooltip)
            {
                _popup.Opened += PopupOpened;
                return;
            }
            _popup.Placement = PlacementMode.Mouse;
            _popup.HorizontalOffset = (double)ToolTipService.HorizontalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue;
            _popup.VerticalOffset = (double)ToolTipService.VerticalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue;
        }

        public void ChangeIntervalDelay(int millisecondsDelay)
        {
            _initialShowDelayTimer.Interval = TimeSpan.FromMilliseconds(millisecondsDelay);
        }

        public void Show(bool isPositionTooltip = false)
        {

            SetOffset(isPositionTooltip);
            // A close within the between-show delay, or a popup that is still open, skips the
            // delay and the animation. _lastClose starts at DateTime's default, so the first Show
            // always waits.
            if (DateTime.Now.Subtract(_lastClose) <= _betweenShowDelay || _popup.IsOpen)
            {
                ShowInternal(false);
            }
            else
            {
                _initialShowDelayTimer.Start();
            }
        }

        /// <summary>
        /// Only a real close moves _lastClose, so repeated Hide calls do not push the between-show
        /// window forward.
        /// </summary>
        public void Hide()
        {
            if (_popup.IsOpen)
                _lastClose = DateTime.Now;

            _initialShowDelayTimer.Stop();
            _showDurationTimer.Stop();
            _popup.IsOpen = false;
        }

        private void InitialShowDelayTimerOnTick(object sender, EventArgs e)
        {
            ShowInternal();
        }

        private void ShowDurationTimerOnTick(object sender, EventArgs e)
        {
            Hide();
        }

        private void ShowInternal(bool useAnimation = true)
        {
            _initialShowDelayTimer.Stop();
            PopupAnimation oldAnimation = _popup.PopupAnimation;
            if (!useAnimation)
            {
                _popup.PopupAnimation = PopupAnimation.None;
            }
            // Clearing the local value and then setting true makes an already open popup close and
            // reopen, so it is placed anew. Animation is off only for this opening and is restored
            // right after.
            _popup.ClearValue(Popup.IsOpenProperty);
            _popup.IsOpen = true;
            _popup.PopupAnimation = oldAnimation;
            _showDurationTimer.Start();
        }

        private void PopupOpened(object sender, EventArgs e)
        {
            // Measuring with unlimited space gives the content's natural size. Negated, its width
            // and height become offsets that shift the popup left and up by its own size.
            _content.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            _horizontalTooltipOffset = _content.DesiredSize.Width * -1d;
            _verticalTooltipOffset = _content.DesiredSize.Height * -1d;

            Point loc = Control.PointToClient(Cursor.Position);

            // An offset is applied only when the shifted edge stays past the Control's edge. For
            // example, a pointer at client Y 120 and a height of 80 give 40, so the tooltip moves
            // above only when Top is under 40.
            if (Control.Top < loc.Y + _verticalTooltipOffset.Value)
            {
                _popup.Placement = PlacementMode.MousePoint;
                _popup.VerticalOffset = _verticalTooltipOffset.Value;
            }

            if (Control.Left < loc.X + _horizontalTooltipOffset.Value)
            {
                _popup.Placement = PlacementMode.MousePoint;
                _popup.HorizontalOffset = _horizontalTooltipOffset.Value;
            }

            _popup.Opened -= PopupOpened;
        }
    }
}

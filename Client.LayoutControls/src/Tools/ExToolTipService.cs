/*
 * Shows a custom popup as a tooltip with WPF-like timing, reading the initial delay, show
 * duration, between-show delay and offsets from ToolTipService defaults. Show opens the popup at
 * once if it is already open or was hidden within the between-show delay; otherwise it starts the
 * open timer. The open timer's tick opens the popup and starts the close timer, and the close
 * timer's tick hides it. Hide records when an open popup closed, which lets a quick re-show skip
 * the delay. For positioned tooltips, an Opened handler measures the content and shifts the popup
 * up or left when it would pass the edge of Control, so Control must be set first.
 */
namespace GarsaVik.Client.LayoutControls.Tools
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
    using TimeSpan = System.TimeSpan;
    using System.Windows.Threading;

    public      class ExToolTipService
	{
		private readonly System.Windows.Threading.DispatcherTimer toolTipOpenTimer;
		private readonly System.Windows.Threading.DispatcherTimer toolTipCloseTimer;
		private readonly System.Windows.Controls.Primitives.Popup _popup;
		private readonly ContentControl _content;
		private readonly System.TimeSpan _errorReportHideTimeout;

		private DateTime _popupOpenTimestamp;
		private double? _horizontalToolTipOffset;
		private double? _verticalToolTipOffset;
		private Rect _placementRectangle;
		private System.Windows.Forms.Control _control;
		private UIElement _placementTarget;
		
		public ExToolTipService()
		{
		    var openTimer = new DispatcherTimer
		    {
		        Interval = TimeSpan.FromMilliseconds((int)ToolTipService.InitialShowDelayProperty.GetMetadata(typeof (FrameworkElement)).DefaultValue)
		    };
		    this.toolTipOpenTimer = openTimer;

		    var closeTimer = new DispatcherTimer
		    {
		        Interval = TimeSpan.FromMilliseconds((int)ToolTipService.ShowDurationProperty.GetMetadata(typeof (FrameworkElement)).DefaultValue)
		    };
		    this.toolTipCloseTimer = closeTimer;
			this._popup = new System.Windows.Controls.Primitives.Popup { AllowsTransparency = false, Placement = PlacementMode.Mouse, HorizontalOffset = (double)ToolTipService.HorizontalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue, VerticalOffset = (double)ToolTipService.VerticalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue };
            // Application.Current must exist and hold this style key, since FindResource throws
            // when the key is missing.
            this._content = new ContentControl { Style = (System.Windows.Style)Application.Current.FindResource("<unreadable>"), IsTabStop = true };

		    // The between-show delay is reused as the window in which a hidden tooltip reopens
		    // without waiting.
		    this._errorReportHideTimeout = TimeSpan.FromMilliseconds((int)ToolTipService.BetweenShowDelayProperty.GetMetadata(typeof (FrameworkElement)).DefaultValue);
		    this.toolTipOpenTimer.Tick += StartToolTipCloseTimer;
			this.toolTipCloseTimer.Tick += CloseToolTip;
			this._popup.Child = _content;
		}

		#region properties

		#region style settings
		public System.Windows.Style Style
		{
			get { return this._content.Style; }
			set { this._content.Style = value; }
		}

		public System.Windows.Controls.Primitives.Popup Popup
		{
			get { return this._popup; }
		}

		public System.Windows.DataTemplate ContentTemplate
		{
			get { return this._content.ContentTemplate; }
			set { this._content.ContentTemplate = value; }
		}

		public System.Windows.Controls.DataTemplateSelector ContentTemplateSelector
		{
			get { return this._content.ContentTemplateSelector; }
			set { this._content.ContentTemplateSelector = value; }
		}

		public object Content
		{
			get { return this._content.Content; }
			set { this._content.Content = value; }
		}

		public Rect PlacementRectangle
		{
			get { return this._placementRectangle; }
			set { this._placementRectangle = value; }
		}

		public System.Windows.Forms.Control Control
		{
			get { return this._control; }
			set { this._control = value; }
		}
		public UIElement PlacementTarget
		{
			get { return this._placementTarget; }
			set { this._placementTarget = value; }
		}
		#endregion	

		#endregion

		private void PreparePlacement(bool isPositionTooltip)
		{
			if(isPositionTooltip){
				this._popup.Opened += this.OnPopupOpened;
			}
			else {
				// Placement and offsets are reset because an earlier positioned show may have left
				// MousePoint placement with negative offsets.
				this._popup.Placement = PlacementMode.Mouse;
				this._popup.HorizontalOffset = (double)ToolTipService.HorizontalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue;
				this._popup.VerticalOffset = (double)ToolTipService.VerticalOffsetProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue;
			}	
		}

		/// <summary>
		/// Only the open delay changes; the close timer keeps its default duration.
		/// </summary>
		public void ChangeIntervalDelay(int millisecondsDelay)
		{
			this.toolTipOpenTimer.Interval = TimeSpan.FromMilliseconds(millisecondsDelay);
		}

		public void Show(bool isPositionTooltip = false)
		{
			this.PreparePlacement(isPositionTooltip);
		    var now = DateTime.Now;
			// The timestamp starts at DateTime's default, so the first Show always waits; with a
			// 100 ms window and a popup hidden 40 ms ago, it would reopen at once.
			if (now - this._popupOpenTimestamp < this._errorReportHideTimeout || this._popup.IsOpen == true)
			{
				this.OpenPopup(false);
			}
			else
			{
				this.toolTipOpenTimer.Start();
			}
		}

		public void Hide()
		{
			if(this._popup.IsOpen == true)
			{
				// The time is recorded only if the popup was open, so hiding an already hidden
				// tooltip does not extend the quick-reopen window.
				this._popupOpenTimestamp = DateTime.Now;
			}
			this.toolTipOpenTimer.Stop();
			this.toolTipCloseTimer.Stop();
			this._popup.IsOpen = false;
		}

		void StartToolTipCloseTimer(object sender, System.EventArgs e)
		{
			this.OpenPopup(true);
		}

		void CloseToolTip(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		void OpenPopup(bool allowOpenAnimation = true)
		{
			// Stopping the open timer keeps a pending tick from opening the popup a second time.
			this.toolTipOpenTimer.Stop();
			// The animation is saved and restored so switching it off affects only this one
			// opening.
			var animationType = this._popup.PopupAnimation;
			if(allowOpenAnimation == false)
			{
				this._popup.PopupAnimation = PopupAnimation.None;
			}
			// Clearing IsOpen returns it to its default, closed, before it is set to true, so an
			// already open popup is opened and placed again.
			this._popup.ClearValue(System.Windows.Controls.Primitives.Popup.IsOpenProperty);
			this._popup.IsOpen = true;
			this._popup.PopupAnimation = animationType;
			// Restarting the close timer makes the show duration count from the latest opening.
			this.toolTipCloseTimer.Start();
		}

		private void OnPopupOpened(object sender, System.EventArgs e)
		{
			// Measuring with unlimited space gives the content's natural size, whose negated width
			// and height become the offsets.
			this._content.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			this._horizontalToolTipOffset = this._content.DesiredSize.Width * -1;
			this._verticalToolTipOffset = this._content.DesiredSize.Height * -1;

			// The cursor is converted to the host's client coordinates so it can be compared with
			// Control's Width and Height.
			var cursorPos = this.Control.PointToClient(System.Windows.Forms.Cursor.Position);
			// The negative offsets move the popup up or left by its own size. For example, cursor
			// Y 250 with a 120-high tooltip needs 370. If the host is only 300 high, the popup
			// shifts up by 120.
			if (this.Control.Height < cursorPos.Y - this._verticalToolTipOffset.Value)
			{
				this._popup.Placement = PlacementMode.MousePoint;
				this._popup.VerticalOffset = this._verticalToolTipOffset.Value;
			}
			// The horizontal check mirrors the vertical one, shifting the popup left by its own
			// width.
			if (this.Control.Width < cursorPos.X - this._horizontalToolTipOffset.Value)
			{
				this._popup.Placement = PlacementMode.MousePoint;
				this._popup.HorizontalOffset = this._horizontalToolTipOffset.Value;
			}
			// Unsubscribing after one run means later non-positioned shows do not reuse these
			// offsets.
			this._popup.Opened -= this.OnPopupOpened;
		}
	}
}

/*
 * Supplies attached properties for WPF elements: one reports whether the mouse is pressed on an
 * element, another switches the cursor to a chosen one only after the pointer has rested on the
 * element for a short delay. Setting AttachIsPressed subscribes mouse handlers that write
 * IsPressed. Setting IsCursorDelay hooks Loaded and Unloaded, which create and remove a
 * per-element DispatcherTimer kept in a static dictionary. Mouse enter starts that timer, its tick
 * applies CursorIconDelay, and mouse leave stops it and clears the cursor. All handlers are static
 * and find their element through the sender or the timer's Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace GarsaVik.Client.LayoutControls.Tools
{
	///<summary>
	///Extends the framework element with several properties and events
	/// </summary>
	public static class FrameworkElementPropertyExt
	{

        /// <summary>
        /// Chooses which mouse events drive IsPressed: None subscribes nothing, Default uses
        /// bubbling MouseDown and MouseUp, and Preview uses the tunnelling PreviewMouseDown and
        /// PreviewMouseUp.
        /// </summary>
        public enum PropertyVariant
        {
            None,
            Default,
            Preview
        }

        /// <summary>
        /// Hover time in milliseconds before the delayed cursor is applied, and also the interval
        /// between later reapplications while the pointer stays on the element.
        /// </summary>
        private const int CursorDelayMs = 300;

        /// <summary>
        /// Gets if the control is pressed
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.RegisterAttached(nameof(IsPressedProperty).Replace("Property", String.Empty),
                typeof(bool), typeof(FrameworkElementPropertyExt),
                new PropertyMetadata(default(bool)));

        /// <summary>
        /// Only a change of this value has an effect; the callback moves the element's handlers
        /// from the old variant to the new one.
        /// </summary>
        public static readonly DependencyProperty AttachIsPressedProperty =
            DependencyProperty.RegisterAttached(nameof(AttachIsPressedProperty).Replace("Property", String.Empty),
                typeof(PropertyVariant), typeof(FrameworkElementPropertyExt),
                new PropertyMetadata(PropertyVariant.None, AttachedIsPressedChanged));

		/// <summary>
		/// Holds one timer per element exactly while IsCursorDelay is true on it and it is loaded. The enter and
		/// leave handlers index it directly, so a missing entry throws KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<FrameworkElement, DispatcherTimer> CursorDelayTimers = new Dictionary<FrameworkElement, DispatcherTimer>();

        public static readonly DependencyProperty CursorIconDelayProperty =
            DependencyProperty.RegisterAttached(nameof(CursorIconDelayProperty).Replace("Property", String.Empty),
                typeof(Cursor), typeof(FrameworkElementPropertyExt));

        /// <summary>
        /// Turning this on or off wires or unwires the delayed-cursor logic through
        /// AttachedCursorDelayChanged; the cursor to show is read from CursorIconDelay at each
        /// tick.
        /// </summary>
        public static readonly DependencyProperty IsCursorDelayProperty =
            DependencyProperty.RegisterAttached(nameof(IsCursorDelayProperty).Replace("Property", String.Empty),
                typeof(bool), typeof(FrameworkElementPropertyExt),
                new PropertyMetadata(false, AttachedCursorDelayChanged));

        public static void SetIsPressed(UIElement el, bool value)
        {
            el.SetValue(IsPressedProperty, value);
        }

        public static bool GetIsPressed(UIElement el)
        {
            return (bool)el.GetValue(IsPressedProperty);
        }

        public static void SetAttachIsPressed(UIElement element, PropertyVariant value)
        {
            element.SetValue(AttachIsPressedProperty, value);
        }

        public static PropertyVariant GetAttachIsPressed(UIElement element)
        {
            return (PropertyVariant)element.GetValue(AttachIsPressedProperty);
        }

        /// <summary>
        /// Called when [attached is pressed changed].
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        ///</summary>
        private static void AttachedIsPressedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var fe = sender as FrameworkElement;
            // Targets that are not FrameworkElements still store the value but get no handlers.
            if (fe == null)
            {
                return;
            }
            var previousValue = (PropertyVariant)e.OldValue;
            var currentValue = (PropertyVariant)e.NewValue;
            // Handlers of the previous variant are removed first, so switching from Default to
            // Preview never leaves both sets attached; None matches neither case and removes
            // nothing.
            switch (previousValue)
            {
                case PropertyVariant.Default:
                    fe.MouseDown -= OnElementMouseDown;
                    fe.MouseUp -= OnElementMouseUp;
                    fe.MouseLeave -= OnElementMouseLeave;
                    break;
                case PropertyVariant.Preview:
                    fe.PreviewMouseDown -= OnElementMouseDown;
                    fe.PreviewMouseUp -= OnElementMouseUp;
                    fe.MouseLeave -= OnElementMouseLeave;
                    break;
            }

            switch (currentValue)
            {
                case PropertyVariant.Default:
                    fe.MouseDown += OnElementMouseDown;
                    fe.MouseUp += OnElementMouseUp;
                    fe.MouseLeave += OnElementMouseLeave;
                    break;
                case PropertyVariant.Preview:
                    fe.PreviewMouseDown += OnElementMouseDown;
                    fe.PreviewMouseUp += OnElementMouseUp;
                    // MouseLeave is the bubbling event in both variants, so leaving the element
                    // clears IsPressed either way.
                    fe.MouseLeave += OnElementMouseLeave;
                    break;
            }
        }

        private static void OnElementMouseDown(object sender, MouseButtonEventArgs e)
        {
            var control = (FrameworkElement)sender;
            // IsPressed stays true until the button is released over the element or the pointer
            // leaves it.
            control.SetValue(IsPressedProperty, true);
        }

        private static void OnElementMouseUp(object sender, MouseButtonEventArgs e)
        {
            var control = (FrameworkElement)sender;
            control.SetValue(IsPressedProperty, false);
        }

        private static void OnElementMouseLeave(object sender, MouseEventArgs e)
        {
            var control = (FrameworkElement)sender;
            control.SetValue(IsPressedProperty, false);
        }

		/// <summary>
		/// Gets or sets delayed cursor 
		/// </summary>
		public static void SetCursorIconDelay(UIElement element, Cursor value)
		{
			element.SetValue(CursorIconDelayProperty, value);
		}

		/// <summary>
		/// Gets  delayed cursor icon 
		/// </summary>
		public static Cursor GetCursorIconDelay(UIElement element)
		{
			return (Cursor)element.GetValue(CursorIconDelayProperty);
		}

		/// <summary>
		/// Gets or sets if the cursor is delayed for the element
		/// </summary>
		public static void SetIsCursorDelay(UIElement element, bool value)
		{
			element.SetValue(IsCursorDelayProperty, value);
		}

        /// <summary>
		/// Gets  if cursor is delayed for the element
		/// </summary>
		public static bool GetCursorDelay(UIElement element)
		{
			return (bool)element.GetValue(IsCursorDelayProperty);
		}

        private static void AttachedCursorDelayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var formattedControl = d as FrameworkElement;

            if (formattedControl == null)
            {
                return;
            }

            var wasEnabled = (bool)e.OldValue;
            // Teardown runs the Unloaded handler directly, so the timer and the mouse handlers are
            // removed even while the element is still loaded.
            if (wasEnabled)
            {
                formattedControl.Loaded -= OnCursorDelayLoaded;
                formattedControl.Unloaded -= OnCursorDelayUnloaded;
                OnCursorDelayUnloaded(formattedControl, null);
			}

            var isEnabled = (bool)e.NewValue;
            if (isEnabled)
            {
                formattedControl.Loaded += OnCursorDelayLoaded;
                formattedControl.Unloaded += OnCursorDelayUnloaded;
                // Called at once so the timer exists even when the element is already loaded and
                // its Loaded event will not fire again; if Loaded does fire later, the ContainsKey
                // guard skips a second setup.
                OnCursorDelayLoaded(formattedControl, null);
            }
		}
			
        private static void OnCursorDelayTick(object sender, EventArgs e)
		{
			// The timer is not stopped here, so while the pointer stays on the element the cursor
			// is reassigned every 300 ms from CursorIconDelay and picks up any change to it.
			var timer = (DispatcherTimer)sender;
			var ownerElement = (FrameworkElement)timer.Tag;
			ownerElement.Cursor = GetCursorIconDelay(ownerElement);
		}

        private static void OnCursorDelayMouseEnter(object sender, MouseEventArgs e)
		{
			var ownerElement = (FrameworkElement)sender;
			var showCursor = CursorDelayTimers[ownerElement];
			// The delay counts from this entry; leave always stops the timer, so the next entry
			// waits the full interval again.
			showCursor.Start();
		}

        private static void OnCursorDelayMouseLeave(object sender, MouseEventArgs e)
		{
			var ownerElement = (FrameworkElement)sender;
			var showCursor = CursorDelayTimers[ownerElement];
			showCursor.Stop();
			// Drops the delayed cursor as soon as the pointer leaves, whether or not the timer had
			// already ticked.
			ownerElement.Cursor = null;
		}

        private static void OnCursorDelayUnloaded(object sender, RoutedEventArgs e)
        {
            var ownerElement = (FrameworkElement)sender;
            DispatcherTimer showCursor;
            // With no entry there is nothing to undo, so a second call, such as a real Unloaded
            // after the manual teardown, returns here.
            if (!CursorDelayTimers.TryGetValue(ownerElement, out showCursor))
            {
                return;
            }
            ownerElement.MouseEnter -= OnCursorDelayMouseEnter;
            ownerElement.MouseLeave -= OnCursorDelayMouseLeave;
            // Unsubscribing Tick and clearing Tag remove the timer's links to the element before
            // its entry is taken out of the dictionary.
            showCursor.Tick -= OnCursorDelayTick;
            showCursor.Stop();
            showCursor.Tag = null;
            CursorDelayTimers.Remove(ownerElement);
        }

        private static void OnCursorDelayLoaded(object sender, RoutedEventArgs e)
        {
            var ownerElement = (FrameworkElement)sender;
            // One timer per element: a repeated Loaded, or the direct call from the property
            // callback, finds the entry and does not subscribe the mouse handlers a second time.
            if (CursorDelayTimers.ContainsKey(ownerElement))
            {
                return;
            }
            ownerElement.MouseEnter += OnCursorDelayMouseEnter;
            ownerElement.MouseLeave += OnCursorDelayMouseLeave;
            // A DispatcherTimer built this way starts out stopped; only mouse enter starts it.
            var showCursor = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(CursorDelayMs) };
            showCursor.Tag = ownerElement;
            showCursor.Tick += OnCursorDelayTick;
            CursorDelayTimers[ownerElement] = showCursor;
        }


    }
}

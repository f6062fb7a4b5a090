/*
 * Attached properties that add two behaviours to any FrameworkElement. Setting AttachIsPressed to
 * Default or Preview hooks mouse down, up and leave handlers, so the attached IsPressed flag is
 * true only while a button is held over the element. Setting IsCursorDelay to true gives the
 * element a DispatcherTimer, kept in a shared static dictionary keyed by element. The timer
 * switches the element's Cursor to CursorIconDelay once the pointer has been inside for
 * CursorDelayMs, and leaving clears the Cursor. Timers are created on Loaded and discarded on
 * Unloaded, so the element's lifetime decides the dictionary's contents.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class FrameworkElementPropertyExt
    {
        /// <summary>
        /// Written by the mouse handlers below while AttachIsPressed is Default or Preview; the
        /// next mouse event overwrites any value set directly.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty = DependencyProperty.RegisterAttached(
            "IsPressed", typeof(bool), typeof(FrameworkElementPropertyExt), new PropertyMetadata(false));

        public static void SetIsPressed(UIElement el, bool value)
        {
            el.SetValue(IsPressedProperty, value);
        }

        public static bool GetIsPressed(UIElement el)
        {
            return (bool)el.GetValue(IsPressedProperty);
        }

        /// <summary>
        /// Chooses which mouse events drive IsPressed. None hooks nothing, Default uses the
        /// bubbling MouseDown and MouseUp, and Preview uses the tunnelling PreviewMouseDown and
        /// PreviewMouseUp. The preview events still reach the element when a child marks the
        /// bubbling event handled.
        /// </summary>
        public enum PropertyVariant
        {
            None,
            Default,
            Preview
        }

        public static readonly DependencyProperty AttachIsPressedProperty = DependencyProperty.RegisterAttached(
            "AttachIsPressed",
            typeof(PropertyVariant),
            typeof(FrameworkElementPropertyExt),
            new PropertyMetadata(PropertyVariant.None,
                AttachIsPressedPropertyChanged));

        public static void SetAttachIsPressed(UIElement element, PropertyVariant value)
        {
            element.SetValue(AttachIsPressedProperty, value);
        }

        public static PropertyVariant GetAttachIsPressed(UIElement element)
        {
            return (PropertyVariant)element.GetValue(AttachIsPressedProperty);
        }

        /// <summary>
        /// Unhooks the handlers for the old variant before hooking the new one, so switching from
        /// Default to Preview leaves only one set attached.
        /// </summary>
        private static void AttachIsPressedPropertyChanged(DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            var fe = obj as FrameworkElement;
            if (fe == null)
                return;
            var oldv = (PropertyVariant)e.OldValue;

            switch (oldv)
            {
                case PropertyVariant.Default:
                    fe.MouseDown -= OnMouseDown;
                    fe.MouseUp -= OnMouseUp;
                    fe.MouseLeave -= OnMouseLeave;
                    break;
                case PropertyVariant.Preview:
                    fe.PreviewMouseDown -= OnMouseDown;
                    fe.PreviewMouseUp -= OnMouseUp;
                    fe.MouseLeave -= OnMouseLeave;
                    break;
            }

            var newv = (PropertyVariant)e.NewValue;

            switch (newv)
            {
                case PropertyVariant.None:
                    break;
                case PropertyVariant.Default:
                    fe.MouseDown += OnMouseDown;
                    fe.MouseUp += OnMouseUp;
                    // Leave has no tunnelling counterpart, so both variants clear IsPressed on the
                    // same MouseLeave event.
                    fe.MouseLeave += OnMouseLeave;
                    break;
                case PropertyVariant.Preview:
                    fe.PreviewMouseDown += OnMouseDown;
                    fe.PreviewMouseUp += OnMouseUp;
                    fe.MouseLeave += OnMouseLeave;
                    break;
            }
        }

        /// <summary>
        /// Any mouse button sets the flag. The cast relies on these handlers being attached only by
        /// the callback above, which accepts only FrameworkElements.
        /// </summary>
        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var senderEl = (FrameworkElement)sender;
            senderEl.SetValue(IsPressedProperty, true);
        }

        private static void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            var senderEl = (FrameworkElement)sender;
            senderEl.SetValue(IsPressedProperty, false);
        }

        /// <summary>
        /// Leaving with the button still down clears the flag, so dragging off the element ends the
        /// pressed state.
        /// </summary>
        private static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            var senderEl = (FrameworkElement)sender;
            senderEl.SetValue(IsPressedProperty, false);
        }

        /// <summary>
        /// Cursor shown once the delay elapses; with the null default, the tick sets Cursor to
        /// null.
        /// </summary>
        public static readonly DependencyProperty CursorIconDelayProperty = DependencyProperty.RegisterAttached(
            "CursorIconDelay", typeof(Cursor), typeof(FrameworkElementPropertyExt), new PropertyMetadata(null));

        public static void SetCursorIconDelay(UIElement element, Cursor value)
        {
            element.SetValue(CursorIconDelayProperty, value);
        }

        public static Cursor GetCursorIconDelay(UIElement element)
        {
            return (Cursor)element.GetValue(CursorIconDelayProperty);
        }

        public static readonly DependencyProperty IsCursorDelayProperty = DependencyProperty.RegisterAttached(
            "IsCursorDelay", typeof(bool), typeof(FrameworkElementPropertyExt),
            new PropertyMetadata(false, IsCursorDelayPropertyChangedCallback));

        public static void SetIsCursorDelay(UIElement element, bool value)
        {
            element.SetValue(IsCursorDelayProperty, value);
        }

        public static bool GetCursorDelay(UIElement element)
        {
            return (bool)element.GetValue(IsCursorDelayProperty);
        }

        /// <summary>
        /// Delay between MouseEnter and the first cursor change. While the pointer stays inside,
        /// the timer keeps firing at this interval and sets the same cursor each time.
        /// </summary>
        private const int CursorDelayMs = 300;

        /// <summary>
        /// One timer per element whose IsCursorDelay is true, dropped on Unloaded and recreated on
        /// Loaded. The enter and leave handlers look the element up here and rely on its entry existing.
        /// </summary>
        static readonly IDictionary<FrameworkElement, DispatcherTimer> CursorDelayTimers =
            new Dictionary<FrameworkElement, DispatcherTimer>();

        /// <summary>
        /// An old value of true means a timer may be registered for fe. It is unhooked, stopped and
        /// removed first, so turning the property back on cannot hit a duplicate key in Add.
        /// </summary>
        private static void IsCursorDelayPropertyChangedCallback(DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            var fe = obj as FrameworkElement;
            if (fe == null)
                return;

            if ((bool)e.OldValue)
            {
                fe.Loaded -= CursorDelayOnLoaded;
                fe.Unloaded -= CursorDelayOnUnloaded;
                // Called directly with null args, which the Unloaded handler never reads.
                CursorDelayOnUnloaded(fe, null);
            }

            if ((bool)e.NewValue)
            {
                fe.Loaded += CursorDelayOnLoaded;
                fe.Unloaded += CursorDelayOnUnloaded;
                // Running the Loaded logic now gives an element that is already loaded its timer.
                // For an element not yet loaded, the later Loaded event finds the entry and
                // returns early.
                CursorDelayOnLoaded(fe, null);
            }
        }

        /// <summary>
        /// The timer's Tag carries its element, so one shared Tick handler serves every timer.
        /// </summary>
        private static void TimerOnTick(object sender, EventArgs eventArgs)
        {
            var timer = (DispatcherTimer)sender;
            var fe = (FrameworkElement)timer.Tag;
            fe.Cursor = GetCursorIconDelay(fe);
        }

        /// <summary>
        /// Undoes everything CursorDelayOnLoaded set up. It returns early when no timer is
        /// registered, so a second call does nothing. Removing the entry also drops the static
        /// dictionary's reference to the element.
        /// </summary>
        private static void CursorDelayOnUnloaded(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            DispatcherTimer timer;
            if (!CursorDelayTimers.TryGetValue(fe, out timer))
                return;
            fe.MouseEnter -= CursorDelayOnMouseEnter;
            fe.MouseLeave -= CursorDelayOnMouseLeave;
            timer.Tick -= TimerOnTick;
            timer.Stop();
            timer.Tag = null;
            CursorDelayTimers.Remove(fe);
        }

        /// <summary>
        /// The ContainsKey check stops a repeated Loaded, or the direct call from the property
        /// callback, from adding a second set of handlers and a second timer.
        /// </summary>
        private static void CursorDelayOnLoaded(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            if (CursorDelayTimers.ContainsKey(fe))
                return;
            fe.MouseEnter += CursorDelayOnMouseEnter;
            fe.MouseLeave += CursorDelayOnMouseLeave;
            // A new DispatcherTimer starts stopped; MouseEnter starts it.
            var timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(CursorDelayMs),
                Tag = fe
            };
            timer.Tick += TimerOnTick;
            CursorDelayTimers.Add(fe, timer);
        }

        private static void CursorDelayOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            var fe = (FrameworkElement)sender;
            // The indexer throws if fe has no entry. The entry exists from Loaded until Unloaded,
            // and Unloaded also unhooks this handler.
            CursorDelayTimers[fe].Start();
        }

        private static void CursorDelayOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            var fe = (FrameworkElement)sender;
            CursorDelayTimers[fe].Stop();
            // Stopping first means no later tick puts the delayed cursor back. Setting Cursor to
            // null lets the element inherit its cursor again.
            fe.Cursor = null;
        }
    }
}

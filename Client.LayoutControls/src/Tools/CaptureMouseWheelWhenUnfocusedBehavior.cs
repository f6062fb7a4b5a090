/*
 * Forwards mouse-wheel input to hosted WinForms controls that lie under the cursor but lack
 * keyboard focus, for each WindowsFormsHost whose attached IsEnabled property is true. Enabled
 * hosts that are loaded are kept in one static set. A single process-wide WinForms message filter
 * is registered when the set gets its first host and removed when the set becomes empty. Enabling
 * a host that is not yet loaded only subscribes to Loaded and Unloaded, so the host joins the set
 * when it loads and leaves it when it unloads. For each wheel message the filter finds the first
 * matching host, raises a WPF MouseWheel event on it, calls the child's OnMouseWheel and consumes
 * the message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls.Libraries;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class CaptureMouseWheelWhenUnfocusedBehavior
    {
        /// <summary>
        /// Shared by the property handlers and the filter: a host is in the set while it is enabled
        /// and loaded, and the set's count decides when MessageFilter is registered or
        /// unregistered.
        /// </summary>
        private static readonly HashSet<WindowsFormsHost> Hosts = new HashSet<WindowsFormsHost>();
        /// <summary>
        /// One shared instance, so the same object is both added to and removed from the
        /// application's filter list.
        /// </summary>
        private static readonly System.Windows.Forms.IMessageFilter MessageFilter = new Filter();
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(CaptureMouseWheelWhenUnfocusedBehavior),
                new UIPropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var host = d as WindowsFormsHost;
            if (host == null) return;

            if ((bool)e.NewValue)
            {
                host.Loaded += Loaded;
                host.Unloaded += Unloaded;
                // A host that is not loaded yet is added later by Loaded, and the Contains check
                // stops a repeated enable from adding the host twice.
                if (!host.IsLoaded || Hosts.Contains(host)) return;
                Hosts.Add(host);
                if (Hosts.Count == 1) System.Windows.Forms.Application.AddMessageFilter(MessageFilter);
            }
            else
            {
                host.Loaded -= Loaded;
                host.Unloaded -= Unloaded;
                // When the count reaches zero the filter is removed, so no messages are
                // intercepted while no enabled host is loaded.
                if (!Hosts.Contains(host)) return;
                Hosts.Remove(host);
                if (Hosts.Count == 0) System.Windows.Forms.Application.RemoveMessageFilter(MessageFilter);
            }
        }

        private static void Loaded(object sender, EventArgs e)
        {
            var host = (WindowsFormsHost)sender;
            if (Hosts.Contains(host)) return;
            Hosts.Add(host);
            if (Hosts.Count == 1) System.Windows.Forms.Application.AddMessageFilter(MessageFilter);
        }

        private static void Unloaded(object sender, EventArgs e)
        {
            var host = (WindowsFormsHost)sender;
            if (!Hosts.Contains(host)) return;
            Hosts.Remove(host);
            if (Hosts.Count == 0) System.Windows.Forms.Application.RemoveMessageFilter(MessageFilter);
        }

        private sealed class Filter : System.Windows.Forms.IMessageFilter
        {
            [DllImport("User32.dll")]
            [SuppressUnmanagedCodeSecurity]
            private static extern IntPtr WindowFromPoint(System.Drawing.Point point);

            [DllImport("User32.dll")]
            [SuppressUnmanagedCodeSecurity]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool IsChild(IntPtr hWndParent, IntPtr hWnd);

            /// <summary>
            /// Reads the low word as X and the high word as Y, both unsigned; for example
            /// 0x00C80064 gives (100, 200).
            /// </summary>
            private static System.Drawing.Point PointFromLParam(IntPtr lParam)
            {
                var x = (int)(lParam.ToInt64() & 0xFFFF);
                var y = (int)((lParam.ToInt64() >> 16) & 0xFFFF);
                return new System.Drawing.Point(x, y);
            }

            /// <summary>
            /// True only when the child exists, is not disposed, has a handle, is visible and is
            /// not focused, so focused children are skipped.
            /// </summary>
            private static bool IsChildOrEqual(WindowsFormsHost host)
            {
                var hostChild = host.Child;
                if (hostChild == null) return false;
                return !hostChild.IsDisposed && hostChild.IsHandleCreated && hostChild.Visible && !hostChild.Focused;
            }

            /// <summary>
            /// Takes the high word and casts it to short so it is signed; a high word of 0xFF88
            /// gives -120. Applied to WParam it yields the wheel delta.
            /// </summary>
            private static int WordLParam(IntPtr lParam)
            {
                return (short)((lParam.ToInt64() >> 16) & 0xFFFF);
            }

            /// <summary>
            /// Maps the bits of the low word of WParam to MouseButtons flags; for example 0x0011
            /// gives Left | Middle.
            /// </summary>
            private static System.Windows.Forms.MouseButtons MouseButtons(IntPtr wParam)
            {
                var value = (int)(wParam.ToInt64() & 0xFFFF);
                var result = System.Windows.Forms.MouseButtons.None;
                if (value == 0) return result;
                if ((value & 0x0001) == 0x0001) result |= System.Windows.Forms.MouseButtons.Left;
                if ((value & 0x0010) == 0x0010) result |= System.Windows.Forms.MouseButtons.Middle;
                if ((value & 0x0002) == 0x0002) result |= System.Windows.Forms.MouseButtons.Right;
                if ((value & 0x0020) == 0x0020) result |= System.Windows.Forms.MouseButtons.XButton1;
                if ((value & 0x0040) == 0x0040) result |= System.Windows.Forms.MouseButtons.XButton2;
                return result;
            }

            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                // Any message other than 0x20A returns false and is dispatched by WinForms as
                // usual.
                if (m.Msg != 0x20A) return false;
                var location = PointFromLParam(m.LParam);
                var control = WindowFromPoint(location);
                foreach (var host in Hosts)
                {
                    var capture = false;
                    if (!IsChildOrEqual(host)) continue;
                    // For a WebBrowser the window under the cursor may be one of its inner
                    // windows, so the loop walks the browser's direct child windows until one
                    // equals control or the list ends, and IsChild also accepts deeper
                    // descendants. Any other control matches only if it is itself the window under
                    // the cursor.
                    if (host.Child is System.Windows.Forms.WebBrowser)
                    {
                        var captureControl = IntPtr.Zero;
                        do
                            captureControl = NativeMethods.FindWindowEx(((System.Windows.Forms.WebBrowser) host.Child)
                                .Handle, captureControl, null, null);
                        while (captureControl != IntPtr.Zero && captureControl != control);
                        capture = captureControl != IntPtr.Zero || IsChild(((System.Windows.Forms.WebBrowser) host.Child).Handle, control);
                    }
                    else
                        capture = control == host.Child.Handle;
                    if (!capture) continue;
                    var delta = WordLParam(m.WParam);
                    var buttonMask = MouseButtons(m.WParam);
                    var mouseDevice = InputManager.Current.PrimaryMouseDevice;
                    var mouseEvent =
                        new MouseWheelEventArgs(mouseDevice, Environment.TickCount, delta)
                        {RoutedEvent = UIElement.MouseWheelEvent};
                    // The WPF event is raised on the host first, then the WinForms handler runs on
                    // the child.
                    host.RaiseEvent(mouseEvent);
                    var formsEvent = new System.Windows.Forms.MouseEventArgs(buttonMask, 0, location.X, location.Y, delta);
                    // OnMouseWheel is protected on Control, so it is found and invoked through
                    // reflection with event args that carry the buttons, the screen location and
                    // the delta.
                    var onMouseWheel = typeof(System.Windows.Forms.Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
                    onMouseWheel.Invoke(host.Child, new object[] { formsEvent });
                    // Returning true consumes the message and ends the loop, so only the first
                    // matching host gets it.
                    return true;
                }
                return false;
            }
        }
    }
}

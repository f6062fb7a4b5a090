/*
 * Finds the WPF Window that currently has focus. It asks Win32 for the active window handle and
 * maps it back through its HwndSource. When there is no handle or no HwndSource, it falls back to
 * the application's window whose IsActive is set, or else to its first window.
 */
using System;
using System.Linq;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Libraries
{
    public static class WindowHelper
    {
        private static Window ActiveWindow
        {
            get
            {
                // SingleOrDefault yields null when no window reports IsActive, and the ?? then
                // picks Windows[0].
                return Application.Current.Windows.OfType<Window>().SingleOrDefault(IsActiveWindow) ?? Application.Current.Windows[0];
            }
        }

        public static Window GetActiveWindow()
        {
            var handle = NativeMethods.GetActiveWindow();

            if (handle == IntPtr.Zero)
            {
                return ActiveWindow;
            }

            // FromHwnd returns null for a handle that has no WPF HwndSource.
            var source = System.Windows.Interop.HwndSource.FromHwnd(handle);
            if (source != null)
            {
                // This yields null when the root visual is not a Window.
                return source.RootVisual as Window;
            }

            return ActiveWindow;
        }

        private static bool IsActiveWindow(Window w)
        {
            return w.IsActive;
        }

    }
}

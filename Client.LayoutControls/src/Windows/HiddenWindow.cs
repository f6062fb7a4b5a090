/*
 * Defines a window that stays out of the taskbar, is marked as a tool window once it loads and
 * does not take activation after its first activation. Also declares the exception that
 * BaseWindowView throws when it finds no window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace GarsaVik.Client.LayoutControls.Windows
{
    public class HiddenWindow : Window
    {
        private const int GwlExstyle = -20;

        /// <summary>
        /// These extended style bits are OR-ed into the value read with GetWindowLong at index
        /// GwlExstyle.
        /// </summary>
        private const int WsExToolwindow = 0x00000080,
            WsExNoactivate = 0x08000000;

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr window, int index, int value);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr window, int index);

        public HiddenWindow()
        {
            ShowInTaskbar = false;
            // The handle exists only after the window is created, so the style change waits for
            // Loaded. OR-ing keeps the styles that are already set.
            Loaded += (sender, args) =>
            {
                var interopHelper = new WindowInteropHelper(this);
                var exStyle = GetWindowLong(interopHelper.Handle, GwlExstyle);
                var result = SetWindowLong(interopHelper.Handle, GwlExstyle, exStyle | WsExToolwindow);
            };
        }

        /// <summary>
        /// After each activation the no-activate style is added, so later clicks do not activate
        /// the window again.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            var interopHelper = new WindowInteropHelper(this);
            SetWindowLong(interopHelper.Handle, GwlExstyle, GetWindowLong(interopHelper.Handle, GwlExstyle) | WsExNoactivate);
        }
    }

    public class WindowNotFoundException : Exception
    {
    }
}

using System;
using System.Windows;

namespace GarsaVik.ClientAddIns.SmartVersion.Helper
{
    /// <summary>
    /// The window members that the dialogs hand their IPopupWindow members to.
    /// </summary>
    public static class PopupWindowHelper
    {
        public static Window GetOwner(this Window window)
        {
            return window.Owner;
        }

        public static void SetOwner(this Window window, Window owner)
        {
            window.Owner = owner;
        }

        public static object GetContent(this Window window)
        {
            return window.Content;
        }

        public static void SetContent(this Window window, object content)
        {
            window.Content = content;
        }

        public static void AttachClosedHandler(this Window window, EventHandler handler)
        {
            window.Closed += handler;
        }

        public static void DetachClosedHandler(this Window window, EventHandler handler)
        {
            window.Closed -= handler;
        }
    }
}

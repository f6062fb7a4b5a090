using System;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events
{
    /// <summary>
    /// Carries the add button that was clicked, so a popup can be placed at it.
    /// </summary>
    public class AddButtonClickEventArgs : EventArgs
    {
        public AddButtonClickEventArgs(FrameworkElement button)
        {
            Button = button;
        }

        public FrameworkElement Button { get; private set; }
    }
}

using System;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Common
{
    /// <summary>
    /// A dialog window as its callers see it.
    /// </summary>
    public interface IDialog
    {
        Window Owner { get; set; }

        object Tag { get; set; }

        event EventHandler Closed;

        bool? ShowDialog();

        void Open();
    }

    /// <summary>
    /// A non-modal window that hands back the result BaseWindowView.Close gives it.
    /// </summary>
    public interface IResultable
    {
        bool Result { get; set; }
    }
}

using System;
using System.Windows;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// A dialog as a window: its owner, content, title and modal show. Every dialog of this part
    /// is one (ActivityResolverClientScope derives from it).
    /// </summary>
    public interface IPopupWindow
    {
        Window Owner { get; set; }

        object Content { get; set; }

        object Title { get; set; }

        event EventHandler Closed;

        bool? ShowDialog();
    }
}

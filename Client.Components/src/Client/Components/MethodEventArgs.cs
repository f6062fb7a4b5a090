/*
 * Cast hard-casts an object to a WPF ContextMenu, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class MethodEventArgs
    {
        internal static ContextMenu Cast(object value)
        {
            return (ContextMenu)value;
        }
    }
}

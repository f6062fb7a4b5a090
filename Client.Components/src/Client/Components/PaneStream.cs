/*
 * Cast hard-casts an object to a WPF TextBlock, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class PaneStream
    {
        internal static TextBlock Cast(object value)
        {
            return (TextBlock)value;
        }
    }
}

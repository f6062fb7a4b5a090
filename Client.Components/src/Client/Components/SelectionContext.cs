/*
 * Cast hard-casts an object to a WPF Image control, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class SelectionContext
    {
        internal static Image Cast(object value)
        {
            return (Image)value;
        }
    }
}

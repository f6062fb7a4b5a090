/*
 * Cast hard-casts an object to a WPF Style, throwing InvalidCastException otherwise.
 */
using System.Windows;

namespace Client.Components
{
    internal sealed class SelectionStack
    {
        internal static Style Cast(object value)
        {
            return (Style)value;
        }
    }
}

/*
 * Cast hard-casts an object to a WPF Button, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class ViewScope
    {
        internal static Button Cast(object value)
        {
            return (Button)value;
        }
    }
}

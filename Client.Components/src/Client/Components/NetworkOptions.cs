/*
 * Cast hard-casts an object to a WPF Popup, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls.Primitives;

namespace Client.Components
{
    internal sealed class NetworkOptions
    {
        internal static Popup Cast(object value)
        {
            return (Popup)value;
        }
    }
}

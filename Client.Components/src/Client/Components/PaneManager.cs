/*
 * Cast hard-casts an object to a WPF Hyperlink, throwing InvalidCastException otherwise.
 */
using System.Windows.Documents;

namespace Client.Components
{
    internal sealed class PaneManager
    {
        internal static Hyperlink Cast(object value)
        {
            return (Hyperlink)value;
        }
    }
}

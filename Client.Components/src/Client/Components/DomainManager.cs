/*
 * Cast hard-casts an object to a WPF RadioButton, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class DomainManager
    {
        internal static RadioButton Cast(object value)
        {
            return (RadioButton)value;
        }
    }
}

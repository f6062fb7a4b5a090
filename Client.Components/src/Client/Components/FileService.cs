/*
 * Cast hard-casts an object to a WPF ComboBox, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class FileService
    {
        internal static ComboBox Cast(object value)
        {
            return (ComboBox)value;
        }
    }
}

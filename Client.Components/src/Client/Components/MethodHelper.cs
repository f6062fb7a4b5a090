/*
 * Cast hard-casts an object to a WPF Canvas, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class MethodHelper
    {
        internal static Canvas Cast(object value)
        {
            return (Canvas)value;
        }
    }
}

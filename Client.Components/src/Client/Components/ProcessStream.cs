/*
 * Cast hard-casts an object to a WPF Rectangle shape, throwing InvalidCastException otherwise.
 */
using System.Windows.Shapes;

namespace Client.Components
{
    internal sealed class ProcessStream
    {
        internal static Rectangle Cast(object value)
        {
            return (Rectangle)value;
        }
    }
}

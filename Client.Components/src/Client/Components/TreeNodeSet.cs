/*
 * Cast hard-casts an object to a WPF DrawingBrush, throwing InvalidCastException otherwise.
 */
using System.Windows.Media;

namespace Client.Components
{
    internal sealed class TreeNodeSet
    {
        internal static DrawingBrush Cast(object value)
        {
            return (DrawingBrush)value;
        }
    }
}

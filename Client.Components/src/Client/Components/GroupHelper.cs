/*
 * Cast hard-casts an object to a WPF Grid, throwing InvalidCastException otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class GroupHelper
    {
        internal static Grid Cast(object value)
        {
            return (Grid)value;
        }
    }
}

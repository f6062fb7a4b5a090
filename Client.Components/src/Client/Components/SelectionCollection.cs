/*
 * Cast returns the object as a WPF MenuItem, or null otherwise.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class SelectionCollection
    {
        internal static MenuItem Cast(object value)
        {
            return value as MenuItem;
        }
    }
}

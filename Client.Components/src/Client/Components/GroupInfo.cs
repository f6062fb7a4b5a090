/*
 * Cast returns the value as a ContentControl, so derived controls such as Button or Window match
 * too; anything else gives null.
 */
using System.Windows.Controls;

namespace Client.Components
{
    internal sealed class GroupInfo
    {
        internal static ContentControl Cast(object value)
        {
            return value as ContentControl;
        }
    }
}

/*
 * Cast hard-casts an object to a DevExpress TableView, throwing InvalidCastException otherwise.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class TreeNodeOptions
    {
        internal static TableView Cast(object value)
        {
            return (TableView)value;
        }
    }
}

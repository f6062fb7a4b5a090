/*
 * Cast hard-casts an object to a DevExpress GridControl; any other type throws
 * InvalidCastException.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class DockingPaneService
    {
        internal static GridControl Cast(object value)
        {
            return (GridControl)value;
        }
    }
}

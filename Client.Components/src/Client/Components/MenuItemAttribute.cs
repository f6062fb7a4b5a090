/*
 * Cast hard-casts an object to a DevExpress GridColumn, throwing InvalidCastException otherwise.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class MenuItemAttribute
    {
        internal static GridColumn Cast(object value)
        {
            return (GridColumn)value;
        }
    }
}

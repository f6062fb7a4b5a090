/*
 * Cast hard-casts an object to DxGridControl; a value of any other type throws
 * InvalidCastException.
 */
using GarsaVik.Client.LayoutControls.Tools.DxGrid;

namespace Client.Components
{
    internal sealed class NodeLoader
    {
        internal static DxGridControl Cast(object value)
        {
            return (DxGridControl)value;
        }
    }
}

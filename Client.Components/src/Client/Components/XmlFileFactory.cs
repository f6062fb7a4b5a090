/*
 * Cast converts an object to DxTableView with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.LayoutControls.Tools.DxGrid;

namespace Client.Components
{
    internal sealed class XmlFileFactory
    {
        internal static DxTableView Cast(object value)
        {
            return (DxTableView)value;
        }
    }
}

/*
 * Cast returns the object as a DevExpress GridControl, or null otherwise.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class OptionsLoader
    {
        internal static GridControl Cast(object value)
        {
            return value as GridControl;
        }
    }
}

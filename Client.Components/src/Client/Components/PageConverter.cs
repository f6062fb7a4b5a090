/*
 * Cast returns the object as a DevExpress GridThumb, or null otherwise.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class PageConverter
    {
        internal static GridThumb Cast(object value)
        {
            return value as GridThumb;
        }
    }
}

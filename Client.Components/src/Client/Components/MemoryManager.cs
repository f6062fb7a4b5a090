/*
 * Cast returns the object as a DevExpress GridRow, or null otherwise.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class MemoryManager
    {
        internal static GridRow Cast(object value)
        {
            return value as GridRow;
        }
    }
}

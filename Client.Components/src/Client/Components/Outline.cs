/*
 * CreateArray allocates a DevExpress GridSortInfo array of the given length, filled with default
 * values.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class Outline
    {
        internal static GridSortInfo[] CreateArray(int length)
        {
            return new GridSortInfo[length];
        }
    }
}

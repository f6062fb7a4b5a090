/*
 * FreeComponent hard-casts an object to a DevExpress ChartControl, throwing InvalidCastException
 * for any other type.
 */
using DevExpress.Xpf.Charts;

namespace Client.Components
{
    internal sealed class MemoryInfo
    {
        internal static ChartControl FreeComponent(object value)
        {
            return (ChartControl)value;
        }
    }
}

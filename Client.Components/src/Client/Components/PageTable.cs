/*
 * Cast hard-casts an object to the IChartView interface, throwing when it is not implemented.
 */
using GarsaVik.Client.ViewModel.Chart;

namespace Client.Components
{
    internal sealed class PageTable
    {
        internal static IChartView Cast(object value)
        {
            return (IChartView)value;
        }
    }
}

/*
 * Cast converts an object to ChartViewState with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.Chart;

namespace Client.Components
{
    internal sealed class PackageLayout
    {
        internal static ChartViewState Cast(object value)
        {
            return (ChartViewState)value;
        }
    }
}

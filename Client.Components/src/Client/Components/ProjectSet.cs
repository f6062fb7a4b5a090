/*
 * Cast converts an object to IManagementChartViewManager with a direct cast, throwing when it is
 * not implemented.
 */
using GarsaVik.Client.ViewModel.Chart;

namespace Client.Components
{
    internal sealed class ProjectSet
    {
        internal static IManagementChartViewManager Cast(object value)
        {
            return (IManagementChartViewManager)value;
        }
    }
}

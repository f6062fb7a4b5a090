/*
 * Cast returns the object as a ChartPreviewVm, or null when it is not one.
 */
using GarsaVik.Client.ViewModel.Chart;

namespace Client.Components
{
    internal sealed class ToolbarSettings
    {
        internal static ChartPreviewVm Cast(object value)
        {
            return value as ChartPreviewVm;
        }
    }
}

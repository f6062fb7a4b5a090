/*
 * Cast converts an object to ChartSavePreviewVm with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.ViewModel.Chart;

namespace Client.Components
{
    internal sealed class PluginInfo
    {
        internal static ChartSavePreviewVm Cast(object value)
        {
            return (ChartSavePreviewVm)value;
        }
    }
}

/*
 * Cast returns the object as a SignalVm, or null when it is not one.
 */
using GarsaVik.Client.ViewModel.Signals;

namespace Client.Components
{
    internal sealed class ProcessDesigner
    {
        internal static SignalVm Cast(object value)
        {
            return value as SignalVm;
        }
    }
}

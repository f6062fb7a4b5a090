/*
 * Cast returns the object as an InstrumentVm, or null when it is not one.
 */
using GarsaVik.Client.ViewModel.Market;

namespace Client.Components
{
    internal sealed class MenuOptions
    {
        internal static InstrumentVm Cast(object value)
        {
            return value as InstrumentVm;
        }
    }
}

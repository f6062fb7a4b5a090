/*
 * Cast returns the object as a BasePositionsViewModel, including derived types, or null when it is
 * not one.
 */
using GarsaVik.Client.ViewModel.Trade;

namespace Client.Components
{
    internal sealed class PcitureResolver
    {
        internal static BasePositionsViewModel Cast(object value)
        {
            return value as BasePositionsViewModel;
        }
    }
}

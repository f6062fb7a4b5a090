/*
 * Cast returns the object as a PositionViewModel, or null when it is not one.
 */
using GarsaVik.Client.ViewModel.Trade;

namespace Client.Components
{
    internal sealed class LineOptions
    {
        internal static PositionViewModel Cast(object value)
        {
            return value as PositionViewModel;
        }
    }
}

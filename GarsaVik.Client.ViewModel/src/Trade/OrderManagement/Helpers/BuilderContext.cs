using System;
using System.Collections.Generic;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers
{
    /// <summary>
    /// <see cref="LotIntervalHelper"/> under the names the order views call.
    /// </summary>
    internal static class BuilderContext
    {
        internal static IEnumerable<Tuple<decimal, decimal>> FreeComponent(decimal min, decimal max)
        {
            return LotIntervalHelper.GetIntervals(min, max);
        }

        internal static decimal ClearSymbol(Tuple<decimal, decimal> interval, decimal stepLotChange)
        {
            return LotIntervalHelper.GetIntervalStep(interval, stepLotChange);
        }

        internal static IEnumerable<decimal> FreeDatabase(Tuple<decimal, decimal> interval, decimal step)
        {
            return LotIntervalHelper.GetLots(interval, step);
        }
    }
}

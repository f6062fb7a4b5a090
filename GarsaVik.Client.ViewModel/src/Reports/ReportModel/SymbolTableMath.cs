/*
 * Groups positions by instrument and returns, for each instrument, its summed profit, its share of
 * the input count and its instrument id.
 */
namespace GarsaVik.Client.ViewModel.Reports.ReportModel
{
    using System.Collections.Generic;
    using System.Linq;
    using global::Model;
    using global::Model.Client;

    internal static class SymbolTableMath
    {
        public static IList<System.Tuple<decimal, double, System.Guid>> CalulateProfitAndPercent(IList<IPosition> mathClosedPositions, bool isIpamm)
        {
            var calculatedList = new List<System.Tuple<decimal, double, System.Guid>>();
            var grouppedItems = mathClosedPositions.GroupBy(p => ((IPositionBase)p).InstrumentId);
            foreach (var item in grouppedItems)
            {
                var count = item.Count();
                var profitSum = item.Sum(x => ((IPositionBase)x).Profit);

                // The share is relative to the whole input list. For example, 3 of 10 positions
                // gives 0.3. An empty list produces no groups, so there is no division by zero.
                var percent = (double)count / mathClosedPositions.Count;
                calculatedList.Add(System.Tuple.Create(profitSum, percent, item.Key));
            }

            return calculatedList;
        }
    }
}

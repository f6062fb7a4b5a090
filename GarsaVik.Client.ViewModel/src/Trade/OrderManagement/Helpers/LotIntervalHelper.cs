using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers
{
    /// <summary>
    /// The lots offered between the minimum and the maximum: the range is cut at the powers of ten,
    /// and each part is stepped by its own power of ten, but not finer than the account's lot step.
    /// For a minimum of 0.01 and a maximum of 5: 0.01 to 0.09, 0.1 to 0.9, then 1 to 4.
    /// </summary>
    public static class LotIntervalHelper
    {
        public static IEnumerable<Tuple<decimal, decimal>> GetIntervals(decimal min, decimal max)
        {
            var start = min;
            while (start < max && start > 0)
            {
                var end = Math.Min(PowerOfTen(start) * 10, max);
                yield return Tuple.Create(start, end);
                start = end;
            }
        }

        public static decimal GetIntervalStep(Tuple<decimal, decimal> interval, decimal stepLotChange)
        {
            return Math.Max(PowerOfTen(interval.Item1), stepLotChange);
        }

        public static IEnumerable<decimal> GetLots(Tuple<decimal, decimal> interval, decimal step)
        {
            for (var lot = interval.Item1; lot < interval.Item2; lot += step)
                yield return lot;
        }

        /// <summary>
        /// The number of digits of the integer part, 3 for 100.
        /// </summary>
        public static int GetIntegerPartScale(this decimal value)
        {
            return decimal.Truncate(Math.Abs(value)).ToString(CultureInfo.InvariantCulture).Length;
        }

        private static decimal PowerOfTen(decimal value)
        {
            decimal power = 1;
            while (power > value)
                power /= 10;
            while (power * 10 <= value)
                power *= 10;
            return power;
        }
    }
}

/*
 * Computes summary figures over closed history positions: average holding time, trade counts per
 * weekday of a range or divided by 20, and average profit of non-losing positions. The methods
 * keep no state, and each returns 0 for an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Reports
{
    public class TradingQualityCalculator
    {
        public TradingQualityCalculator()
        {
        }

        public double GetTimeHoldingAllPositions(ICollection<HistoryPosition> positionsList)
        {
            if (!positionsList.Any())
                return 0.0;

            var holdingAllPositions = new TimeSpan();

            foreach (var position in positionsList)
            {
                // Adds closed minus created time; positions held 2 h and 4 h give an average of
                // 3.0 hours.
                holdingAllPositions += new TimeSpan(position.DateClosed.Ticks - position.DateCreated.Ticks);
            }

            return holdingAllPositions.TotalHours / positionsList.Count;
        }

        public double GetTradeIntensity(ICollection<HistoryPosition> positionsList, DateTime startDate, DateTime currentDate)
        {
            if (positionsList.Count == 0)
                return 0.0;
            
            startDate = startDate.Date;
            // Widening both ends to whole days makes a single-day range last just under one day,
            // so Ceiling below gives 1.
            currentDate = currentDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999);
            
            var interval = (int)Math.Ceiling((currentDate - startDate).TotalDays);
            
            if (interval == 0)
            {
                return positionsList.Count;
            }

            // Walks each calendar day from startDate through currentDate and removes weekend days:
            // Monday to the following Sunday gives 7 - 2 = 5, so 10 positions yield 2.0.
            for (DateTime date = startDate; date.Date < currentDate.AddDays(1).Date; date = date.AddDays(1))
            {
                    if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                        interval--;
            }

            // A range made only of weekend days, such as Saturday to Sunday, drops to 0 and
            // returns the plain count.
            if (interval <= 0)
            {
                return positionsList.Count;
            }

            return (double)positionsList.Count / interval;
        }

        public double GetTradeIntensity(ICollection<HistoryPosition> positionsList)
        {
            if (positionsList.Count == 0)
                return 0.0;

            // For example, 10 positions give 0.5.
            return (double)positionsList.Count / 20;
        }

        public double GetTradingProfitability(ICollection<HistoryPosition> positionsList)
        {
            int profitablePositions = 0;
            decimal profitPositions = 0;

            foreach (var position in positionsList)
            {
                // Zero-profit positions are counted too: profits 30, 0 and -10 give (30 + 0) / 2 =
                // 15.
                if (position.Profit >= 0)
                {
                    profitPositions += position.Profit;
                    profitablePositions ++;
                }
            }

            if (profitablePositions == 0)
                return 0.0;

            return (double)profitPositions / profitablePositions;
        }
    }
}

/*
 * Computes the start of the IPamm4Weeks window, which ends at the last millisecond of today.
 */
using System;

namespace GarsaVik.Client.ViewModel.Trade
{
    public static class DatePeriodExt
    {
        private static DateTime GetFullTimeTillEndOfDay(DateTime initialTime)
        {
            // Date drops the time part, and the additions then give 23:59:59.999 of the same day.
            var midnightDate = initialTime.Date;
            var endOfDayDate = midnightDate
                              .AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999);
            return endOfDayDate;
        }

        public static DateTime GetIpamm4WeeksDateStart(this DatePeriod period)
        {
            // Any other period gets the current moment rather than a window start.
            if (period != DatePeriod.IPamm4Weeks)
                return DateTime.Now;

            var endDay = GetFullTimeTillEndOfDay(DateTime.Today);
            // Going back 28 days and adding 1 ms lands on midnight of the day 27 days before
            // today, so the window covers 28 calendar days including today.
            var startDay = endDay.AddDays(-28).AddMilliseconds(1);
            // The span is 27 days and 23:59:59.999, so Days yields 27.
            var count = (endDay - startDay).Days;
            
            if (count > 28)
                throw new ArgumentException(
                    string.Format("Incorrect iPA period days count:{0}. Epected count: {1}", count, 28)
                    );

            return startDay;
        }
    }
}

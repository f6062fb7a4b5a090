/*
 * Converts chart times to integer bar indices and back for a given Period. Weekend days produce no
 * bars: only five trading days count in each week. Month and week periods use calendar arithmetic.
 * Shorter periods count trading seconds from Period.BaseTime, which drops two days per whole week,
 * and divide by the period length. IndexToDateTime adds those days back, and the Transform methods
 * convert between periods by way of a DateTime.
 */
using System;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Model.Client.Chart
{
    public static class TimeConverter
    {
        public const Int32 WeekDays = 7;
        public const Int32 WeekendDays = 2;
        public const Int32 SecondsInADay = 24*60*60;
        public const Int32 FridayLastTradeHourUtc = 21;

        public static Int32 DateTimeToIndex(DateTime dateTime, Period period, out Boolean isWeekend)
        {
            var time = dateTime;
            // Times before BaseTime are clamped, so they get the same index as BaseTime itself.
            if (time < Period.BaseTime)
                time = Period.BaseTime;
            isWeekend = false;


            // for months more simple procesing
            if (period.Type == PeriodType.Month)
                return (time.Year - 2001)*12 + time.Month - 1;

            // Period length in seconds, taken as the span of the first period after BaseTime.
            var periodSeconds =
                (int) (period.NextTime(Period.BaseTime) - Period.BaseTime).TotalSeconds;
            var timeSpan = time - Period.BaseTime;

            var weeks = (Int32) Math.Truncate(timeSpan.TotalDays/WeekDays);

            if (period.Type == PeriodType.Week)
                return weeks/period.Count;

            //На выходных столько баров как если бы торги шли!
            if (timeSpan.TotalDays%WeekDays >= (WeekDays - WeekendDays))
            {
                isWeekend = true;
                return (weeks + 1)*(WeekDays - WeekendDays)*SecondsInADay/periodSeconds - 1;
            }

            // Subtracts two days per whole week to leave trading seconds. Eight days after
            // BaseTime at one hour gives (691200 - 172800)/3600 = 144.
            var result = ((Int32) timeSpan.TotalSeconds - weeks*WeekendDays*SecondsInADay)/periodSeconds;

            return result > 0 ? result : 0;
        }

        public static Int32 DateTimeToIndex(DateTime dateTime, Period period)
        {
            Boolean foo;
            return DateTimeToIndex(dateTime, period, out foo);
        }

        public static DateTime IndexToDateTime(Int32 index, Period period)
        {
            if (period.Type == PeriodType.Month) return Period.BaseTime.AddMonths(index);
            if (period.Type == PeriodType.Week) return Period.BaseTime.AddDays(index*WeekDays*period.Count);

            var periodSeconds =
                (int) (period.NextTime(Period.BaseTime) - Period.BaseTime).TotalSeconds;

            // Counts the complete five-trading-day blocks covered by the index, computing
            // periodSeconds*index in Int64, and adds two weekend days back for each block. Index
            // 144 at one hour gives 518400/86400/5 = 1, so the result is BaseTime plus eight days,
            // the inverse of the example above.
            var index1 = (Int64) periodSeconds*index/SecondsInADay/(WeekDays - WeekendDays);

            return Period.BaseTime + TimeSpan.FromSeconds(periodSeconds*index) + TimeSpan.FromDays(index1*WeekendDays);
        }

        public static IndexRange TransformRange(IndexRange range, Period period, Period targetPeriod)
        {
            // Equal periods return the range untouched, skipping the round trip through DateTime.
            if (period == targetPeriod) return range;
            var from = DateTimeToIndex(IndexToDateTime(range.From, period), targetPeriod);
            var to = DateTimeToIndex(IndexToDateTime(range.To, period), targetPeriod);
            return new IndexRange(from, to);
        }

        public static Int32 TransformIndex(Int32 index, Period period, Period targetPeriod)
        {
            return DateTimeToIndex(IndexToDateTime(index, period), targetPeriod);
        }

        public static DateTime CutWeekend(Period period, DateTime time)
        {
            if (period.Type == PeriodType.Week || period.Type == PeriodType.Month)
                return time;

            // Saturday and Sunday go back to that week's Friday 21:00, and a Friday at or after
            // 21:00 is cut to exactly 21:00. So Sunday 10:30 becomes Friday 21:00.
            switch (time.DayOfWeek)
            {
                case DayOfWeek.Saturday:
                    time = time.Date.AddDays(-1).AddHours(FridayLastTradeHourUtc); // Last friday trade hour
                    break;
                case DayOfWeek.Sunday:
                    time = time.Date.AddDays(-2).AddHours(FridayLastTradeHourUtc);
                    break;
                case DayOfWeek.Friday:
                    if(time.Hour >= FridayLastTradeHourUtc)
                        time = time.Date.AddHours(FridayLastTradeHourUtc);
                    break;
            }

            return time;
        }

        /// <summary>
        /// Определяет является ли время субботой или воскресеньем.
        /// В качестве базового периода (бара) всегда используется 1 минута.
        /// </summary>
        public static Boolean IsWeekend(DateTime time)
        {
            // Also true for Friday after 21:00, since CutWeekend moves those times. Friday at
            // exactly 21:00:00 is unchanged and so is not a weekend.
            return time != CutWeekend(Period.M1, time);
        }
    }
}

using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;

namespace Client.Chart
{
    /// <summary>
    /// Bar index, time and axis position conversions in the call form the chart renderers use.
    /// </summary>
    internal static class ChartTimeExtensions
    {
        internal static DateTime IndexToDateTime(this int index, Period period)
        {
            return TimeConverter.IndexToDateTime(index, period);
        }

        /// <summary>
        /// The position of the time on the X axis.
        /// </summary>
        internal static double ConvertToNumber(this DateTime time, PeriodType periodType)
        {
            return ChartScaleConverter.PublishProject(time, periodType);
        }
    }
}

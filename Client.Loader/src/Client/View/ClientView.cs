using System.Collections.Generic;
using System.Linq;
using Client.Contracts;
using GarsaVik.Model.Client.MarketData;
using Model;

namespace Client.View
{
    public static class ResourceTokenClientScope
    {
        /// <summary>
        /// The time frames a chart view manager starts with: one of each base period type, all
        /// shown.
        /// </summary>
        public static IEnumerable<ChartTimeFrame> FreeDatabase()
        {
            return Period.GetBaseTypes().Select(type => new ChartTimeFrame(new Period(type).ToString(), true)).ToArray();
        }
    }
}

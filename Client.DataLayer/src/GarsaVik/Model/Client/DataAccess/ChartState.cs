using System;
using System.Runtime.Serialization;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// A saved chart: instrument, period, price type, name and indicators.
    /// </summary>
    [DataContract]
    public struct ChartState
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid InstrumentId { get; set; }

        [DataMember]
        public PeriodType PeriodType { get; set; }

        [DataMember]
        public int PeriodCount { get; set; }

        [DataMember]
        public PriceType PriceType { get; set; }

        [DataMember]
        public IndicatorState[] Indicators { get; set; }

        [DataMember]
        public string[] Tools { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}

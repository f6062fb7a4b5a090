using System;
using GarsaVik.Model.Client.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The server changed the bars of an instrument and period between two times.
    /// </summary>
    public sealed class BarChange
    {
        public BarChange(Guid instrumentId, long timestamp, DateTime dateMin, DateTime dateMax, PeriodType period)
        {
            InstrumentId = instrumentId;
            Timestamp = timestamp;
            DateMin = dateMin;
            DateMax = dateMax;
            Period = period;
        }

        public Guid InstrumentId { get; }

        public long Timestamp { get; }

        public DateTime DateMin { get; }

        public DateTime DateMax { get; }

        public PeriodType Period { get; }
    }
}

using System;
using System.Diagnostics;
using GarsaVik.Model.MarketData;

namespace Model
{
    /// <summary>
    /// <see cref="PriceType" /> indicates, to what type of currency rate belongs (e.g bid, ask)
    /// </summary>
    [DebuggerDisplay("{Time} {Type} {Price}")]
    public sealed class Tick : IValueObject
    {
        /// <summary>
        /// Immutable price tick: every property is set once here.
        /// </summary>
        public Tick(Guid instrumentId, DateTime time, PriceType type, double price, double volume)
        {
            InstrumentId = instrumentId;
            Time = time;
            Type = type;
            Volume = volume;
            Price = price;
        }

        public Guid InstrumentId { get; private set; }

        /// <summary>
        /// Time of receipt of price messages
        /// </summary>
        public DateTime Time { get; private set; }

        public PriceType Type { get; private set; }

        public double Price { get; private set; }

        /// <summary>
        /// For the initial ticks built in Instrument this holds the rate argument,
        /// which defaults to 1.
        /// </summary>
        public double Volume { get; private set; }
    }
}

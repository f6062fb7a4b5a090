/*
 * Serializable copy of a tick's instrument, time, price type, price and volume, sent in arrays
 * over the quotes pipe and turned back into ticks by ToQuote.
 */
using System;
using GarsaVik.Model.MarketData;

namespace GarsaVik.Client.Components.Tools {
    [Serializable]
    public class QuoteDTO {
        public Guid InstrumentId;
        public DateTime Time;
        public PriceType Type;
        public double Price;
        public double Volume;

        public QuoteDTO(global::Model.Tick q) {
            InstrumentId = q.InstrumentId;
            Time = q.Time;
            Type = q.Type;
            Price = q.Price;
            Volume = q.Volume;
        }
    }
}

using System;

namespace Model.Client
{
    /// <summary>
    /// An instrument of the trade account.
    /// </summary>
    public sealed class ClientInstrument : Instrument
    {
        public ClientInstrument(Guid id, string name, Currency baseCurrency, Currency counterCurrency,
            int priceScale, int lotPrecision, string description, int digits, IEventManager provider,
            double? ask = null, double? bid = null, double rate = 1, DateTime? serverDateTime = null, bool enabled = true, bool isActive = true)
            : base(id, name, baseCurrency, counterCurrency, priceScale, lotPrecision, description, digits, provider, ask, bid, rate, serverDateTime, enabled, isActive)
        {
        }

        /// <summary>
        /// Nothing more to do on a tick: the base has recomputed the margins and profits.
        /// </summary>
        protected override void EditDisk(Tick newTick, Tick oldAsk = null, Tick oldBid = null)
        {
        }
    }
}

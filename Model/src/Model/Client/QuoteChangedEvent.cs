namespace Model.Client
{
    /// <summary>
    /// A new bid or ask of an instrument, published on the instrument's channel.
    /// </summary>
    public sealed class QuoteChangedEvent<TInstrument> : DomainEvent
    {
        public QuoteChangedEvent(TInstrument instrument, Tick quote)
        {
            Instrument = instrument;
            Quote = quote;
        }

        public TInstrument Instrument { get; private set; }

        public Tick Quote { get; private set; }
    }
}

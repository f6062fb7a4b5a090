using GarsaVik.Model.Client.MarketData;

namespace Model.Client
{
    /// <summary>
    /// Bars of a chart's instrument are needed in Range but not yet subscribed; the chart shows
    /// progress until they arrive.
    /// </summary>
    public sealed class InstrumentSubscriptionNeededMessage : DomainEvent
    {
        public InstrumentSubscriptionNeededMessage(IndexRange range)
        {
            Range = range;
        }

        public IndexRange Range { get; private set; }
    }
}

using GarsaVik.Model.Client.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The loaded bar range of a chart changed from OldRange to NewRange.
    /// </summary>
    public sealed class BarRangeChangedEvent : DomainEvent
    {
        public BarRangeChangedEvent(IndexRange oldRange, IndexRange newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        public IndexRange OldRange { get; private set; }

        public IndexRange NewRange { get; private set; }
    }
}

using System;

namespace Model.Client
{
    /// <summary>
    /// A chart of the instrument InstrumentId is asked for.
    /// </summary>
    public sealed class InstrumentActivateEvent : DomainEvent
    {
        public InstrumentActivateEvent(Guid instrumentId)
        {
            InstrumentId = instrumentId;
        }

        public Guid InstrumentId { get; private set; }
    }
}

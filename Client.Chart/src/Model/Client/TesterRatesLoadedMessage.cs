using System;

namespace Model.Client
{
    /// <summary>
    /// The tester loaded the rates of the instrument InstrumentId.
    /// </summary>
    public sealed class TesterRatesLoadedMessage : DomainEvent
    {
        public TesterRatesLoadedMessage(Guid instrumentId)
        {
            InstrumentId = instrumentId;
        }

        public readonly Guid InstrumentId;
    }
}

using System;

namespace Model.Client
{
    /// <summary>
    /// The tester loaded the rates of the instrument firstLock.
    /// </summary>
    public sealed class TesterRatesLoadedMessage : DomainEvent
    {
        public TesterRatesLoadedMessage(Guid instrumentId)
        {
            firstLock = instrumentId;
        }

        public readonly Guid firstLock;
    }
}

using System;
using Model;
using Model.Client;

namespace GarsaVik.Model.Client.Signals
{
    /// <summary>
    /// A signal was created (or replaced an edited one).
    /// </summary>
    public sealed class SignalCreatedEvent : DomainEvent
    {
        public SignalCreatedEvent(Signal signal)
        {
            Signal = signal;
        }

        public Signal Signal { get; private set; }
    }

    /// <summary>
    /// A signal was removed.
    /// </summary>
    public sealed class SignalRemovedEvent : DomainEvent
    {
        public SignalRemovedEvent(Guid signalId)
        {
            SignalId = signalId;
        }

        public Guid SignalId { get; private set; }
    }

    /// <summary>
    /// A signal is being set up: its editor is to come forward.
    /// </summary>
    public sealed class SignalSetupEvent : DomainEvent
    {
    }
}

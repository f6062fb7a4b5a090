using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Client.Trade.Events;

namespace Model.Client
{
    /// <summary>
    /// A position of the trade account was modified, published on the account's channel.
    /// </summary>
    public sealed class PositionUpdatedEvent : DomainEvent
    {
        public PositionUpdatedEvent(ClientPosition position, ModificationType type, ModificationSource source = ModificationSource.User)
        {
            Position = position;
            Type = type;
            Source = source;
        }

        public ClientPosition Position { get; private set; }

        public ModificationType Type { get; private set; }

        public ModificationSource Source { get; private set; }
    }
}

using System;
using GarsaVik.Model.Client.Trade;

namespace Model.Client
{
    /// <summary>
    /// A position of the trade account changed on the server.
    /// </summary>
    public sealed class ServerPositionChangedEvent : DomainEvent, IAccountChannelMessage
    {
        public ServerPositionChangedEvent(Guid accountId, Guid positionId, byte[] timestamp, ModificationType type)
        {
            AccountId = accountId;
            PositionId = positionId;
            Timestamp = timestamp;
            Type = type;
        }

        public Guid AccountId { get; }

        public Guid PositionId { get; }

        public byte[] Timestamp { get; }

        public ModificationType Type { get; }
    }
}

using System;
using GarsaVik.Model.Client.Login.Enums;

namespace Model.Client
{
    /// <summary>
    /// The connection of an account to the server failed; a null error means the account was not
    /// found.
    /// </summary>
    public sealed class ConnectionErrorEvent : DomainEvent
    {
        public ConnectionErrorEvent(Guid accountId, AggregateException error, ConnectionStatus status)
        {
            firstVersion = accountId;
            nameInitialized = error;
            variableCount = status;
        }

        public readonly Guid firstVersion;
        public readonly AggregateException nameInitialized;
        public readonly ConnectionStatus variableCount;
    }
}

using GarsaVik.Model.Client.Login.Enums;

namespace Model.Client
{
    /// <summary>
    /// The connection status changed.
    /// </summary>
    public sealed class ConnectionStatusChanged : DomainEvent, IAccountChannelMessage
    {
        public ConnectionStatusChanged(ConnectionStatus status)
        {
            variableCount = status;
        }

        public readonly ConnectionStatus variableCount;

        /// <summary>
        /// <see cref="variableCount"/> under the names the callers use.
        /// </summary>
        public ConnectionStatus ConnectionStatus => variableCount;

        public ConnectionStatus Status => variableCount;
    }
}

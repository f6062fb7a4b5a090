namespace Model.Client
{
    /// <summary>
    /// The trade account is no longer found on the server.
    /// </summary>
    public sealed class ConnectionTreeFunctionType : DomainEvent, IAccountChannelMessage
    {
        public ConnectionTreeFunctionType(System.Guid accountId)
        {
            AccountId = accountId;
        }

        public System.Guid AccountId { get; private set; }
    }
}

namespace Model.Client
{
    /// <summary>
    /// The connection of the trade account was lost.
    /// </summary>
    public sealed class AccountLoggedOutEvent : DomainEvent, IAccountChannelMessage
    {
        public AccountLoggedOutEvent(System.Guid accountId)
        {
            AccountId = accountId;
        }

        public System.Guid AccountId { get; private set; }
    }
}

namespace Model.Client
{
    /// <summary>
    /// The trade processor logged in to a trade account (at first or again after a reconnect); Account is the account, IsReconnect tells whether its instruments are already loaded.
    /// </summary>
    public sealed class AccountLoggedInEvent : DomainEvent
    {
        public AccountLoggedInEvent(TradeAccount account, bool isReconnect)
        {
            Account = account;
            IsReconnect = isReconnect;
        }

        public readonly TradeAccount Account;

        public readonly bool IsReconnect;
    }
}

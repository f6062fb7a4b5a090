namespace Model.Client
{
    /// <summary>
    /// A trade account was logged in, at first or by the reconnect loop.
    /// </summary>
    public sealed class AccountLoggedInNotification : DomainEvent, IAccountChannelMessage
    {
        public AccountLoggedInNotification(TradeAccount account, bool isReconnect)
        {
            Account = account;
            IsReconnect = isReconnect;
        }

        public TradeAccount Account { get; private set; }

        public bool IsReconnect { get; private set; }
    }
}

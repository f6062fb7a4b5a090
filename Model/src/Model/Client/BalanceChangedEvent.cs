namespace Model.Client
{
    /// <summary>
    /// The balance of the trade account changed.
    /// </summary>
    public sealed class BalanceChangedEvent : DomainEvent, IAccountChannelMessage
    {
        public BalanceChangedEvent(decimal balance)
        {
            Balance = balance;
        }

        public decimal Balance { get; private set; }

        /// <summary>
        /// <see cref="Balance"/> under the name the callers use.
        /// </summary>
        public decimal PublishBookmark => Balance;
    }
}

namespace Model.Client
{
    /// <summary>
    /// The client trade processor: the trade account logged in to and the state of its session.
    /// </summary>
    public interface IClientTradeProcessor
    {
        TradeAccount Current { get; }

        /// <summary>
        /// Whether a trade account is logged in to.
        /// </summary>
        bool HasCurrentAccount { get; }

        bool IsLoggedIn { get; }

        bool IsConnected { get; }

        /// <summary>
        /// Whether the current account is an IPamm one (IsIPammAccount under its other name).
        /// </summary>
        bool QuoteEditor { get; }

        bool IsIPammAccount { get; }

        /// <summary>
        /// The user's settings.
        /// </summary>
        IUserSettingsRepository UserSettings { get; }

        /// <summary>
        /// Logs in to the trade account of this id.
        /// </summary>
        System.Threading.Tasks.Task<TradeAccount> LoginToTradeAccount(System.Guid accountId);
    }
}

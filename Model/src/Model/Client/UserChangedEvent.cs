using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// The user logged in: carries the user's name and the user's trade accounts.
    /// </summary>
    public sealed class UserChangedEvent : DomainEvent
    {
        public UserChangedEvent(string userName, IEnumerable<UserTradeAccount> accounts = null)
        {
            rootLog = userName;
            sessionID = accounts;
        }

        public readonly string rootLog;

        public readonly IEnumerable<UserTradeAccount> sessionID;
    }
}

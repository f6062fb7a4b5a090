using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// Entries of the money transfer log were loaded or modified; IsLoaded tells that the request is complete.
    /// </summary>
    public sealed class MoneyTransferLogsModifiedEvent : DomainEvent
    {
        public MoneyTransferLogsModifiedEvent(IEnumerable<MoneyTransferLog> moneyTransferLogs, bool isLoaded)
        {
            MoneyTransferLogs = moneyTransferLogs;
            IsLoaded = isLoaded;
        }

        public IEnumerable<MoneyTransferLog> MoneyTransferLogs { get; private set; }

        public bool IsLoaded { get; private set; }
    }
}

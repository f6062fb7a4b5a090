/*
 * Serializable transfer entry for an account: a time, a description, a decimal amount and balance,
 * an integer type and number, and a timestamp that may be null.
 */
using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    [Serializable]
    internal sealed class MoneyTransferLogDTO
    {
        public Guid AccountId { get; set; }

        public DateTime Time { get; set; }

        public String Description { get; set; }

        public Decimal Amount { get; set; }

        public int Type { get; set; }

        public Decimal Balance { get; set; }

        public int Number { get; set; }

        public long? Timestamp { get; set; }
    }
}

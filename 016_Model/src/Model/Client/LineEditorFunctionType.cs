using System;
using GarsaVik.Model.Client.Trade;

namespace Model.Client
{
    /// <summary>
    /// An entry of the money transfer log.
    /// </summary>
    public sealed class LineEditorFunctionType : DomainServiceFunctionType
    {
        public LineEditorFunctionType(DateTime time, string description, decimal amount, MoneyTransactionType type, decimal balance, int number)
        {
            Time = time;
            Description = description;
            Amount = amount;
            Type = type;
            Balance = balance;
            Number = number;
        }

        public DateTime Time { get; }

        public string Description { get; }

        public decimal Amount { get; }

        public MoneyTransactionType Type { get; }

        public decimal Balance { get; }

        public int Number { get; }

        public byte[] Timestamp { get; set; }
    }
}

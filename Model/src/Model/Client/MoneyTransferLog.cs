using System;
using GarsaVik.Model.Client.Trade;

namespace Model.Client
{
    /// <summary>
    /// An entry of the money transfer log.
    /// </summary>
    public sealed class MoneyTransferLog : DomainServiceFunctionType, IHistoryRecord
    {
        public MoneyTransferLog(DateTime time, string description, decimal amount, MoneyTransactionType type, decimal balance, int number)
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

        /// <summary>
        /// The amount, read as the result of the history record.
        /// </summary>
        public decimal Profit => Amount;

        // As a record of the trade history the entry has no instrument, prices, lots or costs; its
        // dates are its time and its comment is its description.
        Guid IOrder.ID => Guid.Empty;

        string IOrder.PartiallyNumber => null;

        Guid IOrder.InstrumentId => Guid.Empty;

        GarsaVik.Model.Trade.ExecutionRule IOrder.ExecutionRule => default(GarsaVik.Model.Trade.ExecutionRule);

        DateTime IOrder.DateCreated => Time;

        DateTime IOrder.DateClosed => Time;

        decimal IOrder.Lots => 0;

        string IOrder.Comment => Description;

        double IOrder.OpenPrice => 0;

        decimal IOrder.Margin { get { return 0; } set { } }

        double IOrder.StopLoss => 0;

        double IOrder.TakeProfit => 0;

        int IOrder.Pips => 0;

        Guid? IOrder.StrategyId => null;

        double? IHistoryRecord.ClosePrice => null;

        decimal IHistoryRecord.FullCommission => 0;

        decimal IHistoryRecord.FullOvernight => 0;

        decimal IHistoryRecord.Comission => 0;
    }
}

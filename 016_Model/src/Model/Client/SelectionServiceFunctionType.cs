using System;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// A price alert of the user: when the instrument's price meets the condition, the alert fires.
    /// </summary>
    public abstract class SelectionServiceFunctionType
    {
        protected SelectionServiceFunctionType(Guid id, Guid accountId, Guid instrumentId, SignalCondition condition, decimal price, DateTime serverTime)
        {
            Id = id;
            AccountId = accountId;
            InstrumentId = instrumentId;
            Condition = condition;
            Price = price;
            ServerTime = serverTime;
        }

        public Guid Id { get; }

        public Guid AccountId { get; }

        public Guid InstrumentId { get; }

        public SignalCondition Condition { get; }

        public decimal Price { get; }

        public DateTime ServerTime { get; }
    }
}

using System;

namespace Model.Client
{
    /// <summary>
    /// Trade conditions of one instrument of the trade account.
    /// </summary>
    public sealed class InstrumentTradeConditions : TradeConditions
    {
        private readonly Instrument symbol;

        public InstrumentTradeConditions(Guid id, decimal comission, decimal longPositionSwap, decimal shortPositionSwap, decimal maxAggregatedLot,
            int maxPendingOrders, int maxOpenPositions, IEventManager settings, Instrument symbol)
            : base(id, comission, longPositionSwap, shortPositionSwap, maxAggregatedLot, maxPendingOrders, maxOpenPositions, settings)
        {
            this.symbol = symbol;
        }

        public override Instrument Instrument
        {
            get { return symbol; }
        }
    }
}

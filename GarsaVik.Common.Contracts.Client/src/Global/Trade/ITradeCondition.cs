/*
 * Settable trading settings per instrument: commission, integer spread, lot minimum, maximum and
 * step, long and short swaps, and an order cap.
 */
using System;

namespace GarsaVik.Common.Contracts.Client.Global.Trade
{
    public interface ITradeCondition:IDbEntity
    {
        Guid InstrumentID { get; set; }
        decimal Comission { get; set; }
        int Spread { get; set; }
        decimal MinLot { get; set; }
        decimal MaxLot { get; set; }
        decimal LotStep { get; set; }
        decimal LongPositionSwap { get; set; }
        decimal ShortPositionSwap { get; set; }
        int MaxOrders { get; set; }
    }
}

/*
 * Read-only view of one trading position: its ids, ExecutionRule, size, times, stops, prices,
 * costs, state and results, plus the close orders it returns as an array. Nothing here lets a
 * caller change a position.
 */
using System;
using GarsaVik.Model;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
namespace GarsaVik.Model.Programming.TradeSystems
{
    public interface IPosition
    {
        Guid Id { get; }
        Guid InstrumentId { get; }
        ExecutionRule Type { get; }

        int Number { get; }
        decimal Lots { get; }

        DateTime OpenTime { get; }
        /// <summary>
        /// CloseTime and ExpireTime are nullable, so callers must check HasValue before reading
        /// them.
        /// </summary>
        DateTime? CloseTime { get; }
        DateTime? ExpireTime { get; }

        double? StopLoss { get; }
        double? TakeProfit { get; }

        double OpenPrice { get; }
        double? ClosePrice { get; }

        string Comment { get; }
        int? MagicNumber { get; }

        decimal Margin { get; }
        decimal Comission { get; }
        decimal Swap { get; }

        PositionState State { get; }

        int Pips { get; }
        decimal PipValue { get;  }
        decimal Profit { get; }

        GarsaVik.Model.Programming.TradeSystems.CloseOrder[] GetCloseOrders();
    }
}

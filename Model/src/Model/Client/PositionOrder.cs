using System;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// An order of a position.
    /// </summary>
    public sealed class PositionOrder : OrderDetails
    {
        public PositionOrder(Guid id, Guid positionId, ExecutionRule type, DateTime created, decimal askedLots, double askedPrice,
            DateTime? expiresAt, int deviation, string comment, Guid? strategyId, Guid? strategySessionId, DateTime? dateExecuted,
            decimal? executionLots, double? executionPrice, OrderState state, decimal? comission, OrderCloseReason closeReason,
            TradeServerErrorCode errorCode, decimal? swap, decimal? tradeResult)
            : base(id, positionId, type, created, askedLots, askedPrice, expiresAt, deviation, comment, strategyId, strategySessionId, dateExecuted,
                executionLots, executionPrice, state, comission, closeReason, errorCode, swap, tradeResult)
        {
        }
    }
}

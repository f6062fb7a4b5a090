using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// The market service: opens, modifies, closes and cancels positions.
    /// </summary>
    public interface IMarketService
    {
        Task<ClientPosition> OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation, double? stopLoss,
            double? takeProfit, string comment, int? stopLossPip, int? takeProfitPip, int? magicNumber = null, Guid? strategyId = null, Guid? strategySessionId = null);

        Task<ClientPosition> OpenPendingPosition(Guid instrumentId, ExecutionRule rule, decimal lots, double price, int deviation, DateTime? expiresAt,
            double? stopLoss, double? takeProfit, string comment, int? positionStopLossPip, int? positionTakeProfitPip, int? magicNumber = null,
            Guid? strategyId = null, Guid? strategySessionId = null);

        Task<ClientPosition> ModifyMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment, Guid? strategyId = null,
            Guid? strategySessionId = null);

        Task<ClientPosition> ModifyPendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt, double? stopLoss,
            double? takeProfit, string comment, Guid? strategyId = null, Guid? strategySessionId = null);

        Task<Tuple<ClientPosition, bool>> CloseMarketPositionExContainsAny(Guid positionId, decimal lots, double price, int deviation, string comment,
            long positionTimestamp, Guid? strategyId = null, Guid? strategySessionId = null);

        CancellableTask<ClosePositionResult[]> ClosePositions(Guid[] positionsId, PositionCloseFilter closeFilter, string comment,
            Guid? strategyId = null, Guid? strategySessionId = null);

        Task<Tuple<ClientPosition, bool>> CancelPendingPositionExContainsAny(Guid positionId, long positionTimestamp, Guid? strategyId = null,
            Guid? strategySessionId = null);

        Task<decimal> GetComissionForOneLot(Guid instrumentId);

        Task<List<Tuple<Guid, DateTime, DateTime?, int>>> GetIpammHistoryStoploss(Guid instrumentId, DateTime from, DateTime to);
    }
}

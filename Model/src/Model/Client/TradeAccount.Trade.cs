using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Client.Trade.Events;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// What the trade views ask of the trade account: its category under the name they use, its
    /// equity, its instruments and their conditions, the trailing stops of its positions, the
    /// trade requests, which go to its market service, and the changes of its positions and balance
    /// that the server reports while it is logged in.
    /// </summary>
    public abstract partial class TradeAccount
    {
        private readonly Dictionary<Guid, int> trailingStops = new Dictionary<Guid, int>();
        private Task following = Task.CompletedTask;

        public AccountCategory Category => Type;

        /// <summary>
        /// The date the account was opened; only an IPamm account knows it.
        /// </summary>
        public virtual DateTime DateCreation => DateTime.MinValue;

        /// <summary>
        /// The balance with the current result of the open positions.
        /// </summary>
        public decimal Equity => Balance + OpenPositions.Where(p => p.IsOpened()).Sum(p => p.Total);

        /// <summary>
        /// The margin of the open positions, what is left of the equity, and the equity as a
        /// percentage of the margin.
        /// </summary>
        public decimal Margin => OpenPositions.Where(p => p.IsOpened()).Sum(p => p.Margin);

        public decimal FreeMargin => Equity - Margin;

        public decimal MarginLevel => Margin == 0 ? 0 : Equity / Margin * 100;

        /// <summary>
        /// The trade conditions of the account's instruments, by instrument.
        /// </summary>
        public IReadOnlyDictionary<Guid, InstrumentTradeConditions> TradeConditionsByInstrument => Levels.ToDictionary(l => l.Id);

        /// <summary>
        /// The account's instruments, by id.
        /// </summary>
        public IReadOnlyDictionary<Guid, Instrument> TestPartition => Levels.ToDictionary(l => l.Id, l => l.Instrument);

        /// <summary>
        /// The account that stands for no account.
        /// </summary>
        public bool IsNone() => Id == Guid.Empty;

        /// <summary>
        /// The trailing stop of a position in pips, -1 when it has none.
        /// </summary>
        public int GetTrailingStop(Guid positionId)
        {
            int value;
            return trailingStops.TryGetValue(positionId, out value) ? value : -1;
        }

        public void SetTrailingStop(Guid positionId, int trailingStop)
        {
            trailingStops[positionId] = trailingStop;
        }

        public void RemoveTrailingStop(Guid positionId)
        {
            trailingStops.Remove(positionId);
        }

        public void RemovePosition(ClientPosition position)
        {
            OpenPositions.Remove(position);
        }

        /// <summary>
        /// Records a change of one of the positions and announces it on the account's channel: an
        /// added position is kept (in place of one with its id), a modified one takes the place of
        /// the one kept, a closed or canceled one is taken out, and a closed one joins the history.
        /// </summary>
        public void ApplyPositionChange(ClientPosition position, ModificationType type, ModificationSource source)
        {
            var index = OpenPositions.FindIndex(p => p.Id == position.Id);
            switch (type)
            {
                case ModificationType.Added:
                case ModificationType.AddedFromActive:
                case ModificationType.Opened:
                case ModificationType.PendingCreated:
                    if (index < 0)
                        OpenPositions.Add(position);
                    else
                        OpenPositions[index] = position;
                    break;
                case ModificationType.Closed:
                case ModificationType.Canceled:
                case ModificationType.DeletedFromActive:
                    if (index >= 0)
                        OpenPositions.RemoveAt(index);
                    if (type == ModificationType.Closed)
                        HistoryProcessor.Add(new HistoryPositionRecord(position));
                    break;
                default:
                    if (index >= 0)
                        OpenPositions[index] = position;
                    break;
            }
            DomainEvents.Publish(Id, new PositionUpdatedEvent(position, type, source));
        }

        /// <summary>
        /// The account follows the server's notifications on its channel: its positions' changes and
        /// its balance. The trade processor starts this when the account is logged in and stops it
        /// when the account is no longer the one logged in.
        /// </summary>
        internal void StartFollowing()
        {
            DomainEvents.Subscribe<ServerPositionChangedEvent>(Id, OnServerPositionChanged);
            DomainEvents.Subscribe<BalanceChangedEvent>(Id, OnBalanceChanged);
        }

        internal void StopFollowing()
        {
            DomainEvents.Unsubscribe<ServerPositionChangedEvent>(OnServerPositionChanged);
            DomainEvents.Unsubscribe<BalanceChangedEvent>(OnBalanceChanged);
        }

        /// <summary>
        /// Opens a market position.
        /// </summary>
        public Task<ClientPosition> OpenMarketPosition(Guid instrumentId, ExecutionRule rule, decimal lots, double price, int deviation, double? stopLoss,
            double? takeProfit, string comment, int? stopLossPips, int? takeProfitPips)
        {
            return MarketService.OpenMarketPosition(instrumentId, rule, lots, price, deviation, stopLoss, takeProfit, comment, stopLossPips, takeProfitPips);
        }

        /// <summary>
        /// Places a pending order.
        /// </summary>
        public Task<ClientPosition> OpenPendingPosition(Guid instrumentId, ExecutionRule rule, decimal lots, double price, int deviation, DateTime? expiresAt,
            double? stopLoss, double? takeProfit, string comment, int? stopLossPips, int? takeProfitPips)
        {
            return MarketService.OpenPendingPosition(instrumentId, rule, lots, price, deviation, expiresAt, stopLoss, takeProfit, comment, stopLossPips, takeProfitPips);
        }

        /// <summary>
        /// Changes the stop-loss, take-profit and comment of a market position.
        /// </summary>
        public Task<ClientPosition> ModifyMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment, Guid? strategyId = null,
            Guid? strategySessionId = null)
        {
            return MarketService.ModifyMarketPosition(positionId, stopLoss, takeProfit, comment, strategyId, strategySessionId);
        }

        /// <summary>
        /// Closes all or part of a market position; the tester's trade processor passes fromTester.
        /// </summary>
        public Task<ClientPosition> CloseMarketPosition(Guid positionId, decimal lots, double price, int deviation, string comment, Guid? strategyId = null,
            Guid? strategySessionId = null, bool fromTester = false)
        {
            return MarketService.CloseMarketPositionExContainsAny(positionId, lots, price, deviation, comment, PositionTimestamp(positionId), strategyId,
                strategySessionId).ContinueWith(t => t.Result.Item1, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Changes a pending order.
        /// </summary>
        public Task<ClientPosition> ModifyPendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt, double? stopLoss,
            double? takeProfit, string comment, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            return MarketService.ModifyPendingPosition(positionId, lots, price, deviation, expiresAt, stopLoss, takeProfit, comment, strategyId, strategySessionId);
        }

        /// <summary>
        /// Closes the given positions, or those of the kinds of the filter, in one request.
        /// </summary>
        public CancellableTask<ClosePositionResult[]> ClosePositions(Guid[] positionIds, PositionCloseFilter closeFilter)
        {
            return MarketService.ClosePositions(positionIds, closeFilter, null);
        }

        /// <summary>
        /// Cancels a pending order.
        /// </summary>
        public Task<ClientPosition> CancelPendingPosition(Guid positionId, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            return MarketService.CancelPendingPositionExContainsAny(positionId, PositionTimestamp(positionId), strategyId, strategySessionId)
                .ContinueWith(t => t.Result.Item1, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// The commission of one lot of an instrument.
        /// </summary>
        public Task<decimal> GetCommissionForOneLot(Guid instrumentId)
        {
            return MarketService.GetComissionForOneLot(instrumentId);
        }

        /// <summary>
        /// The IPamm stop-loss history of an instrument over a period.
        /// </summary>
        public Task<List<Tuple<Guid, DateTime, DateTime?, int>>> GetIpammHistoryStoploss(Guid instrumentId, DateTime from, DateTime to)
        {
            return MarketService.GetIpammHistoryStoploss(instrumentId, from, to);
        }

        /// <summary>
        /// Reads the position the server reports changed through the position service (an opened or
        /// modified one among the active positions, a closed one among those closed since the one
        /// kept, else the one kept; a canceled one is the one kept) and records the change; a closed or
        /// canceled one that is not kept (its own request took it out) changes nothing. The
        /// notifications are taken in the order they arrive: each one is decided, read and recorded on
        /// the context current at its delivery, once the one before has been recorded or has failed, so
        /// a closed or canceled one that arrives while its opening is still read finds the position
        /// kept; never inside this delivery, so the handlers that hear the notification after the
        /// account still find the position kept as it was. A failed request changes nothing.
        /// </summary>
        private void OnServerPositionChanged(ServerPositionChangedEvent message)
        {
            var scheduler = TaskContinuations.ConnectBookmark();
            following = following.ContinueWith(_ =>
            {
                var held = OpenPositions.FirstOrDefault(p => p.Id == message.PositionId);
                var type = message.Type == ModificationType.Opened || message.Type == ModificationType.PendingCreated ? ModificationType.Added : message.Type;
                if (held == null && (type == ModificationType.Closed || type == ModificationType.Canceled))
                    return Task.CompletedTask;
                Task<ClientPosition> read;
                if (type == ModificationType.Closed)
                    read = PositionService.GetClosedPositions(PositionTimestamp(message.PositionId)).ContinueWith(
                        t => t.Result.FirstOrDefault(p => p.Id == message.PositionId) ?? held, TaskContinuationOptions.ExecuteSynchronously);
                else if (type == ModificationType.Canceled)
                    read = Task.FromResult(held);
                else
                    read = PositionService.GetActivePosition(message.PositionId);
                return read.ContinueWith(t =>
                {
                    if (t.Result != null)
                        ApplyPositionChange(t.Result, type, ModificationSource.External);
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);
            }, CancellationToken.None, TaskContinuationOptions.None, scheduler).Unwrap();
        }

        private void OnBalanceChanged(BalanceChangedEvent message)
        {
            Balance = message.Balance;
        }

        private long PositionTimestamp(Guid positionId)
        {
            var position = OpenPositions.FirstOrDefault(p => p.Id == positionId);
            return position == null ? 0 : position.Timestamp.FreeDatabase() ?? 0;
        }
    }
}

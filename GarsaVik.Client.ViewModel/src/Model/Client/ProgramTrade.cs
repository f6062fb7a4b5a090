using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Development.ProgramManagement.Trade;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Client.Trade.Events;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Programming.TradeSystems;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    using IPosition = GarsaVik.Model.Programming.TradeSystems.IPosition;

    /// <summary>
    /// A program's trading: each request goes to the account the trade processor is logged in to,
    /// with the trade system's id, and is answered as a TradeResult, the server's error code on a
    /// failure; its resulting position is published on the account's channel as a position change.
    /// The position lists are the account's open and pending positions and the history's closed
    /// ones. Every position change heard on the event manager is raised as PositionChanged.
    /// </summary>
    internal sealed class ProgramTrade : ITrade, ITradeProvider
    {
        private readonly IEventManager eventManager;
        private readonly IClientTradeProcessor tradeProcessor;
        private readonly IClientHistoryPositionProcessor historyProcessor;

        public ProgramTrade(IEventManager eventManager, IClientTradeProcessor tradeProcessor, IClientHistoryPositionProcessor historyProcessor)
        {
            this.eventManager = eventManager;
            this.tradeProcessor = tradeProcessor;
            this.historyProcessor = historyProcessor;
            eventManager.Subscribe<PositionUpdatedEvent>(OnPositionChanged);
        }

        public Guid StrategyId { get; set; }

        public string StrategyName { get; set; }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        /// <summary>
        /// A price of 0 is the current price the order opens at.
        /// </summary>
        public TradeResult OpenPendingPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price = 0, int deviation = -1, Stops stops = null,
            DateTime? expiresAt = null, string comment = null, int? magicNumber = null)
        {
            return Open(instrumentId, type, lots, price, deviation, stops, expiresAt, comment, magicNumber);
        }

        public TradeResult OpenPendingPosition(Guid instrumentId, ExecutionRule type, double lots, double price = 0, int deviation = -1, Stops stops = null,
            DateTime? expiresAt = null, string comment = null, int? magicNumber = null)
        {
            return OpenPendingPosition(instrumentId, type, (decimal)lots, price, deviation, stops, expiresAt, comment, magicNumber);
        }

        public TradeResult BuyLimit(Guid instrumentId, decimal lots, double price, Stops stops = null) => OpenPendingPosition(instrumentId, ExecutionRule.BuyLimit, lots, price, stops: stops);

        public TradeResult BuyLimit(Guid instrumentId, double lots, double price, Stops stops = null) => BuyLimit(instrumentId, (decimal)lots, price, stops);

        public TradeResult SellLimit(Guid instrumentId, decimal lots, double price, Stops stops = null) => OpenPendingPosition(instrumentId, ExecutionRule.SellLimit, lots, price, stops: stops);

        public TradeResult SellLimit(Guid instrumentId, double lots, double price, Stops stops = null) => SellLimit(instrumentId, (decimal)lots, price, stops);

        public TradeResult BuyStop(Guid instrumentId, decimal lots, double price, Stops stops = null) => OpenPendingPosition(instrumentId, ExecutionRule.BuyStop, lots, price, stops: stops);

        public TradeResult BuyStop(Guid instrumentId, double lots, double price, Stops stops = null) => BuyStop(instrumentId, (decimal)lots, price, stops);

        public TradeResult SellStop(Guid instrumentId, decimal lots, double price, Stops stops = null) => OpenPendingPosition(instrumentId, ExecutionRule.SellStop, lots, price, stops: stops);

        public TradeResult SellStop(Guid instrumentId, double lots, double price, Stops stops = null) => SellStop(instrumentId, (decimal)lots, price, stops);

        public TradeResult OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation, Stops stops = null,
            string comment = null, int? magicNumber = null)
        {
            return Open(instrumentId, type, lots, price, deviation, stops, null, comment, magicNumber);
        }

        public TradeResult OpenMarketPosition(Guid instrumentId, ExecutionRule type, double lots, double price, int deviation, Stops stops = null,
            string comment = null, int? magicNumber = null)
        {
            return OpenMarketPosition(instrumentId, type, (decimal)lots, price, deviation, stops, comment, magicNumber);
        }

        public TradeResult Buy(Guid instrumentId, decimal lots, Stops stops = null) => OpenMarketPosition(instrumentId, ExecutionRule.Buy, lots, 0, -1, stops);

        public TradeResult Buy(Guid instrumentId, double lots, Stops stops = null) => Buy(instrumentId, (decimal)lots, stops);

        public TradeResult Sell(Guid instrumentId, decimal lots, Stops stops = null) => OpenMarketPosition(instrumentId, ExecutionRule.Sell, lots, 0, -1, stops);

        public TradeResult Sell(Guid instrumentId, double lots, Stops stops = null) => Sell(instrumentId, (decimal)lots, stops);

        public TradeResult UpdatePendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt, double? stopLoss,
            double? takeProfit, string comment = null)
        {
            return Request(account => account.ModifyPendingPosition(positionId, lots, price, deviation, expiresAt, stopLoss, takeProfit, comment, StrategyId),
                position => ModificationType.Update);
        }

        public TradeResult UpdatePendingPosition(Guid positionId, double lots, double price, int deviation, DateTime? expiresAt, double? stopLoss,
            double? takeProfit, string comment = null)
        {
            return UpdatePendingPosition(positionId, (decimal)lots, price, deviation, expiresAt, stopLoss, takeProfit, comment);
        }

        /// <summary>
        /// The order keeps its expiry and comment.
        /// </summary>
        public TradeResult UpdatePendingPosition(Guid positionId, decimal lots, double price, double? stopLoss, double? takeProfit)
        {
            var position = Find(positionId);
            return UpdatePendingPosition(positionId, lots, price, -1, position?.ExpiresAt, stopLoss, takeProfit, position?.Comment);
        }

        public TradeResult UpdatePendingPosition(Guid positionId, double lots, double price, double? stopLoss, double? takeProfit)
        {
            return UpdatePendingPosition(positionId, (decimal)lots, price, stopLoss, takeProfit);
        }

        public TradeResult UpdateMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment = null)
        {
            return Request(account => account.ModifyMarketPosition(positionId, stopLoss, takeProfit, comment, StrategyId), position => ModificationType.Update);
        }

        /// <summary>
        /// A position closed in part stays open with the lots left.
        /// </summary>
        public TradeResult CloseMarketPosition(Guid positionId, decimal lots, double price, int deviation, string comment = null)
        {
            return Request(account => account.CloseMarketPosition(positionId, lots, price, deviation, comment, StrategyId),
                position => position.State == PositionState.Closed ? ModificationType.Closed : ModificationType.Update);
        }

        public TradeResult CloseMarketPosition(Guid positionId, double lots, double price, int deviation, string comment = null)
        {
            return CloseMarketPosition(positionId, (decimal)lots, price, deviation, comment);
        }

        /// <summary>
        /// Closes all the lots at the current price.
        /// </summary>
        public TradeResult CloseMarketPosition(Guid positionId)
        {
            var position = Find(positionId);
            if (position == null)
                return new TradeResult(ServerErrorCode.InvalidInputParameter);
            return CloseMarketPosition(positionId, position.Lots, MarketPrice(tradeProcessor.Current, position.InstrumentId, !position.ExecutionRule.IsBuy()), -1);
        }

        public TradeResult CancelPendingPosition(Guid positionId)
        {
            return Request(account => account.CancelPendingPosition(positionId, StrategyId), position => ModificationType.Delete);
        }

        public IPosition GetPosition(Guid positionId)
        {
            var position = Find(positionId);
            return position == null ? null : new ProgramPosition(position);
        }

        public IPosition[] GetActivePositions(int? magicNumber = null, bool isOpenedByMe = false) =>
            Select(OpenPositions().Where(p => p.IsOpened()), magicNumber, isOpenedByMe);

        public IPosition[] GetActivePositions() => GetActivePositions(null, false);

        public IPosition[] GetActivePositions(int magicNumber) => GetActivePositions(magicNumber, false);

        public IPosition[] GetActivePositions(bool isOpenedByMe) => GetActivePositions(null, isOpenedByMe);

        public IPosition[] GetClosedPositions(DateTime from, DateTime to, int? magicNumber = null) =>
            Select(historyProcessor.Positions.Where(p => p.DateClosed >= from && p.DateClosed <= to), magicNumber, false);

        public IPosition[] GetClosedPositions(int? magicNumber = null, bool isOpenedByMe = false) => Select(historyProcessor.Positions, magicNumber, isOpenedByMe);

        public IPosition[] GetClosedPositions() => GetClosedPositions(null, false);

        public IPosition[] GetClosedPositions(int magicNumber) => GetClosedPositions(magicNumber, false);

        public IPosition[] GetClosedPositions(bool isOpenedByMe) => GetClosedPositions(null, isOpenedByMe);

        public IPosition[] GetPendingPositions(int? magicNumber = null, bool isOpenedByMe = false) =>
            Select(OpenPositions().Where(p => p.IsPendingOrder()), magicNumber, isOpenedByMe);

        public IPosition[] GetPendingPositions() => GetPendingPositions(null, false);

        public IPosition[] GetPendingPositions(int magicNumber) => GetPendingPositions(magicNumber, false);

        public IPosition[] GetPendingPositions(bool isOpenedByMe) => GetPendingPositions(null, isOpenedByMe);

        public void Dispose()
        {
            eventManager.Unsubscribe<PositionUpdatedEvent>(OnPositionChanged);
        }

        /// <summary>
        /// Opens a market position or places a pending order, as the rule is; a price of 0 is the
        /// current price.
        /// </summary>
        private TradeResult Open(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation, Stops stops, DateTime? expiresAt,
            string comment, int? magicNumber)
        {
            var inPrice = stops as StopsInPrice;
            var inPips = stops as StopsInPips;
            return Request(account =>
            {
                var openPrice = price == 0 ? MarketPrice(account, instrumentId, type.IsBuy()) : price;
                return type.IsPending()
                    ? account.MarketService.OpenPendingPosition(instrumentId, type, lots, openPrice, deviation, expiresAt, inPrice?.StopLoss, inPrice?.TakeProfit,
                        comment, inPips?.StopLoss, inPips?.TakeProfit, magicNumber, StrategyId)
                    : account.MarketService.OpenMarketPosition(instrumentId, type, lots, openPrice, deviation, inPrice?.StopLoss, inPrice?.TakeProfit, comment,
                        inPips?.StopLoss, inPips?.TakeProfit, magicNumber, StrategyId);
            }, position => ModificationType.Active);
        }

        /// <summary>
        /// Sends a request to the account logged in to, waits for its answer, and has the account
        /// record and announce the change of the position; the tester's market keeps and announces
        /// its positions itself.
        /// </summary>
        private TradeResult Request(Func<TradeAccount, Task<ClientPosition>> request, Func<ClientPosition, ModificationType> change)
        {
            var account = tradeProcessor.Current;
            if (account == null)
                return new TradeResult(ServerErrorCode.AccountNotLoggedIn);
            try
            {
                var position = request(account).Result;
                if (!(tradeProcessor is ITesterTradeProcessor))
                    account.ApplyPositionChange(position, change(position), ModificationSource.User);
                return new TradeResult(new ProgramPosition(position));
            }
            catch (AggregateException e)
            {
                return new TradeResult(e.FreeDatabase());
            }
        }

        /// <summary>
        /// The ask of the instrument to buy at, its bid to sell at.
        /// </summary>
        private static double MarketPrice(TradeAccount account, Guid instrumentId, bool buy)
        {
            Instrument instrument;
            if (account == null || !account.TestPartition.TryGetValue(instrumentId, out instrument))
                return 0;
            return buy ? instrument.Ask.Price : instrument.Bid.Price;
        }

        private IEnumerable<ClientPosition> OpenPositions()
        {
            var account = tradeProcessor.Current;
            return account == null ? Enumerable.Empty<ClientPosition>() : account.OpenPositions.ToArray();
        }

        private ClientPosition Find(Guid positionId)
        {
            return OpenPositions().Concat(historyProcessor.Positions).FirstOrDefault(p => p.Id == positionId);
        }

        /// <summary>
        /// The positions of the magic number, if one is given, and of this trade system, if asked.
        /// </summary>
        private IPosition[] Select(IEnumerable<ClientPosition> positions, int? magicNumber, bool isOpenedByMe)
        {
            return positions.Where(p => (magicNumber == null || p.MagicNumber == magicNumber) && (!isOpenedByMe || p.StrategyId == StrategyId))
                .Select(p => (IPosition)new ProgramPosition(p)).ToArray();
        }

        private void OnPositionChanged(PositionUpdatedEvent message)
        {
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(new ProgramPosition(message.Position), message.Type));
        }
    }

    /// <summary>
    /// A position of the trade account as a program reads it.
    /// </summary>
    internal sealed class ProgramPosition : IPosition
    {
        private readonly ClientPosition position;

        public ProgramPosition(ClientPosition position)
        {
            this.position = position;
        }

        public Guid Id => position.Id;

        public Guid InstrumentId => position.InstrumentId;

        public ExecutionRule Type => position.ExecutionRule;

        public int Number => position.Number;

        public decimal Lots => position.Lots;

        public DateTime OpenTime => position.DateCreated;

        public DateTime? CloseTime => position.State == PositionState.Closed ? position.DateClosed : (DateTime?)null;

        public DateTime? ExpireTime => position.ExpiresAt;

        public double? StopLoss => position.StopLoss;

        public double? TakeProfit => position.TakeProfit;

        public double OpenPrice => position.OpenPrice;

        public double? ClosePrice => position.ClosePrice;

        public string Comment => position.Comment;

        public int? MagicNumber => position.MagicNumber;

        public decimal Margin => position.Margin;

        public decimal Comission => position.Comission;

        public decimal Swap => position.OverNight;

        public PositionState State => position.State;

        public int Pips => position.Pips;

        /// <summary>
        /// The result of one pip of the position.
        /// </summary>
        public decimal PipValue => position.Pips == 0 ? 0 : position.Profit / position.Pips;

        public decimal Profit => position.Profit;

        /// <summary>
        /// The deals that closed the position, in their order.
        /// </summary>
        public CloseOrder[] GetCloseOrders()
        {
            return position.GetClosingDeals().OrderBy(o => o.DateExecuted)
                .Select(o => new CloseOrder(position.Id, Math.Abs(o.ExecutionLots ?? 0), o.DateExecuted ?? DateTime.MinValue, o.ExecutionPrice ?? 0, o.TradeResult ?? 0))
                .ToArray();
        }
    }
}

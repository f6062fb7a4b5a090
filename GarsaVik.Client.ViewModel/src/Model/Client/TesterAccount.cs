using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using ModificationType = GarsaVik.Model.Client.Trade.ModificationType;
using AccountModification = GarsaVik.Model.Client.Login.Enums.ModificationType;

namespace Model.Client
{
    /// <summary>
    /// The tester's account: the conditions of the account logged in to, the balance a test starts
    /// with, and the tester's market as its market service.
    /// </summary>
    public sealed class TesterAccount : TradeAccount
    {
        public TesterAccount(TradeAccount live, decimal balance, IEventManager eventManager, TesterMarket market,
            ISystemLog systemLog, IClientHistoryPositionProcessor historyProcessor)
            : base(Guid.NewGuid(), live.Number, live.Type, live.TradeAccountType, live.Currency, balance, new ClientPosition[0], live.Levels,
                eventManager, live.PositionService, market, live.SignalService, live.Accounts, systemLog, historyProcessor, live.IsDealer)
        {
            market.Account = this;
        }

        internal void AddToBalance(decimal amount)
        {
            Balance += amount;
        }
    }

    /// <summary>
    /// The tester's trade processor: its account is the tester's; the login and connection are those
    /// of the terminal.
    /// </summary>
    public sealed class TesterTradeProcessor : ITesterTradeProcessor
    {
        private readonly IClientTradeProcessor live;

        public TesterTradeProcessor(IClientTradeProcessor live, TesterAccount account)
        {
            this.live = live;
            Current = account;
        }

        public TradeAccount Current { get; }

        public bool HasCurrentAccount => true;

        public bool IsLoggedIn => live.IsLoggedIn;

        public bool IsConnected => live.IsConnected;

        public bool QuoteEditor => live.QuoteEditor;

        public bool IsIPammAccount => live.IsIPammAccount;

        public IUserSettingsRepository UserSettings => live.UserSettings;

        /// <summary>
        /// A test trades on its own account only.
        /// </summary>
        public Task<TradeAccount> LoginToTradeAccount(Guid accountId)
        {
            return Task.FromResult(Current);
        }
    }

    /// <summary>
    /// The tester's market: fills market orders at the last modelled bid or ask, and pending orders,
    /// stop-losses and take-profits at their price once a quote reaches it; closes positions whole
    /// or in part into the balance and the test's history; lets only the directions of the trade
    /// filter open. The results are 016's trade maths without commission and swap.
    /// </summary>
    public sealed class TesterMarket : IMarketService
    {
        private readonly IEventManager eventManager;
        private readonly IInstrumentsProcessor instrumentsProcessor;
        private readonly TesterHistory history;
        private readonly PositionTradeFilter filter;
        private readonly IMarketService liveMarket;
        private readonly Dictionary<Guid, Tuple<double, double>> quotes = new Dictionary<Guid, Tuple<double, double>>();
        private readonly object syncRoot = new object();
        private int number;

        public TesterMarket(IEventManager eventManager, IInstrumentsProcessor instrumentsProcessor, TesterHistory history,
            PositionTradeFilter filter, IMarketService liveMarket)
        {
            this.eventManager = eventManager;
            this.instrumentsProcessor = instrumentsProcessor;
            this.history = history;
            this.filter = filter;
            this.liveMarket = liveMarket;
        }

        internal TesterAccount Account { get; set; }

        /// <summary>
        /// The time of the last quote.
        /// </summary>
        public DateTime Time { get; private set; }

        public Task<ClientPosition> OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation,
            double? stopLoss, double? takeProfit, string comment, int? stopLossPip, int? takeProfitPip, int? magicNumber = null, Guid? strategyId = null,
            Guid? strategySessionId = null)
        {
            lock (syncRoot)
            {
                if (!Allows(type))
                    return Refused<ClientPosition>();
                var id = Guid.NewGuid();
                var fill = Quote(instrumentId, type);
                var orders = new List<PositionOrder> { Order(id, type, lots, fill, null, deviation, comment, strategyId, strategySessionId, fill) };
                Protect(orders, id, type, lots, Level(instrumentId, type, fill, stopLoss, stopLossPip, -1), Level(instrumentId, type, fill, takeProfit, takeProfitPip, 1),
                    strategyId, strategySessionId);
                return Task.FromResult(Add(new ClientPosition(id, ++number, Account.Id, instrumentId, magicNumber, 0, 0, orders, 0, null)));
            }
        }

        public Task<ClientPosition> OpenPendingPosition(Guid instrumentId, ExecutionRule rule, decimal lots, double price, int deviation,
            DateTime? expiresAt, double? stopLoss, double? takeProfit, string comment, int? positionStopLossPip, int? positionTakeProfitPip,
            int? magicNumber = null, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            lock (syncRoot)
            {
                if (!Allows(rule))
                    return Refused<ClientPosition>();
                var id = Guid.NewGuid();
                var orders = new List<PositionOrder> { Order(id, rule, lots, price, expiresAt, deviation, comment, strategyId, strategySessionId, null) };
                Protect(orders, id, rule, lots, Level(instrumentId, rule, price, stopLoss, positionStopLossPip, -1),
                    Level(instrumentId, rule, price, takeProfit, positionTakeProfitPip, 1), strategyId, strategySessionId);
                return Task.FromResult(Add(new ClientPosition(id, ++number, Account.Id, instrumentId, magicNumber, 0, 0, orders, 0, null)));
            }
        }

        public Task<ClientPosition> ModifyMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment,
            Guid? strategyId = null, Guid? strategySessionId = null)
        {
            lock (syncRoot)
            {
                var position = Find(positionId);
                if (position == null)
                    return Refused<ClientPosition>();
                var orders = position.Orders.Where(o => !IsProtection(position, o)).ToList();
                Protect(orders, positionId, position.ExecutionRule, position.Lots, stopLoss, takeProfit, strategyId, strategySessionId);
                return Task.FromResult(Replace(position, orders, ModificationType.Modified));
            }
        }

        public Task<ClientPosition> ModifyPendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt,
            double? stopLoss, double? takeProfit, string comment, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            lock (syncRoot)
            {
                var position = Find(positionId);
                if (position == null || !position.IsPendingOrder())
                    return Refused<ClientPosition>();
                var rule = position.ExecutionRule;
                var orders = new List<PositionOrder> { Order(positionId, rule, lots, price, expiresAt, deviation, comment, strategyId, strategySessionId, null) };
                Protect(orders, positionId, rule, lots, stopLoss, takeProfit, strategyId, strategySessionId);
                return Task.FromResult(Replace(position, orders, ModificationType.Modified));
            }
        }

        /// <summary>
        /// Closes the lots at the last quote of the closing side.
        /// </summary>
        public Task<Tuple<ClientPosition, bool>> CloseMarketPositionExContainsAny(Guid positionId, decimal lots, double price, int deviation,
            string comment, long positionTimestamp, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            lock (syncRoot)
            {
                var position = Find(positionId);
                if (position == null || !position.IsOpened())
                    return Refused<Tuple<ClientPosition, bool>>();
                var closed = Close(position, lots, Quote(position.InstrumentId, position.ExecutionRule.ToOppositeMarketRule()), OrderCloseReason.PositionClosed);
                return Task.FromResult(Tuple.Create(closed, true));
            }
        }

        /// <summary>
        /// Closes the positions given, or all those of the filter's kinds when none is given.
        /// </summary>
        public CancellableTask<ClosePositionResult[]> ClosePositions(Guid[] positionsId, PositionCloseFilter closeFilter, string comment,
            Guid? strategyId = null, Guid? strategySessionId = null)
        {
            var task = new CancellableTask<ClosePositionResult[]>(() =>
            {
                lock (syncRoot)
                {
                    var positions = positionsId != null && positionsId.Length > 0
                        ? Account.OpenPositions.Where(p => positionsId.Contains(p.Id)).ToArray()
                        : Account.OpenPositions.Where(p => p.MatchesCloseFilter(closeFilter, true)).ToArray();
                    return positions.Select(p => new ClosePositionResult(p.IsPendingOrder()
                        ? CancelPendingPositionExContainsAny(p.Id, 0).Result.Item1
                        : CloseMarketPositionExContainsAny(p.Id, p.Lots, 0, 0, comment, 0).Result.Item1, ServerErrorCode.NoErrors)).ToArray();
                }
            }, () => Task.FromResult(true));
            task.RunSynchronously();
            return task;
        }

        public Task<Tuple<ClientPosition, bool>> CancelPendingPositionExContainsAny(Guid positionId, long positionTimestamp,
            Guid? strategyId = null, Guid? strategySessionId = null)
        {
            lock (syncRoot)
            {
                var position = Find(positionId);
                if (position == null || !position.IsPendingOrder())
                    return Refused<Tuple<ClientPosition, bool>>();
                Account.RemovePosition(position);
                Publish(position, ModificationType.DeletedFromActive);
                return Task.FromResult(Tuple.Create(position, true));
            }
        }

        /// <summary>
        /// The tester charges no commission.
        /// </summary>
        public Task<decimal> GetComissionForOneLot(Guid instrumentId)
        {
            return Task.FromResult(0m);
        }

        public Task<List<Tuple<Guid, DateTime, DateTime?, int>>> GetIpammHistoryStoploss(Guid instrumentId, DateTime from, DateTime to)
        {
            return liveMarket.GetIpammHistoryStoploss(instrumentId, from, to);
        }

        /// <summary>
        /// A tick of the run: pending orders whose price the quotes reached open (or expire),
        /// stop-losses and take-profits reached close the positions, and the open ones take their
        /// current result.
        /// </summary>
        public void OnQuotes(Guid instrumentId, DateTime time, double bid, double ask)
        {
            lock (syncRoot)
            {
                Time = time;
                quotes[instrumentId] = Tuple.Create(bid, ask);
                foreach (var position in Account.OpenPositions.Where(p => p.InstrumentId == instrumentId).ToArray())
                {
                    var origin = position.GetOrigin();
                    if (position.IsPendingOrder())
                    {
                        if (position.ExpiresAt <= time)
                            CancelPendingPositionExContainsAny(position.Id, 0);
                        else if (Reached(instrumentId, origin.ExecutionRule, origin.AskedPrice))
                        {
                            var orders = position.Orders.Where(o => o != origin).ToList();
                            orders.Insert(0, Order(position.Id, origin.ExecutionRule, origin.AskedLots, origin.AskedPrice, null, origin.Deviation, origin.Comment,
                                origin.StrategyId, origin.StrategySessionId, origin.AskedPrice, origin.Created));
                            Replace(position, orders, ModificationType.Added);
                        }
                        continue;
                    }
                    var rule = position.ExecutionRule;
                    if (position.StopLoss.HasValue && Reached(instrumentId, rule.ToOppositeRuleForStopLoss(), position.StopLoss.Value))
                        Close(position, position.Lots, position.StopLoss.Value, OrderCloseReason.StopLoss);
                    else if (position.TakeProfit.HasValue && Reached(instrumentId, rule.ToOppositeRuleForTakeProfit(), position.TakeProfit.Value))
                        Close(position, position.Lots, position.TakeProfit.Value, OrderCloseReason.PositionClosed);
                    else
                    {
                        int pips;
                        position.Profit = Result(position, position.Lots, Quote(instrumentId, rule.ToOppositeMarketRule()), out pips);
                        position.Pips = pips;
                    }
                }
            }
        }

        private ClientPosition Close(ClientPosition position, decimal lots, double price, OrderCloseReason reason)
        {
            lots = Math.Min(lots, position.Lots);
            int pips;
            var profit = Result(position, lots, price, out pips);
            var origin = position.GetOrigin();
            var deal = new PositionOrder(Guid.NewGuid(), position.Id, position.ExecutionRule.ToOppositeMarketRule(), Time, lots, price, null, 0,
                origin.Comment, origin.StrategyId, origin.StrategySessionId, Time, lots, price, OrderState.Executed, 0, reason, TradeServerErrorCode.NoError, 0, profit);
            var closed = new ClientPosition(position.Id, position.Number, position.AccountId, position.InstrumentId, position.MagicNumber,
                position.OverNight, position.Margin, position.Orders.Concat(new[] { deal }), position.Comission, position.MinStopLoss);
            Account.AddToBalance(TradeMath.EstimateProceeds(profit, 0, 0));
            var parts = closed.GetClosedParts();
            var part = parts.Last();
            part.Pips = pips;
            history.Add(new HistoryPositionRecord(part) { PNumber = closed.Lots > 0 || parts.Count > 1 ? parts.Count : (int?)null });
            if (closed.Lots > 0)
            {
                Replace(position, closed.Orders, ModificationType.PartiallyClose);
            }
            else
            {
                Account.RemovePosition(position);
                Publish(closed, ModificationType.Close);
                Publish(closed, ModificationType.Closed);
            }
            eventManager.Publish(Account.Id, new AccountChangedEvent(AccountModification.Updated));
            return closed;
        }

        /// <summary>
        /// The result of closing the lots at the price, as the optimizer counts it.
        /// </summary>
        private decimal Result(ClientPosition position, decimal lots, double price, out int pips)
        {
            var instrument = instrumentsProcessor.TestPartition[position.InstrumentId];
            var pipValue = TradeMath.SplitAddin(instrument, position.ExecutionRule.ToOppositePriceType(), price);
            return TradeMath.EstimateProfit(price, position.OpenPrice, position.ExecutionRule, lots, pipValue, instrument.PricePower, out pips);
        }

        /// <summary>
        /// An order of the rule reaches its price: a buy stop or sell limit at or above it, a buy
        /// limit or sell stop at or below it, on the side the rule trades at.
        /// </summary>
        private bool Reached(Guid instrumentId, ExecutionRule rule, double price)
        {
            return TradeMath.IsEntryTriggered(Quote(instrumentId, rule), price, rule.IsStop() == rule.IsBuy());
        }

        /// <summary>
        /// The last quote of the side the rule trades at: the ask for a buy, the bid for a sell.
        /// </summary>
        private double Quote(Guid instrumentId, ExecutionRule rule)
        {
            Tuple<double, double> quote;
            if (!quotes.TryGetValue(instrumentId, out quote))
                return 0;
            return rule.IsBuy() ? quote.Item2 : quote.Item1;
        }

        private bool Allows(ExecutionRule rule)
        {
            return (filter & (rule.IsBuy() ? PositionTradeFilter.Buy : PositionTradeFilter.Sell)) != 0;
        }

        /// <summary>
        /// A stop-loss (direction -1) or take-profit (1) given as a price, or in points from the
        /// opening price.
        /// </summary>
        private double? Level(Guid instrumentId, ExecutionRule rule, double openPrice, double? price, int? points, int direction)
        {
            if (price.HasValue || !points.HasValue)
                return price;
            var instrument = instrumentsProcessor.TestPartition[instrumentId];
            return openPrice + rule.GetDirection() * direction * points.Value * instrument.Point;
        }

        private PositionOrder Order(Guid positionId, ExecutionRule rule, decimal lots, double price, DateTime? expiresAt, int deviation,
            string comment, Guid? strategyId, Guid? strategySessionId, double? executionPrice, DateTime? created = null)
        {
            var executed = executionPrice.HasValue;
            return new PositionOrder(Guid.NewGuid(), positionId, rule, created ?? Time, lots, price, expiresAt, deviation, comment, strategyId, strategySessionId,
                executed ? Time : (DateTime?)null, executed ? lots : (decimal?)null, executionPrice, executed ? OrderState.Executed : OrderState.PendingOpen, 0,
                OrderCloseReason.None, TradeServerErrorCode.NoError, 0, null);
        }

        private void Protect(List<PositionOrder> orders, Guid positionId, ExecutionRule rule, decimal lots, double? stopLoss, double? takeProfit,
            Guid? strategyId, Guid? strategySessionId)
        {
            if (stopLoss.HasValue)
                orders.Add(Order(positionId, rule.ToOppositeRuleForStopLoss(), lots, stopLoss.Value, null, 0, null, strategyId, strategySessionId, null));
            if (takeProfit.HasValue)
                orders.Add(Order(positionId, rule.ToOppositeRuleForTakeProfit(), lots, takeProfit.Value, null, 0, null, strategyId, strategySessionId, null));
        }

        private static bool IsProtection(ClientPosition position, PositionOrder order)
        {
            return order.ExecutionRule.IsPending() && !order.DateExecuted.HasValue && order.ExecutionRule.IsBuy() != position.GetOrigin().ExecutionRule.IsBuy();
        }

        private ClientPosition Find(Guid positionId)
        {
            return Account.OpenPositions.FirstOrDefault(p => p.Id == positionId);
        }

        private ClientPosition Add(ClientPosition position)
        {
            Account.OpenPositions.Add(position);
            Publish(position, ModificationType.Added);
            return position;
        }

        private ClientPosition Replace(ClientPosition position, IEnumerable<PositionOrder> orders, ModificationType type)
        {
            var changed = new ClientPosition(position.Id, position.Number, position.AccountId, position.InstrumentId, position.MagicNumber,
                position.OverNight, position.Margin, orders, position.Comission, position.MinStopLoss);
            Account.OpenPositions[Account.OpenPositions.IndexOf(position)] = changed;
            Publish(changed, type);
            return changed;
        }

        private void Publish(ClientPosition position, ModificationType type)
        {
            eventManager.Publish(Account.Id, new PositionUpdatedEvent(position, type));
        }

        private static Task<T> Refused<T>()
        {
            return Task.FromException<T>(new ServerException(ServerErrorCode.Forbidden.ToString(), ServerErrorCode.Forbidden, null));
        }
    }
}

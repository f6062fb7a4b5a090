using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Xunit;
using static Tests.ViewModel.Tester.Terminal;

namespace Tests.ViewModel.Tester
{
    /// <summary>
    /// The rules a test rests on: the ticks modelled from a bar, and the tester's market filling,
    /// triggering and refusing orders on them.
    /// </summary>
    public class TesterMarketTests
    {
        /// <summary>Two bars of history, then 10:00: open 0, high 3, low -1, close 2 (points).</summary>
        private static Tuple<double, double, DateTime>[] Ticks(ModelingType modeling, bool isRealSpread)
        {
            var env = new Terminal().WithBars(new[] { 0, 1, -1, 0 }, new[] { 0, 1, -1, 0 }, new[] { 0, 3, -1, 2 }).Environment(modeling, 2, isRealSpread);
            env.Quotes.Subscribe(new[] { env.InstrumentId }).Wait();
            var quotes = ((IModelledQuotes)env.Quotes).GetModelledTicks();
            return quotes.Where(q => q.Type == PriceType.Bid)
                .Zip(quotes.Where(q => q.Type == PriceType.Ask), (b, a) => Tuple.Create(Math.Round((b.Price - 1.1) * 10000, 6),
                    Math.Round((a.Price - b.Price) * 10000, 6), b.Time)).ToArray();
        }

        [Fact]
        public void BarsAreModelledIntoTicksFromOpenByTheNearerExtremeToClose()
        {
            // None: the low is one point from the open, the high three, so open, low, high, close,
            // a quarter of the minute apart, each ask two points above.
            var none = Ticks(ModelingType.None, false);
            Assert.Equal(new[] { 0.0, -1, 3, 2 }, none.Select(t => t.Item1));
            Assert.Equal(new[] { 0, 15, 30, 45 }, none.Select(t => (int)(t.Item3 - Monday).TotalSeconds));
            Assert.All(none, t => Assert.Equal(2, t.Item2));

            // Balanced: a tick at every point on the same way; the real spread is the Ask bar's open
            // less the Bid bar's (3 points).
            var balanced = Ticks(ModelingType.Balanced, true);
            Assert.Equal(new[] { 0.0, -1, 0, 1, 2, 3, 2 }, balanced.Select(t => t.Item1));
            Assert.All(balanced, t => Assert.Equal(3, t.Item2));
        }

        [Fact]
        public void StopLossClosesABuyAtItsPriceOnceTheBidReachesItAndTheFilterRefusesSells()
        {
            var env = new Terminal().Environment(filter: PositionTradeFilter.Buy);
            var account = env.TradeProcessor.Current;
            var market = (TesterMarket)account.MarketService;
            var events = new List<ModificationType>();
            env.EventManager.Subscribe<PositionUpdatedEvent>(e => events.Add(e.Type));
            market.OnQuotes(env.InstrumentId, Monday, P(0), P(2));

            var position = account.OpenMarketPosition(env.InstrumentId, ExecutionRule.Buy, 1m, 0, 0, P(-10), null, null, null, null).Result;
            var refused = account.OpenMarketPosition(env.InstrumentId, ExecutionRule.Sell, 1m, 0, 0, null, null, null, null, null);
            market.OnQuotes(env.InstrumentId, Monday.AddSeconds(1), P(-9), P(-7));
            Assert.Equal(1, account.OpenPositions.Count);
            market.OnQuotes(env.InstrumentId, Monday.AddSeconds(2), P(-11), P(-9));

            // Bought at the ask 1.1002, stopped at 1.0990: -12 points of a lot at 10 USD = -120.
            Assert.Equal(P(2), position.OpenPrice, 9);
            Assert.Equal(ServerErrorCode.Forbidden, ((ServerException)refused.Exception.InnerException).ErrorCode);
            Assert.Empty(account.OpenPositions);
            Assert.Equal(9880m, account.Balance);
            var record = (HistoryPositionRecord)env.HistoryPositionProcessor.HistoryRecords.Single();
            Assert.Equal(P(-10), record.ClosePrice.Value, 9);
            Assert.Equal(new[] { ModificationType.Added, ModificationType.Close, ModificationType.Closed }.Select(t => (int)t), events.Select(t => (int)t));
        }

        [Fact]
        public void PendingBuyLimitFillsAtItsPriceAndPartOfItClosesAtTheBid()
        {
            var env = new Terminal().Environment();
            var account = env.TradeProcessor.Current;
            var market = (TesterMarket)account.MarketService;
            market.OnQuotes(env.InstrumentId, Monday, P(0), P(2));
            var pending = account.OpenPendingPosition(env.InstrumentId, ExecutionRule.BuyLimit, 2m, P(-5), 0, null, null, P(8), null, null, null).Result;

            market.OnQuotes(env.InstrumentId, Monday.AddSeconds(1), P(-6), P(-4));
            Assert.True(account.OpenPositions.Single().IsPendingOrder());
            market.OnQuotes(env.InstrumentId, Monday.AddSeconds(2), P(-7), P(-5));
            var opened = account.OpenPositions.Single();
            Assert.True(opened.IsOpened());
            Assert.Equal(P(-5), opened.OpenPrice, 9);

            // One of two lots closed at the bid 1.1003: +8 points, 80 USD; the other at the
            // take-profit 1.1008: +13 points, 130 USD.
            market.OnQuotes(env.InstrumentId, Monday.AddSeconds(3), P(3), P(5));
            account.CloseMarketPosition(pending.Id, 1m, 0, 0, null).Wait();
            Assert.Equal(1m, account.OpenPositions.Single().Lots);
            market.OnQuotes(env.InstrumentId, Monday.AddSeconds(4), P(8), P(10));
            Assert.Empty(account.OpenPositions);
            Assert.Equal(10210m, account.Balance);
            Assert.Equal(new decimal[] { 80, 130 }, env.HistoryPositionProcessor.HistoryRecords.Select(r => r.Profit));
        }
    }
}

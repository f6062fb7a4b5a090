using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarsaVik.Model.Trade;
using Model;
using Xunit;

namespace Tests.TradeModel
{
    public class ExitAnalysisTests
    {
        private sealed class NoQuotes : IQuoteProvider
        {
            public readonly ConcurrentQueue<Tuple<Guid, DateTime>> Asked = new ConcurrentQueue<Tuple<Guid, DateTime>>();

            public FileLoaderFunctionType SortProcess(Guid instrumentId, DateTime time)
            {
                Asked.Enqueue(Tuple.Create(instrumentId, time));
                return null;
            }
        }

        [Fact]
        public void ExitOnTheWorseSideOfTheBarInPips()
        {
            var exit = new SpreadSimulation(id => 10000);
            var bar = new Quote { Low = 1.095, High = 1.11 };
            Assert.Equal(-50m, exit.SortProcess(new Deal { ExecutionRule = ExecutionRule.Buy, OpenPrice = 1.1 }, bar));
            Assert.Equal(-100m, exit.SortProcess(new Deal { ExecutionRule = ExecutionRule.Sell, OpenPrice = 1.1 }, bar));
        }

        [Fact]
        public void EachTradeIsReportedOnceThenTheRunFinishes()
        {
            var t0 = new DateTime(2024, 1, 1);
            Guid eur = Guid.NewGuid(), gbp = Guid.NewGuid();
            var first = new Deal { Number = 1, InstrumentId = eur, ExecutionRule = ExecutionRule.Buy, DateCreated = t0, DateClosed = t0.AddHours(5) };
            var second = new Deal { Number = 2, InstrumentId = gbp, ExecutionRule = ExecutionRule.Sell, DateCreated = t0.AddHours(1), DateClosed = t0.AddHours(3) };
            var open = new Deal { Number = 3, InstrumentId = gbp, ExecutionRule = ExecutionRule.Buy, DateCreated = t0.AddHours(2) };
            var pending = new Deal { Number = 4, InstrumentId = eur, ExecutionRule = ExecutionRule.BuyLimit, DateCreated = t0 };
            var quotes = new NoQuotes();
            var analysis = new TradeExitAnalysis(new[] { first, second }, new[] { open, pending }, quotes, new SpreadSimulation(id => 1), null);

            var results = new ConcurrentDictionary<BitmapConverterFunctionType, decimal>();
            bool? faulted = null;
            using (var done = new ManualResetEventSlim())
            {
                analysis.StartAnalysis((total, trade) => Assert.True(results.TryAdd(trade, total)), f => { faulted = f; done.Set(); });
                Assert.True(done.Wait(10000));
            }

            Assert.False(faulted);
            Assert.Equal(2, results.Count);
            Assert.All(results.Values, v => Assert.Equal(0m, v));
            // at the close of `second` (3 h): `first` still open on EUR, `open` on GBP; `pending` is left out
            var asked = quotes.Asked.ToList();
            Assert.Contains(Tuple.Create(eur, t0.AddHours(3)), asked);
            Assert.Contains(Tuple.Create(gbp, t0.AddHours(3)), asked);
            Assert.Equal(3, asked.Count);
        }
    }
}

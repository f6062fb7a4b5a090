using System;
using GarsaVik.Model.MarketData;
using Model;
using Xunit;

namespace Tests.TradeModel
{
    public class CrossRateTests
    {
        private static readonly Currency Usd = new Currency(Guid.NewGuid(), "USD", true);
        private static readonly Currency Eur = new Currency(Guid.NewGuid(), "EUR", false);
        private static readonly Currency Jpy = new Currency(Guid.NewGuid(), "JPY", false);
        private static readonly Currency Chf = new Currency(Guid.NewGuid(), "CHF", false);

        [Fact]
        public void CrossPairFollowsItsBasePairTicks()
        {
            var eurUsd = new Pair(Eur, Usd, 4, 1.1);
            var eurJpy = new Pair(Eur, Jpy, 3, 130);
            var all = new[] { eurUsd, eurJpy };
            eurUsd.UpdateStub(all, Usd.Id);
            eurJpy.UpdateStub(all, Usd.Id);

            Assert.Equal(InstrumentsDependency.CrossRateDirect, eurJpy.Dependency);
            Assert.Same(eurUsd, eurJpy.BaseInstrument);
            Assert.Equal(0.001 * 100000 * 1.1 / 130, (double)eurJpy.Margins[PriceType.Bid], 10);

            eurUsd.Tick(1.3);
            Assert.Equal(0.001 * 100000 * 1.3 / 130, (double)eurJpy.Margins[PriceType.Ask], 10);
            Assert.Equal(100000 * 1.3, (double)eurJpy.Profits[PriceType.Bid], 6);
        }

        [Fact]
        public void DirectIndirectAndInvertedCrossPipValues()
        {
            var eurUsd = new Pair(Eur, Usd, 4, 1.25);
            var usdJpy = new Pair(Usd, Jpy, 3, 100);
            var usdChf = new Pair(Usd, Chf, 4, 0.8);
            var chfJpy = new Pair(Chf, Jpy, 3, 125);
            var all = new[] { eurUsd, usdJpy, usdChf, chfJpy };
            foreach (var pair in all)
                pair.UpdateStub(all, Usd.Id);

            Assert.Equal(InstrumentsDependency.Indirect, eurUsd.Dependency);
            Assert.Equal(10, (double)eurUsd.Margins.Ask, 10);
            Assert.Equal(125000, (double)eurUsd.Profits.Ask, 6);
            Assert.Equal(InstrumentsDependency.Direct, usdJpy.Dependency);
            Assert.Equal(1, (double)usdJpy.Margins.Bid, 10);
            Assert.Equal(InstrumentsDependency.CrossRateIndirect, chfJpy.Dependency);
            Assert.Same(usdChf, chfJpy.BaseInstrument);
            Assert.Equal(0.001 * 100000 / (125 * 0.8), (double)chfJpy.Margins.Bid, 10);
            Assert.Equal(100000 / 0.8, (double)chfJpy.Profits.Bid, 6);
            Assert.Equal(0m, TradeMath.SplitAddin(usdJpy, PriceType.Bid, 0));
        }

        [Fact]
        public void CrossPairWithoutBasePairIsInvalid()
        {
            var eurJpy = new Pair(Eur, Jpy, 3, 130);
            var ex = Assert.Throws<ArgumentException>(() => eurJpy.UpdateStub(new[] { eurJpy }, Usd.Id));
            Assert.Contains(eurJpy.Name, ex.Message);
            Assert.False(eurJpy.IsValid);
            Assert.Equal(0m, TradeMath.SplitAddin(eurJpy, PriceType.Ask));
            Assert.Equal(0m, TradeMath.ReduceAssistant(eurJpy, PriceType.Ask));
        }

        [Fact]
        public void DigitsMustNotBeNegative()
        {
            var eurUsd = new Pair(Eur, Usd, 4, 1.1);
            eurUsd.TestPane(0);
            Assert.Equal(0, eurUsd.Number);
            Assert.Throws<ArgumentException>(() => eurUsd.TestPane(-1));
        }
    }
}

using GarsaVik.Model.Trade;
using Model;
using Xunit;

namespace Tests.TradeModel
{
    public class OrderMathsTests
    {
        [Fact]
        public void ProfitCountsPipsBySideAndFloorsTheAmount()
        {
            int pips;
            Assert.Equal(22.47m, TradeMath.EstimateProfit(1.2345, 1.2300, ExecutionRule.Buy, 1.5m, 0.333m, 10000, out pips));
            Assert.Equal(45, pips);
            Assert.Equal(-22.48m, TradeMath.EstimateProfit(1.2345, 1.2300, ExecutionRule.SellLimit, 1.5m, 0.333m, 10000, out pips));
            Assert.Equal(-45, pips);
        }

        [Fact]
        public void RoundingUpDownAndToFourPlaces()
        {
            Assert.Equal(12.35m, TradeMath.FreeComponent(12.341m));
            Assert.Equal(-12.34m, TradeMath.FreeComponent(-12.341m));
            Assert.Equal(-12.35m, TradeMath.RoundDownTo2Places(-12.341m));
            Assert.Equal(1.2345m, TradeMath.RoundDownTo4Places(1.23456m));
            Assert.Equal(33.34m, TradeMath.MultiplyDivideRoundUp(100m, 3m, 1m));
            // proceeds floored, commission and swap together rounded up, then taken off
            Assert.Equal(97.11m, TradeMath.EstimateProceeds(100.129m, 1.001m, 2m));
        }

        [Fact]
        public void CommissionTradingAmountAndSwap()
        {
            Assert.Equal(0.34m, TradeMath.EstimatePositionTax(1000m, 0.001m, 3));
            Assert.Equal(0m, TradeMath.EstimatePositionTax(1000m, 0.001m, 0));
            Assert.Equal(33333.33m, TradeMath.CalculateTradingAmount(3m, 1000m));
            Assert.Equal(0m, TradeMath.CalculateTradingAmount(0m, 1000m));
        }

        [Fact]
        public void PriceToleranceAndEntryTrigger()
        {
            Assert.True(TradeMath.IsWithinAllowedPips(1.5, null, null, 100));
            Assert.False(TradeMath.IsWithinAllowedPips(1.5, 0, 2, 100));
            Assert.True(TradeMath.IsWithinAllowedPips(1.0234, 1.0, 2, 100));
            Assert.False(TradeMath.IsWithinAllowedPips(1.03, 1.0, 2, 100));

            Assert.True(TradeMath.IsEntryTriggered(1.1, 1.1, true));
            Assert.False(TradeMath.IsEntryTriggered(1.0, 1.1, true));
            Assert.True(TradeMath.IsEntryTriggered(1.0, 1.1, false));
            Assert.False(TradeMath.IsEntryTriggered(0, 1.1, false));
        }
    }
}

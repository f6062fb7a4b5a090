using System.Linq;
using GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers;
using GarsaVik.Model.Trade;
using Xunit;

namespace Tests.ViewModel
{
    public class TradeHelpersTests
    {
        [Fact]
        public void LotListStepsByTheDecadeOfTheLot()
        {
            var lots = UITradeHelper.GetLotList(0.01m, 1m, 0.01m);
            // 0.01 to 0.09 by 0.01, 0.1 to 0.9 by 0.1, then the maximum.
            Assert.Equal(19, lots.Count);
            Assert.Equal(0.01m, lots.First());
            Assert.Equal(0.09m, lots[8]);
            Assert.Equal(0.1m, lots[9]);
            Assert.Equal(1m, lots.Last());

            // A step coarser than the decade wins, and both bounds are always there.
            Assert.Equal(new[] { 0.5m, 0.6m, 0.7m, 0.8m, 0.9m, 1m, 2m, 3m }, UITradeHelper.GetLotList(0.5m, 3m, 0.1m));
            Assert.Equal(new[] { 0.2m, 0.4m, 0.6m, 0.8m, 1m }, UITradeHelper.GetLotList(0.2m, 1m, 0.2m));
            Assert.Equal(new[] { 1m, 5m }, UITradeHelper.GetLotList(1m, 5m, 0m));
        }

        [Fact]
        public void LotMaskHasTheDigitsOfTheLargestLot()
        {
            Assert.Equal("##0.00", UITradeHelper.GetLotMask(2, 3));
            Assert.Equal("0", UITradeHelper.GetLotMask(0, 1));
            Assert.Equal("0.0", UITradeHelper.GetLotMask(1, -1));
        }

        [Fact]
        public void PendingPricesAndStopsKeepTheFreezeDistance()
        {
            // Freeze level of 5 points at 4 digits: 0.0005.
            Assert.True(ExecutionRuleMath.IsOpenPriceValid(1.2000, 1.2005, ExecutionRule.BuyLimit, 5, 10000));
            Assert.False(ExecutionRuleMath.IsOpenPriceValid(1.2001, 1.2005, ExecutionRule.BuyLimit, 5, 10000));
            Assert.True(ExecutionRuleMath.IsOpenPriceValid(1.2010, 1.2005, ExecutionRule.BuyStop, 5, 10000));
            Assert.False(ExecutionRuleMath.IsOpenPriceValid(1.2009, 1.2005, ExecutionRule.BuyStop, 5, 10000));
            Assert.True(ExecutionRuleMath.IsOpenPriceValid(1.2010, 1.2005, ExecutionRule.SellLimit, 5, 10000));
            Assert.True(ExecutionRuleMath.IsOpenPriceValid(1.2000, 1.2005, ExecutionRule.SellStop, 5, 10000));
            Assert.True(ExecutionRuleMath.IsOpenPriceValid(9, 1.2005, ExecutionRule.Buy, 5, 10000));

            Assert.True(ExecutionRuleMath.IsStopLossValid(1.1990, 1.2000, ExecutionRule.Buy, 5, 10000));
            Assert.False(ExecutionRuleMath.IsStopLossValid(1.1999, 1.2000, ExecutionRule.Buy, 5, 10000));
            Assert.True(ExecutionRuleMath.IsStopLossValid(1.2010, 1.2000, ExecutionRule.Sell, 5, 10000));
            Assert.True(ExecutionRuleMath.IsTakeProfitValid(1.2010, 1.2000, ExecutionRule.Buy, 5, 10000));
            Assert.False(ExecutionRuleMath.IsTakeProfitValid(1.2010, 1.2000, ExecutionRule.Sell, 5, 10000));
        }
    }
}

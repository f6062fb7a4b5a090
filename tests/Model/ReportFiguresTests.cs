using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Reports;
using GarsaVik.Model.Trade;
using Model.Client;
using Xunit;

namespace Tests.TradeModel
{
    public class ReportFiguresTests
    {
        private static readonly DateTime Monday = new DateTime(2024, 3, 4, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>A position opened and closed by two executed orders, the closing one with the result.</summary>
        private static ClientPosition Closed(ExecutionRule rule, int day, int hours, decimal lots, decimal result, int pips, decimal commission = 0)
        {
            var id = Guid.NewGuid();
            var opened = Monday.AddDays(day);
            var open = new PositionOrder(Guid.NewGuid(), id, rule, opened, lots, 1.1, null, 0, null, null, null,
                opened, lots, 1.1, OrderState.Executed, null, default(OrderCloseReason), default(TradeServerErrorCode), null, null);
            var close = new PositionOrder(Guid.NewGuid(), id, rule == ExecutionRule.Buy ? ExecutionRule.Sell : ExecutionRule.Buy, opened.AddHours(hours), lots, 1.2, null, 0, null, null, null,
                opened.AddHours(hours), lots, 1.2, OrderState.Executed, null, default(OrderCloseReason), default(TradeServerErrorCode), null, result);
            return new ClientPosition(id, 1, Guid.Empty, Guid.NewGuid(), null, 0m, 0m, new[] { open, close }, commission, null) { Pips = pips };
        }

        [Fact]
        public void ReportFiguresOfClosedPositionsAsTheReportsAskThem()
        {
            // The processor as the MEF host composes it (008 puts it in its root list) and the
            // reports import it.
            var container = new CompositionContainer();
            container.ComposeParts(new MathReportProcessor());
            var processor = container.GetExportedValue<IMathReportProcessor>();

            // Results less commission: +100, -50, -150, +290 (300 less 10), +60, from a deposit of 1000.
            var positions = new List<ClientPosition>
            {
                Closed(ExecutionRule.Buy, 0, 2, 1m, 100m, 10),
                Closed(ExecutionRule.Sell, 1, 1, 2m, -50m, -5),
                Closed(ExecutionRule.Buy, 2, 4, 1m, -150m, -15),
                Closed(ExecutionRule.Sell, 3, 3, 2m, 300m, 30, 10m),
                Closed(ExecutionRule.Buy, 4, 1, 1m, 60m, 8),
            };
            var report = processor.CreateMathReport(positions, 1000m, false);

            Assert.Equal(1000m, report.InitialDeposit);
            Assert.Equal(250m, report.NetProfit);
            Assert.Equal(450m, report.TotalProfit);
            Assert.Equal(-200m, report.TotalLoss);
            Assert.Equal(5, report.CountOfAllTrades);
            // 7 lots over 5 positions; profit factor 450 / 200.
            Assert.Equal(1.4m, report.AverageVolumeOrder);
            Assert.Equal(2.25m, report.Profitability);
            // Balance 1000, 1100 (the high, Monday 12:00), 1050, 900, 1190 (Thursday 13:00): the
            // loss after the loss takes it 200 below the high, which the fourth deal regains 3 days
            // and 1 hour later.
            Assert.Equal(200m, report.MaximumDrawdown);
            Assert.Equal(new TimeSpan(3, 1, 0, 0), report.MaximumDrawdownPeriod);
            // 250 / 5 a deal; the fall is 20 % of the deposit.
            Assert.Equal(50m, report.Expectation);
            Assert.Equal(RiskValue.Low, report.RiskAssessment);

            Assert.Equal(3, report.CountOfProfitabilityTrades);
            Assert.Equal(2, report.CountOfLosingTrades);
            Assert.Equal(0.6m.ToString("0%"), report.CountOfProfitabilityTradesPercent);
            // Buys: two won, one lost; sells: one each.
            Assert.Equal(2, report.LongProfitabilityPosition);
            Assert.Equal(1, report.LongLosingPosition);
            Assert.Equal(2m / 3, report.LongProfitabilityPositionPercent);
            Assert.Equal(1, report.ShortProfitabilityPosition);
            Assert.Equal(0.5m, report.ShortLosingPositionPercent);
            // 290 and -150 of 1000; on average 450 / 3 and -200 / 2, 48 / 3 and -20 / 2 pips.
            Assert.Equal(290m, report.TheBiggestProfitabilityDeal);
            Assert.Equal(29m, report.TheBiggestProfitabilityDealPercent);
            Assert.Equal(-150m, report.TheBiggestLosingDeal);
            Assert.Equal(-15m, report.TheBiggestLosingDealPercent);
            Assert.Equal(150m, report.AverageProfitabilityTradeByDepositCurrency);
            Assert.Equal(-100m, report.AverageLosingTradeByDepositCurrency);
            Assert.Equal(16m, report.AverageProfitabilityTradeByPips);
            Assert.Equal(-10m, report.AverageLosingTradeByPips);
            // Two wins in a row, Thursday 10:00 to Friday 11:00; two losses, Tuesday 10:00 to Wednesday 14:00.
            Assert.Equal(2, report.MaximumProfitabilityUninterruptedTrades);
            Assert.Equal(TimeSpan.FromHours(25), report.DurationProfitabilitySeries);
            Assert.Equal(2, report.MaximumLosingUninterruptedTrades);
            Assert.Equal(TimeSpan.FromHours(28), report.DurationLosingSeries);
            // Held 2, 3 and 1 hours winning, 1 and 4 losing.
            Assert.Equal(TimeSpan.FromHours(2), report.AverageTimeHoldProfitabilityPosition);
            Assert.Equal(TimeSpan.FromHours(2.5), report.AverageTimeHoldLosingPosition);
            // Wins of 10, 29 and 6 % of the deposit: mean 15, squares 25 + 196 + 81; losses of 5 and 15 %.
            Assert.Equal(302 / 3.0, report.PositiveVariance, 6);
            Assert.Equal(25.0, report.NegativeVariance, 6);
            // Mean 50 over the deviation of the results: squares 2500 + 10000 + 40000 + 57600 + 100 over 5.
            Assert.Equal(50 / Math.Sqrt(22040), report.SharpeRatio, 6);
            Assert.Equal(0.6, report.EstimationAccuracy, 6);

            // A managed-investment account has no deposit: its figures are measured against 10000.
            var ipamm = processor.CreateMathReport(positions, 0m, true);
            Assert.Equal(2.9m, ipamm.TheBiggestProfitabilityDealPercent);
            Assert.Equal(RiskValue.VeryLow, ipamm.RiskAssessment);

            var none = processor.CreateMathReport(new List<ClientPosition>(), 1000m, false);
            Assert.Equal(0, none.CountOfAllTrades);
            Assert.Equal(0m, none.MaximumDrawdown);
            Assert.True(double.IsNaN(none.SharpeRatio));
        }
    }
}

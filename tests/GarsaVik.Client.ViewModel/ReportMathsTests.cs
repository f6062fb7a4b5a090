using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Reports.Profitability;
using GarsaVik.Model.Reports;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Tests.TradeModel;
using Xunit;

namespace Tests.ViewModel
{
    public class ReportMathsTests
    {
        private static readonly DateTime Monday = new DateTime(2024, 3, 4, 10, 0, 0, DateTimeKind.Utc);

        private static Deal ClosedDeal(DateTime opened, double hours, decimal profit)
        {
            return new Deal { DateCreated = opened, DateClosed = opened.AddHours(hours), Profit = profit };
        }

        [Fact]
        public void ProfitabilitySplitsDealsByHoursHeldAndBySign()
        {
            var deals = new List<Deal>
            {
                ClosedDeal(Monday, 0.5, 10),
                ClosedDeal(Monday, 1.5, -5),
                ClosedDeal(Monday, 2, 30),
                ClosedDeal(Monday, 25, 20),
            };

            ProfitabilityCalculator.SplitByProfitability(deals, 1000m, out var positive, out var negative, out var settings);

            // 25 hours in at most ten bars: bars of three hours, the deals of 0.5 to 2 hours in the first.
            Assert.Equal(3, settings.BarWidth);
            Assert.Equal(2, positive.Count);
            Assert.Equal(1.5, positive[0].Argument);
            Assert.Equal(40m, positive[0].Data.Value);
            Assert.Equal(2, positive[0].Data.DealsCount);
            Assert.Equal(30m, positive[0].Data.MaxProfit);
            Assert.Equal(0.03m, positive[0].Data.MaxProfitPercent);
            Assert.Equal(25.5, positive[1].Argument);
            Assert.Single(negative);
            Assert.Equal(-5m, negative[0].Data.Value);
            Assert.Equal(27, settings.BarsGridAxisXMax);
            Assert.Equal(40, settings.BarsGridAxisYMax);
            Assert.Equal(-5, settings.BarsGridAxisYMin);

            ProfitabilityCalculator.SplitByProfitability(new List<Deal>(), 0m, out positive, out negative, out settings);
            Assert.Empty(positive);
            Assert.Empty(negative);
        }

        [Fact]
        public void TradingQualityAveragesHoldingIntensityAndGains()
        {
            var calculator = new TradingQualityCalculator();
            var deals = new List<IHistoryRecord>
            {
                ClosedDeal(Monday, 2, 10),
                ClosedDeal(Monday, 4, 0),
                ClosedDeal(Monday, 6, -8),
            };

            Assert.Equal(4.0, calculator.GetTimeHoldingAllPositions(deals));
            Assert.Equal(0.0, calculator.GetTimeHoldingAllPositions(new List<IHistoryRecord>()));
            // Monday to the next Monday: six working days.
            Assert.Equal(3 / 6.0, calculator.GetTradeIntensity(deals, Monday, Monday.AddDays(7)), 6);
            // A weekend alone has no working day: the count itself.
            Assert.Equal(3.0, calculator.GetTradeIntensity(deals, Monday.AddDays(5), Monday.AddDays(6)));
            Assert.Equal(3 / 20.0, calculator.GetTradeIntensity(deals), 6);
            // Deals of zero profit count as gaining ones.
            Assert.Equal(5.0, calculator.GetTradingProfitability(deals));
        }

        [Fact]
        public void ExpectationAndRiskOfTheDeals()
        {
            var deals = new List<BitmapConverterFunctionType>
            {
                ClosedDeal(Monday, 1, 100),
                ClosedDeal(Monday.AddDays(1), 1, -300),
                ClosedDeal(Monday.AddDays(2), 1, 50),
            };
            Assert.Equal(-50m, MathReportProcessor.CalculateExpectation(deals));
            Assert.Equal(0m, MathReportProcessor.CalculateExpectation(new BitmapConverterFunctionType[0]));

            // The deepest fall, 300 of 1000, is 30 %: an average risk.
            Assert.Equal(RiskValue.Average, MathReportProcessor.AssessRisk(deals, 1m, 1000m));
            // A losing expectation is at least a high risk.
            Assert.Equal(RiskValue.High, MathReportProcessor.AssessRisk(deals, -50m, 1000m));
            Assert.Equal(RiskValue.VeryLow, MathReportProcessor.AssessRisk(deals, 1m, 100000m));
            Assert.Equal(RiskValue.WithoutCalculation, MathReportProcessor.AssessRisk(deals, 1m, 0m));
        }
    }
}

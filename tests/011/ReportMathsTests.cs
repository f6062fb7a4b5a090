using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Reports.Profitability;
using GarsaVik.Model.Reports;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Xunit;

namespace Tests.ViewModel
{
    /// <summary>A closed deal as the reports read it.</summary>
    internal sealed class ClosedDeal : StreamInfoFunctionType
    {
        public ClosedDeal(DateTime opened, double hours, decimal profit)
        {
            DateCreated = opened;
            DateClosed = opened.AddHours(hours);
            Profit = profit;
        }

        public Guid ID { get; set; } = Guid.NewGuid();
        public int Number { get; set; }
        public Guid InstrumentId { get; set; }
        public string PartiallyNumber { get; set; }
        public ExecutionRule ExecutionRule { get; set; }
        public DateTime DateCreated { get; set; }
        public decimal Lots { get; set; }
        public decimal Profit { get; set; }
        public string Comment { get; set; }
        public double OpenPrice { get; set; }
        public DateTime DateClosed { get; set; }
        public decimal Margin { get; set; }
        public double StopLoss { get; set; }
        public double TakeProfit { get; set; }
        public int Pips { get; set; }
        public Guid? StrategyId { get; set; }
        public double? ClosePrice { get; set; }
        public decimal FullCommission { get; set; }
        public decimal FullOvernight { get; set; }
        public decimal Comission { get; set; }
    }

    public class ReportMathsTests
    {
        private static readonly DateTime Monday = new DateTime(2024, 3, 4, 10, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void ProfitabilitySplitsDealsByHoursHeldAndBySign()
        {
            var deals = new List<ClosedDeal>
            {
                new ClosedDeal(Monday, 0.5, 10),
                new ClosedDeal(Monday, 1.5, -5),
                new ClosedDeal(Monday, 2, 30),
                new ClosedDeal(Monday, 25, 20),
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

            ProfitabilityCalculator.SplitByProfitability(new List<ClosedDeal>(), 0m, out positive, out negative, out settings);
            Assert.Empty(positive);
            Assert.Empty(negative);
        }

        [Fact]
        public void TradingQualityAveragesHoldingIntensityAndGains()
        {
            var calculator = new TradingQualityCalculator();
            var deals = new List<StreamInfoFunctionType>
            {
                new ClosedDeal(Monday, 2, 10),
                new ClosedDeal(Monday, 4, 0),
                new ClosedDeal(Monday, 6, -8),
            };

            Assert.Equal(4.0, calculator.GetTimeHoldingAllPositions(deals));
            Assert.Equal(0.0, calculator.GetTimeHoldingAllPositions(new List<StreamInfoFunctionType>()));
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
                new ClosedDeal(Monday, 1, 100),
                new ClosedDeal(Monday.AddDays(1), 1, -300),
                new ClosedDeal(Monday.AddDays(2), 1, 50),
            };
            Assert.Equal(-50m, PcitureFunctionType.DisconnectPciture(deals));
            Assert.Equal(0m, PcitureFunctionType.DisconnectPciture(new BitmapConverterFunctionType[0]));

            // The deepest fall, 300 of 1000, is 30 %: an average risk.
            Assert.Equal(RiskValue.Average, PcitureFunctionType.ExtractMethod(deals, 1m, 1000m));
            // A losing expectation is at least a high risk.
            Assert.Equal(RiskValue.High, PcitureFunctionType.ExtractMethod(deals, -50m, 1000m));
            Assert.Equal(RiskValue.VeryLow, PcitureFunctionType.ExtractMethod(deals, 1m, 100000m));
            Assert.Equal(RiskValue.WithoutCalculation, PcitureFunctionType.ExtractMethod(deals, 1m, 0m));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Xunit;

namespace Tests.TradeModel
{
    public class HistogramTests
    {
        private static readonly DateTime T0 = new DateTime(2024, 1, 1);

        private static Deal Held(double hours, decimal profit)
        {
            return new Deal { DateCreated = T0, DateClosed = T0.AddHours(hours), Profit = profit };
        }

        [Fact]
        public void DealsAreBinnedByHoldingTimeWithStatistics()
        {
            IList<IHistogramBin> profits, losses;
            HistogramChartSettings chart;
            var deals = new List<Deal> { Held(2.01, 100m), Held(2.02, 50m), Held(5, -50m), Held(-1, 999m) };
            DealHistogram.SplitAddin(deals, 1000m, out profits, out losses, out chart);

            var bin = Assert.Single(profits);
            Assert.Equal(2.0, bin.Argument, 9);
            Assert.Equal(2, bin.Data.DealsCount);
            Assert.Equal(75m, bin.Data.AverageProfit);
            Assert.Equal(100m, bin.Data.MaxProfit);
            Assert.Equal(TimeSpan.FromHours(2.01), bin.Data.TimeMin);
            Assert.Equal(TimeSpan.FromHours(2.02), bin.Data.TimeMax);
            // each deal counts against the balance including its own profit
            var expected = (100m / 1100m + 50m / 1150m) / 2;
            Assert.Equal(expected, bin.Data.Value);
            Assert.Equal(expected, bin.Data.AverageProfitPercent);

            var loss = Assert.Single(losses);
            Assert.Equal(4.95, loss.Argument, 9);
            Assert.Equal(50m, loss.Data.AverageProfit);
            Assert.Equal(-50m / 1100m, loss.Data.Value);

            // a 5 hour scale: ten divisions of 0.5 h, bins of 0.05 h; Y up to the 0.1 bound
            Assert.Equal(0.05, chart.BarWidth, 9);
            Assert.Equal(0.5, chart.BarsGridAxisXSpacing, 9);
            Assert.Equal(1, chart.BarsGridAxisXPrecision);
            Assert.Equal(5.025, chart.BarsGridAxisXMax, 9);
            Assert.Equal(0.02, chart.BarsGridAxisYSpacing, 9);
            Assert.Equal(-0.105, chart.BarsGridAxisYMin, 9);
        }

        [Fact]
        public void DurationOnABinEdgeFallsInTheBinThatStartsThere()
        {
            IList<IHistogramBin> profits, losses;
            HistogramChartSettings chart;
            // a 20 hour scale gives bins of 0.2 h; in doubles 0.6 % 0.2 is just under 0.2
            DealHistogram.SplitAddin(new List<Deal> { Held(0.6, 10m), Held(12.1, -10m) }, 1000m, out profits, out losses, out chart);
            Assert.Equal(0.6, Assert.Single(profits).Argument, 9);
        }

        [Fact]
        public void NoBalanceOrNoDealsGivesEmptyBins()
        {
            IList<IHistogramBin> profits, losses;
            HistogramChartSettings chart;
            DealHistogram.SplitAddin(new List<Deal> { Held(1, 1m) }, 0m, out profits, out losses, out chart);
            Assert.Empty(profits);
            Assert.Empty(losses);
            DealHistogram.SplitAddin(new List<Deal>(), 10m, out profits, out losses, out chart);
            Assert.Empty(profits);
        }

        [Fact]
        public void ValueAboveTheTableSizesTheAxisFromTheValue()
        {
            IList<IHistogramBin> profits, losses;
            HistogramChartSettings chart;
            // balance 1 then a loss of 100: -100 / |-99|
            DealHistogram.SplitAddin(new List<Deal> { Held(1, -100m) }, 1m, out profits, out losses, out chart);
            var value = 100.0 / 99.0;
            Assert.Equal(value * 1.05, chart.BarsGridAxisYMax, 9);
            Assert.Equal(value * 1.05 / 5, chart.BarsGridAxisYSpacing, 9);
        }

        [Fact]
        public void AxisScalesPickTheFirstRowThatHoldsTheValue()
        {
            Assert.Equal(TimeSpan.FromHours(5), HistogramScales.ClearSymbol(TimeSpan.FromHours(5)).versionList);
            Assert.Equal(1, HistogramScales.ClearSymbol(TimeSpan.FromHours(3)).previousOutput);
            Assert.Equal(TimeSpan.FromHours(85440), HistogramScales.ClearSymbol(TimeSpan.FromHours(100000)).versionList);
            Assert.Equal(0.3, HistogramScales.SortProcess(0.3).versionList);
            Assert.Equal(1, HistogramScales.SortProcess(0.31).previousOutput);
            Assert.True(double.IsNaN(HistogramScales.SortProcess(2).logDisposed));
        }
    }
}

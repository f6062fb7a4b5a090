using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;
using Xunit;

namespace Tests.GarsaVikModel
{
    [TradeSystem("Probe")]
    public class ProbeTradeSystem : TradeSystem
    {
        [Parameter("Period", DefaultValue = 2)]
        public int Period { get; set; }

        [Parameter("Method", DefaultValue = MaMethods.Sma)]
        public MaMethods Method { get; set; }

        /// <summary>When above 0, an average of this period is taken first.</summary>
        [Parameter("Before", DefaultValue = 0)]
        public int Before { get; set; }

        public readonly List<string> Calls = new List<string>();
        public double Average;
        public int Highest, Lowest;

        protected override void Init() { Calls.Add("Init " + Period); }

        protected override void NewQuote() { Calls.Add("Quote"); }

        /// <summary>Works on the bar that has just closed.</summary>
        protected override void NewBar()
        {
            Calls.Add("Bar");
            var index = Bars.Range.To - 1;
            if (Before > 0)
                Series.Ma(index, Before, PriceMode.Close, Method);
            Average = Series.Ma(index, Period, PriceMode.Close, Method);
            Highest = Series.Highest(index, Period, PriceMode.High);
            Lowest = Series.Lowest(index, Period, PriceMode.Low);
        }

        protected override void ErrorOccurred(Exception ex) { Calls.Add(ex.ToString()); }
    }

    public class TradeSystemRunTests
    {
        /// <summary>Starts the probe on closes 10, 12, 11, 13, 15, 14, 16, 18 (bars 1..8; highs one
        /// above, lows one below), quotes bar 8, then opens bar 9.</summary>
        private static ProbeTradeSystem Run(params object[] keysAndValues)
        {
            var info = new TradeSystemInfo(Guid.NewGuid(), false, typeof(ProbeTradeSystem));
            for (var i = 0; i < keysAndValues.Length; i += 2)
                info.Properties.Parameters.Single(p => p.Key == (string)keysAndValues[i]).Value = keysAndValues[i + 1];
            var bars = new FakeBarSeries(10, 12, 11, 13, 15, 14, 16, 18);
            var probe = new ProbeTradeSystem();
            Host.WithoutWpf(() => probe.Init(info, bars, null, Host.DataProvider(), null, Host.ActiveController(), null));
            bars.RaiseBarsChanged(IndexRange.FromIndex(8));
            bars.Add(17);
            bars.RaiseBarsChanged(IndexRange.FromIndex(9));
            return probe;
        }

        [Fact]
        public void RunsUserProgramWithItsParameters()
        {
            var probe = Run("Period", 3);

            Assert.Equal(new[] { "Init 3", "Quote", "Quote", "Bar" }, probe.Calls);
        }

        [Theory]
        // (14 + 16 + 18) / 3
        [InlineData(MaMethods.Sma, 16.0)]
        // k = 0.5, seeded by the EMA of bars 3..5 (11, 12, 13.5), then 13.75, 14.875, 16.4375
        [InlineData(MaMethods.Ema, 16.4375)]
        // 11 (SMA of 1..3) -> (2 * 11 + 15) / 3 = 37/3 -> 116/9 -> 376/27 -> (2 * 376/27 + 18) / 3
        [InlineData(MaMethods.Smma, 1238.0 / 81)]
        // (14 * 1 + 16 * 2 + 18 * 3) / 6
        [InlineData(MaMethods.Lwma, 100.0 / 6)]
        public void SeriesFunctionsAverageAndFindExtremes(MaMethods method, double expected)
        {
            var probe = Run("Period", 3, "Method", method);

            Assert.Equal(expected, probe.Average, 9);
            // highs 15, 17, 19 and lows 13, 15, 17 over bars 6..8
            Assert.Equal(8, probe.Highest);
            Assert.Equal(6, probe.Lowest);
        }

        [Fact]
        public void SmmaDoesNotDependOnALongerOneTakenBefore()
        {
            var probe = Run("Period", 3, "Method", MaMethods.Smma, "Before", 6);

            Assert.Equal(1238.0 / 81, probe.Average, 9);
        }
    }
}

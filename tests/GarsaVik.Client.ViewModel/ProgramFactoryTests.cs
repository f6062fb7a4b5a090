using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.TradeSystems;
using Model.Client;
using Tests.GarsaVikModel;
using Xunit;

namespace Tests.ViewModel
{
    public class ProgramFactoryTests
    {
        [Fact]
        public void TradeSystemMadeForAnEnvironmentRunsOnItsBars()
        {
            var info = new TradeSystemInfo(Guid.NewGuid(), false, typeof(ProbeTradeSystem));
            var bars = new FakeBarSeries(10, 12, 11, 13, 15, 14, 16, 18);
            ProbeTradeSystem probe = null;
            Host.WithoutWpf(() => probe = (ProbeTradeSystem)new ProgramFactory(null)
                .CreateProgram(info, bars, null, Host.DataProvider(), null, Host.ActiveController()));
            bars.RaiseBarsChanged(IndexRange.FromIndex(8));
            bars.Add(17);
            bars.RaiseBarsChanged(IndexRange.FromIndex(9));

            Assert.Same(info, probe.Info);
            Assert.Equal(new[] { "Init 2", "Quote", "Quote", "Bar" }, probe.Calls);
            // (16 + 18) / 2 over bars 7..8
            Assert.Equal(17.0, probe.Average, 9);
        }
    }
}

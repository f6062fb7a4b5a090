using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Common.Tools;
using GarsaVik.Common.Infrastructure.Interfaces.History;
using Xunit;

namespace Tests.CommonTools
{
    // Every step of the bar builder that takes a tick (opening, updating, closing a bar) logs a text
    // from the hidden string table, which is not available here, so only the rule that places each tick
    // in its bar is reached: the bar start computed from the bar key. The constructor logs too, so the
    // builder is made without it and given its bars directly; the expiry check and GetBar then run.
    public class BarTests
    {
        private sealed class Bar : IBuildingBar
        {
            public Guid InstrumentID { get; set; }
            public BarPeriod BarPeriod { get; set; }
            public int PeriodsCount { get; set; }
            public DateTime StartTime { get; set; }
            public DateTime EndTime => StartTime;
            public double OpenPrice { get; set; }
            public double ClosePrice { get; set; }
            public double MaxPrice { get; set; }
            public double MinPrice { get; set; }
            public double Volume { get; set; }
            public int TicksCount { get; set; }
        }

        private static DateTime BarStart(BarPeriod period, DateTime keyStart, int count, DateTime tick)
        {
            Type builder = typeof(BarKey).Assembly.GetType("Common.Tools.BarBuilder`1").MakeGenericType(typeof(Bar));
            MethodInfo start = builder.GetMethod("GetBarStartTime", BindingFlags.NonPublic | BindingFlags.Static);
            return (DateTime)start.Invoke(null, new object[] { new BarKey(period, keyStart, count), tick });
        }

        private static IBarBuilder<Bar> Builder(Dictionary<BarKey, Bar> bars)
        {
            Type type = typeof(BarKey).Assembly.GetType("Common.Tools.BarBuilder`1").MakeGenericType(typeof(Bar));
            object builder = FormatterServices.GetUninitializedObject(type);
            type.GetField("_syncLock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(builder, new ReaderWriterLockSlim());
            type.GetField("_bars", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(builder, bars);
            return (IBarBuilder<Bar>)builder;
        }

        [Fact]
        public void BarsExpireAtTheGivenTimeNotAtTheClock()
        {
            var day = new DateTime(2020, 3, 2);
            var key = new BarKey(BarPeriod.Minute, day, 5);
            var bar = new Bar { StartTime = day.AddHours(9).AddMinutes(5) };
            IBarBuilder<Bar> builder = Builder(new Dictionary<BarKey, Bar> { { key, bar } });
            // Replaying that morning at 09:04, the bar ending at 09:05 is still open.
            builder.ShowPane(day.AddHours(9).AddMinutes(4));
            Assert.Same(bar, builder.GetBar(key));
        }

        [Fact]
        public void GetBarReturnsTheBarOfTheGivenKey()
        {
            var day = new DateTime(2020, 3, 2);
            var fiveMinutes = new BarKey(BarPeriod.Minute, day, 5);
            var bar = new Bar();
            IBarBuilder<Bar> builder = Builder(new Dictionary<BarKey, Bar> { { new BarKey(BarPeriod.Minute, day, 1), new Bar() }, { fiveMinutes, bar } });
            Assert.Same(bar, builder.GetBar(fiveMinutes));
        }

        [Fact]
        public void TicksFallIntoTheBarOfTheirPeriod()
        {
            var day = new DateTime(2020, 3, 2);
            Assert.Equal(day.AddHours(9).AddMinutes(10), BarStart(BarPeriod.Minute, day.AddHours(9), 5, day.AddHours(9).AddMinutes(13).AddSeconds(40)));
            Assert.Equal(day.AddHours(12), BarStart(BarPeriod.Hour, day.AddHours(8), 4, day.AddHours(15).AddMinutes(59)));
            Assert.Equal(day.AddDays(2), BarStart(BarPeriod.Daily, day, 2, day.AddDays(3).AddHours(23)));
        }

        [Fact]
        public void BarKeysMustStartOnTheirPeriod()
        {
            var at = new DateTime(2020, 3, 2, 9, 30, 0);
            Assert.Throws<ArgumentOutOfRangeException>(() => new BarKey(BarPeriod.Hour, at));
            Assert.Throws<ArgumentOutOfRangeException>(() => new BarKey(BarPeriod.Daily, at));
            Assert.Equal(new BarKey(BarPeriod.Minute, at, 5), new BarKey(BarPeriod.Minute, at, 5));
            Assert.NotEqual(new BarKey(BarPeriod.Minute, at, 5), new BarKey(BarPeriod.Minute, at, 1));
        }
    }
}

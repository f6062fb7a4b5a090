using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.MarketData.CreatorBar;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using Xunit;

namespace Tests.GarsaVikModel
{
    public class StateProbe
    {
        [Parameter("Period", DefaultValue = 14)]
        public int Period { get; set; }

        [Parameter("Method", DefaultValue = MaMethods.Sma)]
        public MaMethods Method { get; set; }

        [Series("Line", Color = Color.Blue, Width = 2, DashStyle = LineDashStyle.Dot)]
        public IIndicatorSeries Line { get; set; }
    }

    public enum ProbeSide { Buy, Sell }

    public class SideProbe
    {
        [Parameter("Side", DefaultValue = ProbeSide.Buy)]
        public ProbeSide Side { get; set; }
    }

    public class ChartStateTests
    {
        private static T RoundTrip<T>(T value)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void ExportedBarsCrossDomainsThroughProtobuf()
        {
            var time = new DateTime(2020, 3, 2, 10, 0, 0, DateTimeKind.Utc);
            var bars = new SeriesRange<Bar>(new IndexRange(5, 6), new Bar[]
            {
                new Bar(time, 1.1, 1.2, 1.3, 1.0, 7),
                new BuildingBar(time.AddMinutes(1), 1.2, 1.25, 1.4, 1.15, 3)
            });

            var copy = RoundTrip(bars);

            Assert.Equal(5, copy.Range.From);
            Assert.Equal(6, copy.Range.To);
            Assert.Equal(time, copy.Values[0].Time);
            Assert.True(bars.Values[0].IsEqualsData(copy.Values[0]));
            Assert.Equal(7, copy.Values[0].TickCount);
            Assert.IsType<BuildingBar>(copy.Values[1]);
            Assert.True(bars.Values[1].IsEqualsData(copy.Values[1]));
        }

        [Fact]
        public void IndicatorStateSavesAndLoadsParametersSeriesAndLevels()
        {
            var parameters = new ParameterCollection(typeof(StateProbe));
            parameters.Parameters.Single(p => p.Key == "Period").Value = 20;
            parameters.Parameters.Single(p => p.Key == "Method").Value = MaMethods.Ema;
            var line = typeof(StateProbe).GetProperty("Line");
            var saved = new IndicatorState
            {
                Parameters = ((IStateful<ParameterState[]>)parameters).GetState(),
                Series = new[] { ((IStateful<SeriesState>)new SeriesProperties(line)).GetState() },
                IndicatorLevels = new[] { ((IStateful<IndicatorLevelState>)new IndicatorLevel("Max", 70)).GetState() }
            };
            var serializer = new DataContractSerializer(typeof(IndicatorState), new[] { typeof(MaMethods) });
            IndicatorState loaded;
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, saved);
                stream.Position = 0;
                loaded = (IndicatorState)serializer.ReadObject(stream);
            }

            var restored = new ParameterCollection(typeof(StateProbe));
            ((IStateful<ParameterState[]>)restored).SetState(loaded.Parameters);
            var series = new SeriesProperties(line) { Color = Color.Red, Width = 1, DashStyle = LineDashStyle.Solid };
            ((IStateful<SeriesState>)series).SetState(loaded.Series[0]);
            var level = new IndicatorLevel();
            ((IStateful<IndicatorLevelState>)level).SetState(loaded.IndicatorLevels[0]);

            Assert.Equal(20, restored.Parameters.Single(p => p.Key == "Period").Value);
            Assert.Equal(MaMethods.Ema, restored.Parameters.Single(p => p.Key == "Method").Value);
            Assert.Equal(Color.Blue, series.Color);
            Assert.Equal(2, series.Width);
            Assert.Equal(LineDashStyle.Dot, series.DashStyle);
            Assert.Equal("Max", level.Name);
            Assert.Equal(70, level.Value);
        }

        [Fact]
        public void ParameterOfATypeFromAnotherAssemblyLoads()
        {
            var parameters = new ParameterCollection(typeof(SideProbe));
            parameters.Parameters[0].Value = ProbeSide.Sell;

            var restored = new ParameterCollection(((IStateful<ParameterState[]>)parameters).GetState());

            Assert.Equal(ProbeSide.Sell, restored.Parameters[0].Value);
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>The bar-series factory and the charts manager that the MEF host makes (part 008).</summary>
    public class ChartsTests
    {
        /// <summary>
        /// A trend line of its type and text only (the terminal's tool class holds WPF colours, which
        /// do not load under Mono).
        /// </summary>
        private sealed class Tool : IChartTool
        {
            public Tool(Guid id, ChartToolState state)
            {
                Id = id;
                SetState(state);
            }

            public Guid Id { get; }
            public int Order { get; set; }
            public ToolType Type { get; private set; }
            public string Text { get; set; }
            public IChartToolProperties Properties { get; set; }
            public IChartPointCollection Points => null;
            public System.Windows.Point[] ClientPoints => null;
            public IChart Owner { get; set; }
            public IInstrumentPositioning InstrumentPositioning => null;
            public event EventHandler Changed;
            public void ReportChanged() => Changed?.Invoke(this, EventArgs.Empty);
            public ChartToolState GetState() => new ChartToolState { Type = Type, Text = Text };
            public void SetState(ChartToolState state)
            {
                Type = state.Type;
                Text = state.Text;
            }
        }

        /// <summary>
        /// The charts repository as the client database keeps it: chart states and tool states by id,
        /// read back into the store's chart class.
        /// </summary>
        private sealed class ChartsStore : IChartsRepository
        {
            private readonly Dictionary<Guid, ChartState> charts = new Dictionary<Guid, ChartState>();
            private readonly Dictionary<Guid, Tuple<Guid, ChartToolState>> tools = new Dictionary<Guid, Tuple<Guid, ChartToolState>>();

            public void Update(IChart item) => charts[item.Id] = ((IStateful<ChartState>)item).GetState();

            public Task<int> SaveChartTool(Guid chartId, IChartTool tool)
            {
                tools[tool.Id] = Tuple.Create(chartId, tool.GetState());
                return Task.FromResult(1);
            }

            public IChart FindChart(Guid chartId, IInstrumentsProcessor instrumentsProcessor, IBarSeriesFactory seriesFactory, IIndicatorsManager indicatorsManager)
            {
                ChartState state;
                if (!charts.TryGetValue(chartId, out state))
                    return null;
                var chartTools = tools.Where(t => t.Value.Item1 == chartId).Select(t => (IChartTool)new Tool(t.Key, t.Value.Item2));
                return new ChartInfo(state, null, instrumentsProcessor, seriesFactory, indicatorsManager, chartTools.ToArray());
            }

            public Task DeleteChart(Guid chartId)
            {
                charts.Remove(chartId);
                foreach (var tool in tools.Where(t => t.Value.Item1 == chartId).ToArray())
                    tools.Remove(tool.Key);
                return Task.FromResult(0);
            }

            public Task DeleteChartTool(Guid toolId)
            {
                tools.Remove(toolId);
                return Task.FromResult(0);
            }

            public void Add(IChart item) => throw new NotSupportedException();
            public void Remove(IChart item) => throw new NotSupportedException();
            public IChart FindBy(Guid key) => throw new NotSupportedException();
            public IEnumerable<IChart> FindAll() => throw new NotSupportedException();
        }

        private readonly DomainEventService events = new DomainEventService();
        private readonly BarsService bars = new BarsService();
        private readonly LiveInstrumentsProcessor instruments;
        private readonly LiveBarSeriesFactory factory;
        private readonly ClientInstrument eurusd;

        /// <summary>The instruments processor with EURUSD logged in, and the factory composed as the host composes it.</summary>
        public ChartsTests()
        {
            instruments = new LiveInstrumentsProcessor(new QuoteService(), bars, events, null, null);
            factory = new LiveBarSeriesFactory(events, instruments, null, null);
            new CompositionContainer().ComposeParts(factory, bars);

            var usd = new Currency(Guid.NewGuid(), "USD", true);
            eurusd = new ClientInstrument(Guid.NewGuid(), "EURUSD", new Currency(Guid.NewGuid(), "EUR", false), usd, 5, 2, "", 5, events);
            var account = new ClientAccount(Guid.NewGuid(), "1001", default(AccountCategory), null, 100, 50, usd, 0m, new ClientPosition[0],
                new List<InstrumentTradeConditions> { new InstrumentTradeConditions(eurusd.Id, 0, 0, 0, 0, 0, 0, events, eurusd) }, events,
                null, null, null, null, null, null, false);
            events.Publish(new AccountLoggedInEvent(account, false));
        }

        private void Tick(DateTime time, PriceType side, double price) =>
            events.Publish(eurusd.Id, new QuotesReceivedEvent(new[] { new Tick(eurusd.Id, time, side, price, 1) }));

        [Fact]
        public void SeriesTakesThePreparedBarsFromTheBarsServiceAndTheTicksBuildItsNewestBar()
        {
            var ten = new DateTime(2024, 3, 4, 10, 0, 0);
            bars.Answer = Task.FromResult<IList<Bar>>(new List<Bar>
            {
                new Bar(ten, 1.10, 1.11, 1.12, 1.09, 5),
                new Bar(ten.AddMinutes(1), 1.11, 1.12, 1.13, 1.10, 5)
            });
            var series = factory.Create(eurusd.Id, Period.M1, PriceType.Bid);
            var chartId = Guid.NewGuid();
            series.AttachChart(chartId);
            var preparing = new List<IndexRange>();
            var changed = new List<IndexRange>();
            var grown = new List<BarRangeChangedEvent>();
            series.BarsPreparing += (s, r) => preparing.Add(r);
            series.BarsChanged += (s, r) => changed.Add(r);
            events.Subscribe<BarRangeChangedEvent>(chartId, grown.Add);

            Assert.Equal(5, series.PriceScale);
            Assert.True(series.Range.IsEmpty);
            int first = TimeConverter.DateTimeToIndex(ten, Period.M1), second = first + 1, third = first + 2;
            series.PrepareRange(new IndexRange(first, second));
            series.PrepareRange(new IndexRange(first, second));
            Assert.Equal(ten, bars.Asked.Single().Start);
            Assert.Equal(2, bars.Asked.Single().Frames);
            Assert.Equal(new[] { new IndexRange(first, second) }, preparing);
            Assert.Equal(new[] { new IndexRange(first, second) }, changed);
            Assert.Equal(new IndexRange(first, second), series.Range);
            Assert.Equal(1.12, series[second].Close);
            Assert.Equal(second, grown.Single().NewRange.To);

            // A tick in the last bar's minute moves its close; an ask tick leaves the bid series alone.
            Tick(ten.AddSeconds(90), PriceType.Bid, 1.14);
            Tick(ten.AddSeconds(95), PriceType.Ask, 1.50);
            Assert.Equal(1.14, series[second].Close);
            Assert.Equal(1.14, series[second].High);
            Assert.Equal(1.11, series[second].Open);
            Assert.Equal(IndexRange.FromIndex(second), changed.Last());
            Assert.Single(grown);

            // A tick of the next minute opens a new bar; the chart hears that the range grew.
            Tick(ten.AddMinutes(2).AddSeconds(5), PriceType.Bid, 1.15);
            Assert.Equal(new IndexRange(first, third), series.Range);
            Assert.Equal(third, series.MaxRange.To);
            Assert.Equal(1.15, series[third].Open);
            Assert.Equal(third, grown.Last().NewRange.To);

            // A chart reading past the bars gets empty bars at their times.
            var exported = series.ExportRange(new IndexRange(second, third + 1));
            Assert.Equal(new[] { 1.14, 1.15 }, exported.Values.Take(2).Select(b => b.Close));
            Assert.True(exported.Values[2].IsEmpty);
            Assert.Equal(ten.AddMinutes(3), exported.Values[2].Time);
        }

        [Fact]
        public void RangeWhoseLoadFailedIsAskedForAgain()
        {
            var series = factory.Create(eurusd.Id, Period.H1, PriceType.Bid);
            var range = new IndexRange(1000, 1010);
            bars.Answer = Task.FromException<IList<Bar>>(new InvalidOperationException("no connection"));
            series.PrepareRange(range);
            bars.Answer = Task.FromResult<IList<Bar>>(new List<Bar>());
            series.PrepareRange(range);
            Assert.Equal(2, bars.Asked.Count);
        }

        [Fact]
        public void ChartWithAToolIsSavedAndReadBackThroughTheChartsManager()
        {
            var store = new ChartsStore();
            var manager = new LiveChartsManager(factory, store, instruments, null, null, events);

            var chart = manager.NewChart(Guid.Empty);
            Assert.NotEqual(Guid.Empty, chart.Id);
            Assert.Equal(eurusd.Id, chart.BarSeries.InstrumentId);

            var tool = new Tool(Guid.NewGuid(), new ChartToolState { Type = ToolType.TrendLine, Text = "support" });
            chart.AddTool(tool);
            manager.AddChartTool(chart, tool);
            chart.SetInstrument(eurusd.Id, Period.M1, PriceType.Bid);
            manager.StoreChart(chart);

            var reopened = manager.FindChart(chart.Id);
            Assert.NotSame(chart, reopened);
            Assert.Equal(Period.M1, reopened.BarSeries.Period);
            Assert.Equal(tool.Id, reopened.ChartTools.Single().Id);
            Assert.Equal("support", reopened.ChartTools.Single().Text);

            manager.RemoveChartTool(chart, tool);
            Assert.Empty(manager.FindChart(chart.Id).ChartTools);
            manager.DeleteChart(chart);
            Assert.Null(manager.FindChart(chart.Id));
        }
    }
}

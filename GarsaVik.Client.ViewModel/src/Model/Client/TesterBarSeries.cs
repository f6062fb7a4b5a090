using System;
using System.Collections.Generic;
using GarsaVik.Model;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.MarketData.CreatorBar;
using GarsaVik.Model.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The tester's bar-series factory: a series of the test's instrument takes the history that the
    /// tester's quotes loaded (a series of another period builds its bars from it), then each tick
    /// of the run goes into its building bar, so it holds the bars up to the tester's time.
    /// </summary>
    public sealed class TesterBarSeriesFactory : IBarSeriesFactory
    {
        private readonly TesterQuotes quotes;
        private readonly IEventManager eventManager;
        private readonly IInstrumentsProcessor instrumentsProcessor;
        private readonly List<TesterBarSeries> series = new List<TesterBarSeries>();

        public TesterBarSeriesFactory(TesterQuotes quotes, IEventManager eventManager, IInstrumentsProcessor instrumentsProcessor)
        {
            this.quotes = quotes;
            this.eventManager = eventManager;
            this.instrumentsProcessor = instrumentsProcessor;
            quotes.HistoryLoaded += (sender, args) => Each(s => s.LoadHistory());
        }

        public IBarSeries Create(Guid instrumentId, Period period, PriceType priceType)
        {
            var instrument = instrumentsProcessor.TestPartition[instrumentId];
            var created = new TesterBarSeries(this, instrumentId, period, priceType, instrument == null ? -1 : instrument.PriceScale);
            lock (series)
                series.Add(created);
            created.LoadHistory();
            return created;
        }

        /// <summary>
        /// A tick of the run.
        /// </summary>
        public void Add(Tick quote)
        {
            Each(s => s.Add(quote));
        }

        private void Each(Action<TesterBarSeries> action)
        {
            TesterBarSeries[] targets;
            lock (series)
                targets = series.ToArray();
            foreach (var target in targets)
                action(target);
        }

        private sealed class TesterBarSeries : Marshallable, IBarSeries
        {
            private readonly TesterBarSeriesFactory factory;
            private readonly DataSeries<Bar> bars = new DataSeries<Bar>();
            private readonly List<Guid> charts = new List<Guid>();
            private readonly object syncRoot = new object();

            public TesterBarSeries(TesterBarSeriesFactory factory, Guid instrumentId, Period period, PriceType priceType, int priceScale)
            {
                this.factory = factory;
                InstrumentId = instrumentId;
                Period = period;
                PriceType = priceType;
                PriceScale = priceScale;
            }

            public Guid InstrumentId { get; }

            public Period Period { get; }

            public PriceType PriceType { get; }

            public int PriceScale { get; }

            public Bar this[int index]
            {
                get { return bars[index] ?? Bar.GetEmptyBar(); }
                set { bars[index] = value; }
            }

            public IndexRange Range
            {
                get { return bars.Range; }
            }

            /// <summary>
            /// No bar exists past the tester's time.
            /// </summary>
            public IndexRange MaxRange
            {
                get { return Range; }
            }

            public event EventHandler<IndexRange> BarsChanged;

            public event EventHandler<IndexRange> BarsPreparing;

            /// <summary>
            /// The series holds all it has: the part of the range it holds is announced.
            /// </summary>
            public void PrepareRange(IndexRange range)
            {
                var held = range.Intersect(Range);
                if (held.IsEmpty)
                    return;
                BarsPreparing?.Invoke(this, held);
                BarsChanged?.Invoke(this, held);
            }

            public SeriesRange<Bar> ExportRange(IndexRange range)
            {
                var values = bars.GetRange(range);
                for (var i = 0; i < values.Length; i++)
                {
                    if (values[i] == null)
                        values[i] = new Bar(IndexToDateTime(range.From + i), double.NaN, double.NaN, double.NaN, double.NaN, 0);
                }
                return new SeriesRange<Bar>(range, values);
            }

            public void AttachChart(Guid chartId)
            {
                lock (charts)
                {
                    if (!charts.Contains(chartId))
                        charts.Add(chartId);
                }
            }

            public void DetachChart(Guid chartId)
            {
                lock (charts)
                    charts.Remove(chartId);
            }

            public DateTime IndexToDateTime(int index)
            {
                return TimeConverter.IndexToDateTime(index, Period);
            }

            /// <summary>
            /// The history of the instrument's price side; bars of the test's period are taken as
            /// they are, those of another period are built from their prices.
            /// </summary>
            internal void LoadHistory()
            {
                IList<Bar> history;
                if (InstrumentId != factory.quotes.InstrumentId || !factory.quotes.History.TryGetValue(PriceType, out history) || history.Count == 0)
                    return;
                IndexRange before;
                lock (syncRoot)
                {
                    before = Range;
                    foreach (var bar in history)
                    {
                        if (Period == factory.quotes.Period)
                            bars[TimeConverter.DateTimeToIndex(bar.Time, Period)] = bar;
                        else
                            foreach (var price in new[] { bar.Open, bar.High, bar.Low, bar.Close })
                                Build(new Tick(InstrumentId, bar.Time, PriceType, price, 1));
                    }
                }
                OnChanged(Range, before);
            }

            internal void Add(Tick quote)
            {
                if (quote.InstrumentId != InstrumentId || quote.Type != PriceType)
                    return;
                IndexRange before;
                int index;
                lock (syncRoot)
                {
                    before = Range;
                    index = Build(quote);
                }
                OnChanged(IndexRange.FromIndex(index), before);
            }

            protected override void OnDispose()
            {
                lock (factory.series)
                    factory.series.Remove(this);
            }

            private int Build(Tick quote)
            {
                var index = TimeConverter.DateTimeToIndex(quote.Time, Period);
                var stored = bars[index];
                var building = stored as BuildingBar;
                if (building == null)
                {
                    building = stored == null
                        ? new BuildingBar(IndexToDateTime(index))
                        : new BuildingBar(stored.Time, stored.Open, stored.Close, stored.High, stored.Low, stored.TickCount);
                    bars[index] = building;
                }
                building.UpdateFrom(quote);
                return index;
            }

            private void OnChanged(IndexRange changed, IndexRange before)
            {
                if (changed.IsEmpty)
                    return;
                BarsChanged?.Invoke(this, changed);
                var after = Range;
                if (after.From == before.From && after.To == before.To)
                    return;
                Guid[] attached;
                lock (charts)
                    attached = charts.ToArray();
                foreach (var chartId in attached)
                    factory.eventManager.Publish(chartId, new BarRangeChangedEvent(before, after));
            }
        }
    }
}

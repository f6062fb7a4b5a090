using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using GarsaVik.Model;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.MarketData.CreatorBar;
using GarsaVik.Model.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The bar-series factory: a series of an instrument, period and price type takes the bars of
    /// the ranges prepared on it from the bars service, and the instruments processor's ticks build
    /// its newest bar. The charts a series is attached to hear when its range grows.
    /// </summary>
    [Export(typeof(IBarSeriesFactory))]
    public sealed class LiveBarSeriesFactory : IBarSeriesFactory
    {
        private readonly IEventManager eventManager;
        private readonly IInstrumentsProcessor instrumentsProcessor;

        /// <summary>
        /// Held weakly: a series stays current while its users hold it, whoever disposes it.
        /// </summary>
        private readonly List<WeakReference<BarSeries>> series = new List<WeakReference<BarSeries>>();

        public LiveBarSeriesFactory(IEventManager eventManager, IInstrumentsProcessor instrumentsProcessor, BuilderTreeFunctionType builderTree,
            IProgramsManager programsManager)
        {
            this.eventManager = eventManager;
            this.instrumentsProcessor = instrumentsProcessor;
            eventManager.Subscribe<QuoteChangedEvent<Instrument>>(OnQuote);
        }

        /// <summary>
        /// The bar history: the bars service that the host composes.
        /// </summary>
        [Import]
        private IBarProvider BarsService { get; set; }

        /// <summary>
        /// A series that the instruments processor does not know has the price scale -1.
        /// </summary>
        public IBarSeries Create(Guid instrumentId, Period period, PriceType priceType)
        {
            var instrument = instrumentsProcessor.Instruments[instrumentId];
            var created = new BarSeries(this, instrumentId, period, priceType, instrument == null ? -1 : instrument.PriceScale);
            lock (series)
                series.Add(new WeakReference<BarSeries>(created));
            return created;
        }

        private void OnQuote(QuoteChangedEvent<Instrument> message)
        {
            var targets = new List<BarSeries>();
            lock (series)
            {
                series.RemoveAll(reference =>
                {
                    BarSeries held;
                    if (!reference.TryGetTarget(out held))
                        return true;
                    if (held.InstrumentId == message.Quote.InstrumentId)
                        targets.Add(held);
                    return false;
                });
            }
            foreach (var target in targets)
                target.Add(message.Quote);
        }

        /// <summary>
        /// The bars by their index on the period's time grid; Range spans the bars held, MaxRange
        /// reaches from the grid's start to the bar of the server's time.
        /// </summary>
        private sealed class BarSeries : Marshallable, IBarSeries
        {
            private readonly LiveBarSeriesFactory factory;
            private readonly DataSeries<Bar> bars = new DataSeries<Bar>();
            private readonly List<Guid> charts = new List<Guid>();
            private readonly object syncRoot = new object();
            private IndexRange requested = IndexRange.Empty;

            public BarSeries(LiveBarSeriesFactory factory, Guid instrumentId, Period period, PriceType priceType, int priceScale)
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

            /// <summary>
            /// An index that holds no bar gives the empty bar.
            /// </summary>
            public Bar this[int index]
            {
                get { return bars[index] ?? Bar.GetEmptyBar(); }
                set { bars[index] = value; }
            }

            public IndexRange Range
            {
                get { return bars.Range; }
            }

            public IndexRange MaxRange
            {
                get
                {
                    var serverTime = factory.instrumentsProcessor.LastTickTime;
                    var to = serverTime == DateTime.MinValue ? Range.To : Math.Max(Range.To, TimeConverter.DateTimeToIndex(serverTime, Period));
                    return new IndexRange(0, to);
                }
            }

            public event EventHandler<IndexRange> BarsChanged;

            public event EventHandler<IndexRange> BarsPreparing;

            /// <summary>
            /// Asks the bars service once for a range not asked for before; the bars arrive with
            /// BarsChanged. A failed request lets the range be asked for again.
            /// </summary>
            public void PrepareRange(IndexRange range)
            {
                if (range.IsEmpty)
                    return;
                lock (syncRoot)
                {
                    if (requested.IsIncludes(range))
                        return;
                    requested = requested.Expand(range);
                }
                BarsPreparing?.Invoke(this, range);
                var frames = new[] { new DateFrame(IndexToDateTime(range.From), range.Length) };
                factory.BarsService.GetBarsPackByPeriod(InstrumentId, Period, PriceType, frames)
                    .ContinueWith(OnBarsLoaded, TaskContinuationOptions.ExecuteSynchronously);
            }

            /// <summary>
            /// Gaps come as empty bars at their index's time.
            /// </summary>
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
            /// A tick of the series' price type (of either for Both) goes into the bar of its time;
            /// a bar that the service gave is carried on as the bar being built.
            /// </summary>
            internal void Add(Tick quote)
            {
                if (PriceType != PriceType.Both && quote.Type != PriceType)
                    return;
                var index = TimeConverter.DateTimeToIndex(quote.Time, Period);
                IndexRange before;
                lock (syncRoot)
                {
                    before = Range;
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
                }
                OnChanged(IndexRange.FromIndex(index), before);
            }

            /// <summary>
            /// The service's bar joins the bar being built at its index; its close stays the last tick's.
            /// </summary>
            private void OnBarsLoaded(Task<IList<Bar>> task)
            {
                if (task.Status != TaskStatus.RanToCompletion)
                {
                    lock (syncRoot)
                        requested = Range;
                    return;
                }
                var loaded = IndexRange.Empty;
                IndexRange before;
                lock (syncRoot)
                {
                    before = Range;
                    foreach (var bar in task.Result)
                    {
                        var index = TimeConverter.DateTimeToIndex(bar.Time, Period);
                        var building = bars[index] as BuildingBar;
                        if (building == null || !building.UpdateFrom(bar))
                            bars[index] = bar;
                        loaded = loaded.Expand(index);
                    }
                }
                if (!loaded.IsEmpty)
                    OnChanged(loaded, before);
            }

            private void OnChanged(IndexRange changed, IndexRange before)
            {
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

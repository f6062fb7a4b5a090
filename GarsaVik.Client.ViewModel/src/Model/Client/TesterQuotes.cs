using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The tester's quotes: the bars of a test, loaded through the terminal's bars service (the
    /// history before the start and the bars of the range), and the ticks modelled from the bars of
    /// the range, a bid and an ask at each tick. None takes a bar's own prices: its open, the high
    /// or low nearer to it, the other one, its close; Balanced adds a tick at every point between
    /// them. The ask is the bid plus the spread in points, a random one up to it when dynamic, or
    /// the difference of the Ask and Bid bars' opens when real.
    /// </summary>
    public sealed class TesterQuotes : IQuoteService, IModelledQuotes
    {
        /// <summary>
        /// The bytes of a bar: its time, four prices and tick count.
        /// </summary>
        private const int BarSize = 44;

        private readonly IBarProvider barsService;
        private readonly Guid instrumentId;
        private readonly Period period;
        private readonly DateTime from;
        private readonly DateTime to;
        private readonly int historyDepth;
        private readonly ModelingType modelingType;
        private readonly int spread;
        private readonly bool isDynamicSpread;
        private readonly bool isRealSpread;
        private readonly double point;
        private readonly List<Guid> active = new List<Guid>();
        private readonly Random random = new Random();
        private Tick[] quotes = new Tick[0];

        public TesterQuotes(IBarProvider barsService, Instrument instrument, Guid instrumentId, Period period, DateTime from,
            DateTime to, int historyDepth, ModelingType modelingType, int spread, bool isDynamicSpread, bool isRealSpread)
        {
            this.barsService = barsService;
            this.instrumentId = instrumentId;
            this.period = period;
            this.from = from;
            this.to = to;
            this.historyDepth = historyDepth;
            this.modelingType = modelingType;
            this.spread = spread;
            this.isDynamicSpread = isDynamicSpread;
            this.isRealSpread = isRealSpread;
            point = instrument == null ? 0 : instrument.Point;
            History = new Dictionary<PriceType, IList<Bar>> { { PriceType.Bid, new Bar[0] }, { PriceType.Ask, new Bar[0] } };
            IPammStopLossHistory = new List<Tuple<Guid, DateTime, DateTime?, int>>();
        }

        public Guid InstrumentId => instrumentId;

        public Period Period => period;

        /// <summary>
        /// The bars before the start, of each price side; the series take them when they are loaded.
        /// </summary>
        public Dictionary<PriceType, IList<Bar>> History { get; }

        public event EventHandler HistoryLoaded;

        public IEnumerable<Guid> ActiveInstruments
        {
            get
            {
                lock (active)
                    return active.ToArray();
            }
        }

        public List<Tuple<Guid, DateTime, DateTime?, int>> IPammStopLossHistory { get; }

        public Tick[] GetModelledTicks()
        {
            return quotes;
        }

        /// <summary>
        /// Loads and models the test's bars on a worker, reporting the bars and bytes loaded.
        /// </summary>
        public Task Subscribe(Guid[] instrumentId)
        {
            lock (active)
                active.AddRange(instrumentId.Except(active));
            var progress = new Progress<BarsLoadingProgress>();
            var task = new ProgressTask<BarsLoadingProgress>(() => Load(progress), progress);
            task.Start();
            return task;
        }

        public Task Unsubscribe(Guid[] instrumentId)
        {
            lock (active)
                active.RemoveAll(instrumentId.Contains);
            return Task.FromResult(true);
        }

        private void Load(IProgress<BarsLoadingProgress> progress)
        {
            var first = TimeConverter.DateTimeToIndex(from, period);
            var count = Math.Max(0, TimeConverter.DateTimeToIndex(to, period) - first);
            var frames = new[] { new DateFrame(TimeConverter.IndexToDateTime(first - historyDepth, period), historyDepth + count) };
            var total = frames[0].Frames * 2;
            progress.Report(new BarsLoadingProgress(0, total, 0, (long)total * BarSize));
            var bid = barsService.GetBarsPackByPeriod(instrumentId, period, PriceType.Bid, frames).Result;
            progress.Report(new BarsLoadingProgress(total / 2, total, (long)total / 2 * BarSize, (long)total * BarSize));
            var ask = barsService.GetBarsPackByPeriod(instrumentId, period, PriceType.Ask, frames).Result;
            progress.Report(new BarsLoadingProgress(total, total, (long)total * BarSize, (long)total * BarSize));
            History[PriceType.Bid] = bid.Where(b => b.Time < from).OrderBy(b => b.Time).ToArray();
            History[PriceType.Ask] = ask.Where(b => b.Time < from).OrderBy(b => b.Time).ToArray();
            var asks = ask.GroupBy(b => b.Time).ToDictionary(g => g.Key, g => g.First());
            quotes = bid.Where(b => b.Time >= from && b.Time < to).OrderBy(b => b.Time)
                .SelectMany(b => Ticks(b, asks.TryGetValue(b.Time, out var a) ? a : null)).ToArray();
            HistoryLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The ticks of a bid bar, spread evenly over its period.
        /// </summary>
        private IEnumerable<Tick> Ticks(Bar bar, Bar askBar)
        {
            var highFirst = bar.High - bar.Open <= bar.Open - bar.Low;
            var path = new List<double> { bar.Open, highFirst ? bar.High : bar.Low, highFirst ? bar.Low : bar.High, bar.Close };
            var prices = new List<double> { path[0] };
            for (var i = 1; i < path.Count; i++)
            {
                var steps = modelingType == ModelingType.Balanced && point > 0 ? (int)Math.Round(Math.Abs(path[i] - path[i - 1]) / point) : 1;
                for (var step = 1; step <= Math.Max(1, steps); step++)
                    prices.Add(path[i - 1] + (path[i] - path[i - 1]) * step / Math.Max(1, steps));
            }
            var length = period.NextTime(bar.Time) - bar.Time;
            for (var i = 0; i < prices.Count; i++)
            {
                var time = bar.Time + TimeSpan.FromTicks(length.Ticks * i / prices.Count);
                var ask = prices[i] + Spread(bar, askBar);
                yield return new Tick(instrumentId, time, PriceType.Bid, prices[i], 1);
                yield return new Tick(instrumentId, time, PriceType.Ask, ask, 1);
            }
        }

        private double Spread(Bar bar, Bar askBar)
        {
            if (isRealSpread && askBar != null)
                return askBar.Open - bar.Open;
            if (isDynamicSpread && spread > 0)
                return random.Next(1, spread + 1) * point;
            return spread * point;
        }
    }
}

/*
 * Keeps a local copy of another IBarSeries' bars and answers IBarSeries reads from that copy. The
 * constructor subscribes to the source's BarsChanged and BarsPreparing, caches its instrument,
 * period, price type, price scale and ranges, and loads the bars of its current Range. Each
 * BarsChanged either resets the copy (empty range, or a changed instrument or period) or refreshes
 * the ranges and merges the exported bars for the changed range, then re-raises the event with
 * this object as sender. Chart attachment and range preparation pass straight through to the
 * source, and OnDispose unhooks from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;

namespace GarsaVik.Model.Client.Chart
{
    public sealed class BarSeriesCrossDomain : Marshallable, IBarSeries
    {
        private IBarSeries _barSeries;
        private IndexRange _range;
        private IndexRange _preparedRange;

        /// <summary>
        /// Dense window of bars: _bars[i] is the bar at series index _startIndex + i, and null
        /// entries are indices not yet filled.
        /// </summary>
        private readonly List<Bar> _bars = new List<Bar>();

        public BarSeriesCrossDomain(IBarSeries barSeries)
        {
            _barSeries = barSeries;
            var isTransparentProxy = System.Runtime.Remoting.RemotingServices.IsTransparentProxy(barSeries);
            _barSeries.BarsChanged += BarSeriesOnBarsChanged;
            _barSeries.BarsPreparing += BarSeriesOnBarsPreparing;
            Reinit();
            _range = barSeries.MaxRange;
            _preparedRange = barSeries.Range;
            LoadData(_preparedRange);
        }

        public Bar this[int index]
        {
            // An index maps to _bars[index - _startIndex]; e.g. with _startIndex 100, index 103
            // reads _bars[3]. Indices outside Range, outside the list or on a null gap give
            // Bar.GetEmptyBar() instead of throwing.
            get
            {
                //Если вся серия пуста возвращаем пустой бар
                if (_bars.Count == 0)
                {
                    return Bar.GetEmptyBar();
                }
                //Начальный сдвиг серии относительно серии серверной
                var realIndex = index - _startIndex;
                //Если необходмый бар не находится в рамках загруженной части серии или серия короче на сервере и необходим элемент вне ее границ - возвращаем пустой бар
                if (!Range.IsIncludes(index) || realIndex >= _bars.Count || realIndex < 0 || _bars[realIndex] == null)
                {
                    return Bar.GetEmptyBar();
                }
                return _bars[realIndex];
            }
            set
            {
            }
        }

        public Guid InstrumentId
        {
            get { return _instrumentId; }
        }

        public Period Period
        {
            get { return _period; }
        }

        public PriceType PriceType
        {
            get { return _priceType; }
        }

        public int PriceScale
        {
            get { return _priceScale; }
        }

        public void AttachChart(Guid chartId)
        {
            _barSeries.AttachChart(chartId);
        }

        public void DetachChart(Guid chartId)
        {
            _barSeries.DetachChart(chartId);
        }

        public IndexRange MaxRange
        {
            get { return _range; }
        }

        public IndexRange Range
        {
            get { return _preparedRange; }
        }

        /// <summary>
        /// Returns early once disposed or for an empty range. Otherwise it only asks the source to
        /// prepare; the local copy is filled only in BarSeriesOnBarsChanged, so it changes when the
        /// source raises that event.
        /// </summary>
        public void PrepareRange(IndexRange range)
        {
            if (_barSeries == null || range.IsEmpty)
            {
                return;
            }
            _barSeries.PrepareRange(range);
        }

        /// <summary>
        /// This wrapper offers no export: the call always throws NotSupportedException.
        /// </summary>
        public SeriesRange<Bar> ExportRange(IndexRange range)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unhooks from the source first so its events no longer reach this object, then drops its
        /// own subscribers and bars; with _barSeries null, PrepareRange becomes a no-op.
        /// </summary>
        protected override void OnDispose()
        {
            _barSeries.BarsChanged -= BarSeriesOnBarsChanged;
            _barSeries.BarsPreparing -= BarSeriesOnBarsPreparing;

            _barsChangedEvent = null;
            _barsPreparingEvent = null;
            _bars.Clear();
            _barSeries = null;
        }

        private EventHandler<IndexRange> _barsChangedEvent;
        public event EventHandler<IndexRange> BarsChanged
        {
            add
            {
                _barsChangedEvent += value;
            }
            remove
            {
                _barsChangedEvent -= value;
            }
        }

        private EventHandler<IndexRange> _barsPreparingEvent;
        public event EventHandler<IndexRange> BarsPreparing
        {
            add
            {
                _barsPreparingEvent += value;
            }
            remove
            {
                _barsPreparingEvent -= value;
            }
        }

        public int DateTimeToIndex(DateTime dateTime)
        {
            // Uses the cached period, so conversions follow the source's period as of the last
            // Reinit.
            return TimeConverter.DateTimeToIndex(dateTime, Period);
        }

        public DateTime IndexToDateTime(int index)
        {
            return TimeConverter.IndexToDateTime(index, Period);
        }

        /// <summary>
        /// Forwards the source's BarsPreparing with this wrapper as sender and the same range;
        /// nothing is loaded at this stage.
        /// </summary>
        private void BarSeriesOnBarsPreparing(object sender, IndexRange e)
        {
            if (_barsPreparingEvent != null)
            {
                _barsPreparingEvent(this, e);
            }
        }

        /// <summary>
        /// An empty range signals reinitialisation, and a changed instrument or period also resets,
        /// so the old series' bars are cleared before any new ones are merged. For a non-empty
        /// range the ranges are refreshed and only the bars in e are fetched. Subscribers are then
        /// notified with the same e in every case.
        /// </summary>
        private void BarSeriesOnBarsChanged(object sender, IndexRange e)
        {
            //Список изменений = пуст при переинициализации
            var isEmptyRange = e.IsEmpty;
            //Если был сброшен инструмент, начать полную инициализацию
            if (isEmptyRange || _barSeries.InstrumentId != _instrumentId || _barSeries.Period != _period)
            {
                Reinit();
            }
            //Если была передача даных о барах
            if (!isEmptyRange)
            {
                _range = _barSeries.MaxRange;
                _preparedRange = _barSeries.Range;
                //Обновить локальный снимок серии
                LoadData(e);
            }
            //Сообщить об изменении диапазона
            if (_barsChangedEvent != null)
            {
                _barsChangedEvent(this, e);
            }
        }

        /// <summary>
        /// Fetches the bars for range from the source through ExportRange and merges them; an empty
        /// range or null Values leaves the copy untouched.
        /// </summary>
        private void LoadData(IndexRange range)
        {
            if (range.IsEmpty)
            {
                return;
            }
            var item = _barSeries.ExportRange(range);
            if (item.Values == null)
            {
                return;
            }
            UpdateBars(item.Values);
        }

        /// <summary>
        /// Places a bar by the index of its time and grows the list with null gaps as needed. E.g.
        /// with _startIndex 10 and 3 bars (10..12), index 7 prepends 3 nulls and sets _startIndex
        /// to 7, so 6 slots cover 7..12; index 15 then appends 15 - (7 + 6) + 1 = 3 nulls and lands
        /// in _bars[8].
        /// </summary>
        private void InsertBar(Bar bar)
        {
            bool isExtrapolated;
            var index = TimeConverter.DateTimeToIndex(bar.Time, Period, out isExtrapolated);
            // When the converter reports the index as extrapolated, the bar is replaced by one at
            // that index's own time with NaN prices and a final argument of 0.
            if (isExtrapolated)
            {
                bar = new Bar(IndexToDateTime(index), double.NaN, double.NaN, double.NaN, double.NaN, 0);
            }
            // The first bar anchors _startIndex, so the range checks that follow find it already
            // in place.
            if (_bars.Count == 0)
            {
                _startIndex = index;
                _bars.Add(bar);
            }
            if (index < _startIndex)
            {
                _bars.InsertRange(0, new Bar[_startIndex - index]);
                _startIndex = index;
            }
            if (index >= _bars.Count + _startIndex)
            {
                _bars.AddRange(new Bar[index - (_startIndex + _bars.Count) + 1]);
            }
            // An empty bar never overwrites a slot, so it cannot erase a bar already loaded there;
            // only the first bar is added above even when empty.
            if (!bar.IsEmpty)
            {
                _bars[index - _startIndex] = bar;
            }
        }

        private void UpdateBars(IEnumerable<Bar> bars)
        {
            foreach (var value in bars)
            {
                InsertBar(value);
            }
        }

        /// <summary>
        /// Copies the source's metadata and ranges and empties the local copy.
        /// BarSeriesOnBarsChanged compares the cached instrument and period against the source to
        /// detect a switch.
        /// </summary>
        private void Reinit()
        {
            _instrumentId = _barSeries.InstrumentId;
            _period = _barSeries.Period;
            _priceType = _barSeries.PriceType;
            _priceScale = _barSeries.PriceScale;

            _range = _barSeries.MaxRange;
            _preparedRange = _barSeries.Range;

            _bars.Clear();
            _startIndex = 0;
        }

        private int _startIndex;
        private Guid _instrumentId;
        private Period _period;
        private int _priceScale;
        private PriceType _priceType;
    }
}

/*
 * Wraps an IndicatorSeries and answers index reads from a local DataSeries that is filled only
 * when PrepareForAccess is called with a non-empty range. Range is a snapshot of the source's
 * range, refreshed by PrepareForAccess and Clear. Indexer writes go to the local copy, while
 * SetPreviosValue writes into the source series, and Changed subscriptions attach directly to the
 * source.
 */
using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Client.Development.Indicators
{
    /// <summary>
    /// Порт обеспечения расчета и доступа к серии индикатора для кросс доменного доступа к данной серии на клиенте.
    /// На сервере используется <see cref="IndicatorSeries"/> напрямую
    /// </summary>
    sealed class IndicatorSeriesCrossDomain : Marshallable, IIndicatorSeries
    {
        private readonly IndicatorSeries _indicatorSeries;
        private readonly DataSeries<double> _dataSeries;

        private IndexRange _range;

        public IndicatorSeriesCrossDomain(IndicatorSeries indicatorSeries, Func<int, bool> isBarIsStumb)
        {
            _dataSeries = new DataSeries<double>();
            _indicatorSeries = indicatorSeries;
            _range = _indicatorSeries.Range;
        }

        public double this[int index]
        {
            get { return _dataSeries[index]; }
            set { _dataSeries[index] = value; }
        }

        public IndexRange Range
        {
            get { return _range; }
        }

        public SeriesProperties Properties
        {
            get { return _indicatorSeries.Properties; }
        }

        public void PrepareForAccess(IndexRange range)
        {
            // Range is refreshed before the empty check, so even an empty request updates it.
            _range = _indicatorSeries.Range;
            if (range.IsEmpty) return;
            var values = _indicatorSeries.ExportRange(range);
            _dataSeries.ImportRange(values);
        }

        public event EventHandler Changed
        {
            add { _indicatorSeries.Changed += value; }
            remove { _indicatorSeries.Changed -= value; }
        }


        public void SetPreviosValue(int index)
        {
            // Works on the source series, not the local copy; e.g. index 5 receives the source's
            // value at index 4.
            _indicatorSeries[index] = _indicatorSeries[index - 1];
        }

        /// <summary>
        /// Both series are cleared so that reads cannot return local values left over from before
        /// the source was reset.
        /// </summary>
        public void Clear()
        {
            _indicatorSeries.Clear();
            _dataSeries.Clear();
            _range = _indicatorSeries.Range;
        }
    }
}

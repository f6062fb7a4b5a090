/*
 * Holds one output line of an indicator as a DataSeries of doubles indexed like the bar series it
 * was built for. Writes through the indexer turn positive or negative infinity into NaN, while
 * reads, range export and clearing pass straight to the inner series. Change notifications from
 * the series properties and the parameter collection are relayed as this object's own Changed
 * event until disposal detaches the handlers.
 */
using System;

using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Collections;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Reflection;
using GarsaVik.Model.Utility.Diagnostics;


namespace GarsaVik.Model.Client.Development.Indicators {
    internal sealed class IndicatorSeries : Marshallable, IIndicatorSeries {
        private readonly ParameterCollection _parameterCollection;
        private readonly DataSeries<double> _series;
        private readonly ISeries<Bar> _bars;

        public IndicatorSeries(ParameterCollection parameterCollection, SeriesProperties properties, ISeries<Bar> bars) {
            _bars = bars;
            _series = new DataSeries<double>();
            _parameterCollection = parameterCollection;
            Properties = properties;
            Properties.Changed += PropertiesChanged;
            _parameterCollection.Changed += PropertiesChanged;
        }

        public SeriesProperties Properties { get; private set; }

        public IndexRange Range { get { return _series.Range; } }

        private bool IsStumb(int barIndex) {
            return ProgramBase.IsStumbBar(_bars[barIndex]);
        }

        public double this[int index] {
            get { return _series[index]; }
            set {
                // Both infinities are stored as NaN, so writing 1.0/0.0 here reads back as NaN.
                double sv = double.IsInfinity(value) ? double.NaN : value;

                _series[index] = sv;
            }
        }

        public SeriesRange<double> ExportRange(IndexRange range) {
            return _series.ExportRange(range);
        }

        public void Clear() {
            _series.Clear();
        }

        private void PropertiesChanged(object sender, EventArgs e) {
            // The original sender is passed on, not this series.
            Changed(sender, e);
        }

        /// <summary>
        /// Starting with an empty delegate lets PropertiesChanged raise the event without a null
        /// check.
        /// </summary>
        public event EventHandler Changed = delegate { };

        protected override void OnDispose() {
            if (Properties != null)
                Properties.Changed -= PropertiesChanged;
            if (_parameterCollection != null)
                _parameterCollection.Changed -= PropertiesChanged;
        }
    }
}

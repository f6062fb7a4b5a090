/*
 * Computes the Market Facilitation Index per bar, the bar's range in points divided by its tick
 * count. Each value goes into one of four histogram series, chosen by whether the index and the
 * tick count rose against the previous bar. A private series keeps the raw values so the next bar
 * can compare against them. Each call writes the value into one series and NaN into the other
 * series of the same direction.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора Market Facilitation Index (Bill Williams).
    /// </summary>
    [LocalizableIndicator(
        "MarketFacilitationIndex_Name",
        "MarketFacilitationIndex_Description",
        typeof(IndicatorResources),
        LevelsAllowed = true)]
    public class MarketFacilitationIndex : Indicator
    {
        /// <summary>
        /// Показатель Market Facilitation Index закрылся выше, чем открылся, с ростом тиковых объемов.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(
            "MarketFacilitationIndex_Series_MfiUpVolumeUp",
            typeof(IndicatorResources),
            Color = Color.Lime, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries MfiUpVolumeUpSeries { get; set; }

        /// <summary>
        /// Показатель Market Facilitation Index закрылся ниже, чем открылся, со снижением тиковых объемов.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(
            "MarketFacilitationIndex_Series_MfiDownVolumeDown",
            typeof(IndicatorResources),
            Color = Color.DarkRed, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries MfiDownVolumeDownSeries { get; set; }

        /// <summary>
        /// Показатель Market Facilitation Index закрылся выше, чем открылся, со снижением тиковых объемов.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(
            "MarketFacilitationIndex_Series_MfiUpVolumeDown",
            typeof(IndicatorResources),
            Color = Color.Blue, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries MfiUpVolumeDownSeries { get; set; }

        /// <summary>
        /// Market Facilitation Index закрылся ниже, чем открылся, с ростом тиковых объемов.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(
            "MarketFacilitationIndex_Series_MfiDownVolumeUp",
            typeof(IndicatorResources),
            Color = Color.Magenta, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries MfiDownVolumeUpSeries { get; set; }

        /// <inheritdoc />
        protected override bool DependsOnPreviousData
        {
            get { return true; }
        }

        /// <summary>
        /// Raw index values per bar; the next bar reads this series at index - 1 for its
        /// comparison.
        /// </summary>
        private ISeries<double> _mfiValues;

        /// <inheritdoc />
        protected override void Init()
        {
            _mfiValues = CreateSeries<double>();
        }

        /// <inheritdoc />
        protected override void Calculate(int index)
        {
            var bar = Bars[index];
            // Empty bars return before anything is written at this index.
            if (bar.IsEmpty) return;

            ClearAtIndex(index);

            // Converts a price distance into points; with Point = 0.0001 the factor is 10000.
            var pow = 1 / Instrument.Point;
            var volumeValue = bar.TickCount;
            // Example: a range of 0.0020 is 20 points, and over 40 ticks that gives 0.5. Math.Max
            // makes a zero tick count divide by 1 instead of 0.
            var mfiValue = pow * (bar.High - bar.Low) / Math.Max(1, bar.TickCount);
            _mfiValues[index] = mfiValue;
            var mfiLastValue = _mfiValues[index - 1];
            var volumeLastValue = Bars[index - 1].TickCount;
            // With no usable previous value (a NaN index or a zero previous tick count), the bar
            // goes to the up-and-volume-up series by default.
            if (double.IsNaN(mfiLastValue) || volumeLastValue == 0)
            {
                MfiUpVolumeUpSeries[index] = mfiValue;
                MfiUpVolumeDownSeries[index] = double.NaN;
            }
            else
            {
                // Both tests are strict, so an equal index counts as down and an equal tick count
                // counts as volume down. Example: 0.5 against 0.4 with 40 ticks against 50 goes to
                // MfiUpVolumeDownSeries.
                if (mfiValue > mfiLastValue)
                    if (volumeValue > volumeLastValue)
                    {
                        MfiUpVolumeUpSeries[index] = mfiValue;
                        MfiUpVolumeDownSeries[index] = double.NaN;
                    }
                    else
                    {
                        MfiUpVolumeDownSeries[index] = mfiValue;
                        MfiUpVolumeUpSeries[index] = double.NaN;
                    }
                else
                    if (volumeValue > volumeLastValue)
                    {
                        MfiDownVolumeUpSeries[index] = mfiValue;
                        MfiDownVolumeDownSeries[index] = double.NaN;
                    }
                    else
                    {
                        MfiDownVolumeDownSeries[index] = mfiValue;
                        MfiDownVolumeUpSeries[index] = double.NaN;
                    }
            }
        }
    }
}

/*
 * Computes look-back indicators over a series: the index of the highest or lowest value in a
 * window, and simple, exponential, smoothed and linearly weighted moving averages. Each public
 * overload turns its source into a function from index to value and passes it to one shared
 * private routine, so bars and plain double series go through the same code. Bar overloads read
 * the chosen price of each bar through the owning program, and overloads without a series use the
 * program's main Bars. Windows end at index and run back over period entries, and NaN values are
 * skipped. The only mutable state is _maxPeriod, which each SMMA call resets.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming
{
    internal sealed class SeriesFunctions : ISeriesFunctions
    {
        /// <summary>
        /// Owning program, which supplies the default bar series and the price rule (GetPrice) used
        /// by every bar-based overload.
        /// </summary>
        private readonly ProgramBase _programBase;
        /// <summary>
        /// Written and read only by PrevSmmaValue, which overwrites it on each call, so nothing
        /// carries over between calls.
        /// </summary>
        private int _maxPeriod;

        public SeriesFunctions(ProgramBase programBase)
        {
            _programBase = programBase;
        }

        #region Indicators

        public int Highest(int index, int period, PriceMode appliedPrice)
        {
            return Highest(_programBase.Bars, index, period, appliedPrice);
        }

        public int Highest(ISeries<Bar> barSeries, int index, int period, PriceMode appliedPrice)
        {
            // The price is read lazily, so only the indexes the loop visits are fetched from the
            // series.
            Func<int, double> func = i => _programBase.GetPrice(barSeries[i], appliedPrice);

            return HighestInternal(func, index, period);
        }

        public int Highest(ISeries<double> series, int index, int period)
        {
            Func<int, double> func = i => series[i];

            return HighestInternal(func, index, period);
        }

        public int Lowest(int index, int period, PriceMode appliedPrice)
        {
            return Lowest(_programBase.Bars, index, period, appliedPrice);
        }

        public int Lowest(ISeries<Bar> barSeries, int index, int period, PriceMode appliedPrice)
        {
            Func<int, double> func = i => _programBase.GetPrice(barSeries[i], appliedPrice);

            return LowestInternal(func, index, period);
        }

        public int Lowest(ISeries<double> series, int index, int period)
        {
            Func<int, double> func = i => series[i];

            return LowestInternal(func, index, period);
        }

        public double Ma(int index, int period, PriceMode appliedPrice, MaMethods method)
        {
            return Ma(_programBase.Bars, index, period, appliedPrice, method);
        }

        public double Ma(ISeries<Bar> barSeries, int index, int period, PriceMode appliedPrice, MaMethods method)
        {
            switch (method)
            {
                case MaMethods.Sma:
                    return Sma(barSeries, index, period, appliedPrice);
                case MaMethods.Ema:
                    return Ema(barSeries, index, period, appliedPrice);
                case MaMethods.Smma:
                    return Smma(barSeries, index, period, appliedPrice);
                case MaMethods.Lwma:
                    return Lwma(barSeries, index, period, appliedPrice);
            }

            // Any MaMethods value not matched above yields NaN rather than an exception.
            return double.NaN;
        }

        public double Ma(ISeries<double> series, int index, int period, MaMethods method)
        {
            switch (method)
            {
                case MaMethods.Sma:
                    return Sma(series, index, period);
                case MaMethods.Ema:
                    return Ema(series, index, period);
                case MaMethods.Smma:
                    return Smma(series, index, period);
                case MaMethods.Lwma:
                    return Lwma(series, index, period);
            }

            return double.NaN;
        }

        public double Sma(int index, int period, PriceMode appliedPrice)
        {
            return Sma(_programBase.Bars, index, period, appliedPrice);
        }

        public double Sma(ISeries<Bar> barSeries, int index, int period, PriceMode appliedPrice)
        {
            Func<int, double> func = i => _programBase.GetPrice(barSeries[i], appliedPrice);

            return SmaInternal(func, index, period);
        }

        public double Sma(ISeries<double> series, int index, int period)
        {
            Func<int, double> func = i => series[i];

            return SmaInternal(func, index, period);
        }

        public double Ema(int index, int period, PriceMode appliedPrice)
        {
            return Ema(_programBase.Bars, index, period, appliedPrice);
        }

        public double Ema(ISeries<Bar> barSeries, int index, int period, PriceMode appliedPrice)
        {
            Func<int, double> func = i => _programBase.GetPrice(barSeries[i], appliedPrice);
            // The EMA is seeded with an EMA over the period entries ending at index - period, so
            // the result spans 2 × period entries; with period 3 and index 10, entries 5..7 are
            // used to warm up and 8..10 then continue from that seed.
            var prevEmaValue = EmaInternal(func, index - period, period);

            return EmaInternal(func, index, period, prevEmaValue);
        }

        public double Ema(ISeries<double> series, int index, int period)
        {
            Func<int, double> func = i => series[i];
            var prevEmaValue = EmaInternal(func, index - period, period);

            return EmaInternal(func, index, period, prevEmaValue);
        }

        public double Smma(int index, int period, PriceMode appliedPrice)
        {
            return Smma(_programBase.Bars, index, period, appliedPrice);
        }

        private double PrevSmmaValue(Func<int, double> func, int index, int period)
        {
            var emaValue = double.NaN;

            // The warm-up covers period earlier indexes, independent of earlier calls.
            _maxPeriod = period;
            // With period 3 and index 10, SmmaInternal runs at i = 7, 8 and 9, and each run takes
            // the previous output as its seed; the first run starts from NaN and so seeds itself
            // from an SMA.
            for (var i = index - _maxPeriod; i < index; i++)
            {
                emaValue = SmmaInternal(func, i, period, emaValue);
            }

            return emaValue;
        }

        public double Smma(ISeries<Bar> barSeries, int index, int period, PriceMode appliedPrice)
        {
            // With a one-entry window the smoothed average reduces to the single value, which the
            // SMA path returns directly (NaN if that value is NaN).
            if (period == 1)
                return Sma(barSeries, index, period, appliedPrice);

            Func<int, double> func = i => _programBase.GetPrice(barSeries[i], appliedPrice);
            var prevSmmaValue = PrevSmmaValue(func, index, period);

            return SmmaInternal(func, index, period, prevSmmaValue);
        }

        public double Smma(ISeries<double> series, int index, int period)
        {
            if (period == 1)
                return Sma(series, index, period);

            Func<int, double> func = i => series[i];
            var prevEmaValue = PrevSmmaValue(func, index, period);

            return SmmaInternal(func, index, period, prevEmaValue);
        }

        public double Lwma(int index, int period, PriceMode appliedPrice)
        {
            return Lwma(_programBase.Bars, index, period, appliedPrice);
        }

        public double Lwma(ISeries<Bar> barSeries, int index, int period, PriceMode appliedPrice)
        {
            Func<int, double> func = i => _programBase.GetPrice(barSeries[i], appliedPrice);

            return LwmaInternal(func, index, period);
        }

        public double Lwma(ISeries<double> series, int index, int period)
        {
            Func<int, double> func = i => series[i];

            return LwmaInternal(func, index, period);
        }

        #endregion

        /// <summary>
        /// Returns the index, not the value. The scan runs from index backwards and uses a strict
        /// comparison, so on ties the most recent index wins; for values 2, 7, 7 at indexes 5, 4, 3
        /// it returns 4.
        /// </summary>
        private static int LowestInternal(Func<int, double> getValueFunc, int index, int period)
        {
            // A zero or negative period reads nothing and returns index.
            if (period <= 0)
                return index;

            var value = double.MaxValue;
            var result = index;

            // The window is clipped at 0; with index 1 and period 5 only indexes 1 and 0 are read.
            for (var i = index; i >= 0 && i > index - period; i--)
            {
                var val = getValueFunc(i);
                // NaN entries never win, so if every entry is NaN the result stays index.
                if (!double.IsNaN(val) && val < value)
                {
                    value = val;
                    result = i;
                }
            }

            return result;
        }

        private static int HighestInternal(Func<int, double> getValueFunc, int index, int period)
        {
            if (period <= 0)
                return index;

            var value = double.MinValue;
            var result = index;

            // Mirror of LowestInternal: a backward scan with strict comparison, so ties keep the
            // most recent index; a window of all NaN values returns index.
            for (var i = index; i >= 0 && i > index - period; i--)
            {
                var val = getValueFunc(i);
                if (!double.IsNaN(val) && val > value)
                {
                    value = val;
                    result = i;
                }
            }

            return result;
        }

        #region Indicators private implementation

        private static double SmaInternal(Func<int, double> getValueFunc, int index, int period)
        {
            var emaValue = 0d;
            var count = 0;

            // Unlike Highest and Lowest, this window is not clipped at 0, so for index < period -
            // 1 the value function is called with negative indexes.
            for (var i = index - period + 1; i <= index; i++)
            {
                var val = getValueFunc(i);

                if (!double.IsNaN(val))
                {
                    emaValue += val;
                    count++;
                }
            }

            // The sum is divided only by the number of non-NaN entries; values 1, NaN, 4 give 5 /
            // 2 = 2.5. A window with no numbers gives NaN.
            if (count <= 0)
                return double.NaN;

            return emaValue / count;
        }

        private static double EmaInternal(
            Func<int, double> getValueFunc, int index, int period, double emaValue = double.NaN)
        {
            // Smoothing factor; period 3 gives k = 0.5, and period 9 gives 0.2.
            var k = 2.0 / (period + 1);

            for (var i = index - period + 1; i <= index; i++)
            {
                var val = getValueFunc(i);

                if (!double.IsNaN(val))
                {
                    // When no seed is given, the first non-NaN value seeds the EMA, and the update
                    // that follows then leaves it unchanged (val·k + val·(1 − k) = val).
                    if (double.IsNaN(emaValue))
                        emaValue = val;

                    emaValue = val * k + emaValue * (1 - k);
                }
            }

            return emaValue;
        }

        /// <summary>
        /// Returns NaN unless prevSmmaValue is known, or is set by the first non-NaN value in the
        /// window (from the SMA ending there) and a later value follows.
        /// </summary>
        private static double SmmaInternal(Func<int, double> getValueFunc, int index, int period, double prevSmmaValue)
        {
            var emaValue = double.NaN;
            var sumValue = double.NaN;

            for (var i = index - period + 1; i <= index; i++)
            {
                var val = getValueFunc(i);

                if (!double.IsNaN(val))
                {
                    if (double.IsNaN(prevSmmaValue))
                    {
                        // Seeding consumes this value: it yields no output of its own.
                        prevSmmaValue = SmaInternal(getValueFunc, i, period);
                    }
                    else
                    {
                        if (double.IsNaN(sumValue))
                            sumValue = prevSmmaValue * period; 

                        emaValue = (sumValue - prevSmmaValue + val) / period;
                    }
                }
            }

            return emaValue;
        }

        /// <summary>
        /// Weights run from 1 for the oldest entry up to period for the newest, and only the
        /// weights of non-NaN entries are summed; values 1, 2, 3 with period 3 give (1 + 4 + 9) / 6
        /// ≈ 2.33.
        /// </summary>
        private static double LwmaInternal(Func<int, double> getValueFunc, int index, int period)
        {
            double emaValue = 0;
            long count = 0;

            for (var i = index - period + 1; i <= index; i++)
            {
                var val = getValueFunc(i);

                if (!double.IsNaN(val))
                {
                    var delta = i - (index - period);

                    emaValue += val * delta;
                    count += delta;
                }
            }

            // A window that is entirely NaN gives NaN.
            if (count <= 0)
                return double.NaN;

            return emaValue / count;
        }

        #endregion
    }
}

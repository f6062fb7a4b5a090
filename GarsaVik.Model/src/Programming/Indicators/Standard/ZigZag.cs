/*
 * Builds a zigzag line over the chart in two passes. First, GetPikes marks candidate lows and
 * highs in two private series. For each bar, the extreme of the last ExtDepth bars counts if it is
 * new and the bar comes within ExtDeviation points of it; such a bar erases weaker candidates in
 * the previous ExtBackStep bars, and the extreme is stored only at a bar that touches it.
 * CuttingPike then keeps the most extreme point of each run of same-kind candidates. Second,
 * Calculate walks the survivors and draws alternating highs and lows into MainIndicatorSeries,
 * with FinCut removing a later point that a new extreme outranks. _maxIndex, _indexOfFirstPike and
 * _point persist across calls.
 */
using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Зигзаг
    /// </summary>
    [LocalizableIndicator(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.ZigZag_Name),
        descriptionKey: nameof(Client.ResourcesLocalization.IndicatorResources.ZigZag_Description), resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources),
        LevelsAllowed = false, Location = IndicatorLocation.Chart)]
    public sealed class ZigZag : Indicator
    {
        /// <summary>
        /// Локальное хранилище минимальных значений
        /// </summary>
        private ISeries<double> _lowValues;

        /// <summary>
        /// Локальное хранилище максимальных значений
        /// </summary>
        private ISeries<double> _highValues;

        /// <summary>
        /// Значение минимального шага цены
        /// </summary>
        private double _point;

        /// <summary>
        /// Индекс последнего рассчитываемого бара
        /// </summary>
        private int _maxIndex;

        /// <summary>
        /// Индекс первого найденного пика
        /// </summary>
        private int _indexOfFirstPike;

        /// <summary>
        /// Текущий таймфрейм
        /// </summary>
        private Period _currentTimeframe;

        public ZigZag()
            : base()
        {

        }

        /// <summary>
        ///     ExtDepth parameter of indicator
        /// </summary>        
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.ZigZag_ExtDepth),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = 12, MinValue = 0d)]
        public int ExtDepth { get; set; }

        /// <summary>
        /// ExtDeviation parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.ZigZag_ExtDeviation),
                resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = 5, MinValue = 0d)]
        public int ExtDeviation { get; set; }

        /// <summary>
        /// ExtBackStep parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.ZigZag_ExtBackStep),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = 3, MinValue = 0d)]
        public int ExtBackStep { get; set; }

        /// <summary>
        ///     Main indicator series
        /// </summary>        
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Series_Main), resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources),
            Color = Color.Red, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries MainIndicatorSeries { get; set; }


        /// <summary>
        /// Reports ExtBackStep, the number of earlier bars that FindLowPikes and FindHighPikes
        /// reach back to erase.
        /// </summary>
        protected override int TotalPeriod
        {
            get
            {
                return ExtBackStep;
            }
        }

        protected override bool DependsOnPreviousData
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // Records the timeframe it ran for, so OnMainSeriesChanged can detect a change; it
            // also creates the two candidate series and resets _maxIndex. Without an instrument,
            // _point keeps its old value, which is 0 on a new object and makes the ExtDeviation
            // window zero wide.
            _currentTimeframe = Timeframe;
            _lowValues = CreateSeries<double>();
            _highValues = CreateSeries<double>();
            _maxIndex = 0;
            if (Instrument != null)
            {
                _point = Instrument.Point;
            }
        }

        internal override void OnMainSeriesChanged(IndexRange range)
        {
            // A timeframe change reruns Init before the base handles the range, so the candidate
            // series are recreated and _maxIndex is reset first.
            if (_currentTimeframe != Timeframe)
            {
                Init();
            }
            base.OnMainSeriesChanged(range);
        }

        /// <summary>
        /// Находит снизу-вверх
        /// </summary>
        /// <param name="i">Индекс для рассчета</param>
        /// <param name="lastLow">Пердыдущий низ</param>
        /// <returns>Значение рассчитанного бара</returns>
        private double FindLowPikes(int i, double lastLow)
        {
            // Window low: the Low of the bar that Series.Lowest returns over ExtDepth bars ending
            // at i. A NaN here is stored and returned, and the NaN return means the equality test
            // is skipped on the next bar.
            double price = GetPrice(Bars[Series.Lowest(i, ExtDepth, PriceMode.Low)], PriceMode.Low);
            if (double.IsNaN(price))
            {
                _lowValues[i] = price;
                return price;
            }

            // The same window low as the previous bar is not a new candidate. NaN is stored and
            // returned, so the next bar skips this test.
            if (!double.IsNaN(lastLow) && Math.Abs(lastLow - price) < double.Epsilon)
            {
                price = double.NaN;
                _lowValues[i] = price;
                return price;
            }

            double value = GetPrice(Bars[i], PriceMode.Low);
            // Example: an ExtDeviation of 5 and a _point of 0.0001 give 0.0005. With a window low
            // of 1.1000, a bar low of 1.1006 is rejected here. A bar low of 1.1003 passes and
            // erases higher candidates, but because it does not touch the window low it stores NaN
            // at i.
            if (value - price > ExtDeviation * _point)
            {
                price = double.NaN;
                _lowValues[i] = price;
                return price;
            }

            //удаляем верхние минимумы
            for (int j = i - 1; j >= i - ExtBackStep; j--)
            {
                // Back-step pass: any candidate in the previous ExtBackStep bars that lies above
                // the new window low is erased, and lower or equal ones remain.
                double temp = _lowValues[j];
                if (!double.IsNaN(temp) && temp > price)
                {
                    _lowValues[j] = double.NaN;
                }
            }
            // The candidate is stored only when this bar's Low equals the window low. The window
            // low is returned either way, so the next bar's equality test sees it.
            _lowValues[i] = Math.Abs(value - price) < double.Epsilon ? price : double.NaN;
            return price;
        }

        /// <summary>
        /// Находит сверху-вниз
        /// </summary>
        /// <param name="i">Индекс для рассчета</param>
        /// <param name="lastHigh">Предыдущий верх</param>
        /// <returns>Значение рассчитанного бара</returns>
        private double FindHighPikes(int i, double lastHigh)
        {
            // Mirror of FindLowPikes for highs. The window high comes from Series.Highest and is
            // rejected when it is NaN, repeated, or more than ExtDeviation * _point above this
            // bar's High; lower candidates in the back-step range are erased.
            double price = GetPrice(Bars[Series.Highest(i, ExtDepth, PriceMode.High)], PriceMode.High);
            if (double.IsNaN(price))
            {
                _highValues[i] = price;
                return price;
            }

            if (!double.IsNaN(lastHigh) && Math.Abs(lastHigh - price) < double.Epsilon)
            {
                price = double.NaN;
                _highValues[i] = price;
                return price;
            }

            double value = GetPrice(Bars[i], PriceMode.High);
            if (price - value > ExtDeviation * _point)
            {
                price = double.NaN;
                _highValues[i] = price;
                return price;
            }

            //удаляем нижние максимумы
            for (int j = i - 1; j >= i - ExtBackStep; j--)
            {
                double temp = _highValues[j];
                if (!double.IsNaN(temp) && temp < price)
                {
                    _highValues[j] = double.NaN;
                }
            }
            _highValues[i] = Math.Abs(value - price) < double.Epsilon ? price : double.NaN;
            return price;
        }

        /// <summary>
        /// Находит сначала снизу вверх, потом сверху вниз экстремумы
        /// </summary>
        /// <param name="fromIndex">Начальный индекс</param>
        /// <param name="toIndex">Конечный индекс</param>
        /// <param name="lastLow">Последний минимум цены</param>
        /// <param name="lastHigh">Последний максимум цены</param>
        private void FindPikes(int fromIndex, int toIndex, double lastLow, double lastHigh)
        {
            // Each bar runs the low search and then the high search, passing the returned window
            // extremes on to the next bar. GetPikes starts them at double.MaxValue and
            // double.MinValue, so the first equality test cannot match a real price.
            for (int i = fromIndex; i <= toIndex; i++)
            {
                lastLow = FindLowPikes(i, lastLow);
                lastHigh = FindHighPikes(i, lastHigh);
            }
        }

        /// <summary>
        /// Убирает лишние пики
        /// </summary>
        /// <param name="fromIndex">Начальный индекс</param>
        /// <param name="toIndex">Конечный индекс</param>
        /// <param name="lastLow">Последний минимум цены</param>
        /// <param name="lastHigh">Последний максимум цены</param>
        /// <param name="lastLowPos">Позция последнего минимума</param>
        /// <param name="lastHighPos">Позция последнего максимума</param>
        private void CuttingPike(int fromIndex, int toIndex, double lastLow, double lastHigh, int lastLowPos, int lastHighPos)
        {
            for (int i = fromIndex; i <= toIndex; i++)
            {
                // Keeps one candidate per run of same-kind points: the lowest of consecutive lows
                // and the highest of consecutive highs. A point of the other kind ends the run.
                double valLow = _lowValues[i];
                double valHigh = _highValues[i];
                if (double.IsNaN(valLow) && double.IsNaN(valHigh))
                {
                    continue;
                }

                // low
                if (!double.IsNaN(valLow))
                {
                    if (!double.IsNaN(lastLow))
                    // если пичка safe-нет, разумеется
                    {
                        // A lower new low erases the earlier one, while an equal or higher one
                        // erases itself, so ties keep the earlier bar.
                        if (lastLow > valLow)
                        // содержание переменной [last_low]
                        {
                            _lowValues[lastLowPos] = double.NaN;
                        } // предыдущего минимума меняется и в
                        else
                        {
                            _lowValues[i] = double.NaN;
                        }
                        // следующий раз будет выполнено другое условие
                    }
                    if (lastLow > valLow || double.IsNaN(lastLow))
                    // first try - nothing contained in last low!
                    {
                        lastLow = valLow; // запомиание нового low и его индекса
                        lastLowPos = i;
                    }
                    // Seeing a low resets lastHigh, so the next high starts a new run instead of
                    // competing with highs before this low; the high block does the same for lows.
                    // On a bar that holds both, the low is handled first.
                    lastHigh = double.NaN;
                }
                // high
                if (!double.IsNaN(valHigh))
                {
                    if (!double.IsNaN(lastHigh)) // если пичка safe-нет, разумеется
                    {
                        if (lastHigh < valHigh) // содержание переменной [last_high]
                        {
                            _highValues[lastHighPos] = double.NaN;
                        } // предыдущего максимума меняется и в
                        else
                        {
                            _highValues[i] = double.NaN;
                        }
                        // следующий раз будет выполнено другое условие
                    }
                    //--- сначала ничего в lastHigh не содержится!
                    if (lastHigh < valHigh || double.IsNaN(lastHigh))
                    {
                        lastHigh = valHigh; // запомиание нового high и его индекса
                        lastHighPos = i;
                    }
                    lastLow = double.NaN;
                }
            }
        }

        /// <summary>
        /// Computes and prunes candidates from ExtDepth - 1 bars before fromIndex through toIndex,
        /// then sets _indexOfFirstPike to the first bar that holds a candidate. indexFromValue
        /// stays at the original fromIndex throughout the recursion.
        /// </summary>
        private void GetPikes(int fromIndex, int toIndex, int indexFromValue)
        {
            //если нечего рассчитывать - выходим из метода
            if (Bars.Range.IsEmpty || (Bars.Range.From > fromIndex || fromIndex < 1))
            {
                return;
            }
            //если нет зигзана на предыдущем баре - начинаем с предыдущего бара
            int startIndex = fromIndex - ExtDepth + 1;
            // Example: a fromIndex of 100 and an ExtDepth of 12 give a startIndex of 89. Near the
            // start of the data, a value below 1 falls back to fromIndex itself, which also stops
            // the recursion below.
            if (startIndex < 1)
            {
                startIndex = fromIndex;
            }

            // Nothing is computed when ExtDepth is 0 or when fromIndex's time equals
            // Period.BaseTime; _indexOfFirstPike then keeps the value Calculate gave it.
            if ((ExtDepth > 0) && (startIndex >= 1) && (TimeConverter.IndexToDateTime(fromIndex, Timeframe) != Period.BaseTime))
            {
                FindPikes(startIndex, toIndex, double.MaxValue, double.MinValue);
                CuttingPike(startIndex, toIndex, double.NaN, double.NaN, -1, -1);
                int i = startIndex;
                while(i <= toIndex)
                {
                    if(!(double.IsNaN(_highValues[i]) && double.IsNaN(_lowValues[i])))
                    {
                        break;
                    }
                    i++;
                }
                // The search is repeated from startIndex when the first candidate lies after the
                // original fromIndex, or when none was found so i is toIndex + 1. Each repeat
                // moves back ExtDepth - 1 more bars, as in 100, 89, 78. It stops once a candidate
                // lies at or before fromIndex, the start cannot move back, or ExtDepth is 2 or
                // less.
                if (i > indexFromValue && ExtDepth > 2 && startIndex != fromIndex)
                {
                    GetPikes(startIndex, toIndex, indexFromValue);
                }
                else
                {
                    // The first bar with a candidate becomes the start of Calculate's drawing
                    // loop.
                    _indexOfFirstPike = i;
                }
            }
        }

        protected override void Calculate(int fromIndex, int toIndex)
        {
            //задаем начальные значения
            _indexOfFirstPike = fromIndex;
            // _maxIndex never drops here. After each drawn high it is lowered to that high's
            // index, which bounds later FinCut scans.
            _maxIndex = Math.Max(_maxIndex, toIndex);

            int lastLowPos = -1;
            int lastHighPos = -1;
            GetPikes(fromIndex, toIndex, fromIndex);

            double lastHigh = double.MinValue;
            double lastLow = double.MaxValue;

            // Drawing state: null until the first low is placed, true after a low, and false after
            // a high drawn by the second block. While it is null or false, a higher high replaces
            // the last drawn high and a low is drawn next. While it is true, a lower low replaces
            // the last low and a high is drawn next.
            bool? wasLatestHigh = null;

            for (int curIndex = _indexOfFirstPike; curIndex <= toIndex; curIndex++)
            {
                double valHigh = _highValues[curIndex];
                double valLow = _lowValues[curIndex];

                // Every index from _indexOfFirstPike onward is blanked before redrawing, so points
                // from an earlier call in this range are rebuilt rather than kept.
                MainIndicatorSeries[curIndex] = double.NaN;

                if (double.IsNaN(valLow) && double.IsNaN(valHigh))
                {
                    continue;
                }

                if (!wasLatestHigh.HasValue || !wasLatestHigh.Value)
                {
                    if (!double.IsNaN(valHigh) && valHigh > lastHigh)
                    {
                        MainIndicatorSeries[lastHighPos] = double.NaN;
                        MainIndicatorSeries[curIndex] = valHigh;
                        lastHigh = valHigh;
                        lastHighPos = curIndex;

                        continue;
                    }

                    if (!double.IsNaN(valLow))
                    {
                        MainIndicatorSeries[curIndex] = valLow;
                        lastLow = valLow;
                        lastLowPos = curIndex;
                        // Checks only the first drawn point after the new low and before
                        // _maxIndex, and erases that point if it is lower than the new low.
                        FinCut(lastLowPos, _maxIndex, lastLow, false);

                        wasLatestHigh = true;

                        continue;
                    }
                }

                if (!wasLatestHigh.HasValue || wasLatestHigh.Value)
                {
                    if (!double.IsNaN(valLow) && valLow < lastLow)
                    {
                        MainIndicatorSeries[lastLowPos] = double.NaN;
                        MainIndicatorSeries[curIndex] = valLow;
                        lastLow = valLow;
                        lastLowPos = curIndex;
                        continue;
                    }

                    if (!double.IsNaN(valHigh))
                    {
                        MainIndicatorSeries[curIndex] = valHigh;
                        lastHigh = valHigh;
                        lastHighPos = curIndex;
                        FinCut(lastHighPos, _maxIndex, lastHigh, true);
                        // Lowering _maxIndex to this high means later FinCut calls in this pass
                        // start past it and scan nothing, until the next Calculate raises
                        // _maxIndex to toIndex again.
                        _maxIndex = lastHighPos;
                        wasLatestHigh = false;
                    }
                }
            }
        }

        /// <summary>
        /// Looks only at the first non-NaN point in MainIndicatorSeries after from and before to.
        /// For a low (lookForPike false) that point is erased when it is below value, and for a
        /// high when it is above value; in both cases the scan then ends.
        /// </summary>
        private void FinCut(int from, int to, double value, bool lookForPike)
        {
            for (int i = from + 1; i < to; i++)
            {
                double temp = MainIndicatorSeries[i];
                if (!double.IsNaN(temp))
                {
                    if (!lookForPike)
                    {
                        if (value <= temp)
                        {
                            break;
                        }

                        MainIndicatorSeries[i] = double.NaN;
                        return;
                    }

                    if (value >= temp)
                    {
                        break;
                    }

                    MainIndicatorSeries[i] = double.NaN;
                    return;
                }
            }
        }

        internal override void OnInstrumentChanged(IInstrument instrument)
        {
            // _point is refreshed from the Instrument property only when
            // DataProvider.IsSelectedTradeAccount is true; otherwise the ExtDeviation window keeps
            // its old width.
            if (!DataProvider.IsSelectedTradeAccount) return;
            _point = Instrument.Point;
        }
    }
}

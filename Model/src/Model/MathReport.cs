using System;
using GarsaVik.Model.Reports;

namespace Model
{
    /// <summary>
    /// Статистика по тестированию. 
    /// Implicitly используется для передачи параметров в образец.
    /// </summary>
    public sealed class MathReport
    {
        #region Первая колонка

        /// <summary>
        /// Начальный депозит.
        /// </summary>
        private decimal versionList;

        /// <summary>
        /// Чистая прибыль.
        /// </summary>
        private decimal previousOutput;

        /// <summary>
        /// Валовая прибыль.
        /// </summary>
        private decimal logDisposed;

        /// <summary>
        /// Валовой убыток.
        /// </summary>
        private decimal @lock;

        /// <summary>
        /// Максимум просадки, в валюте депозита.
        /// </summary>
        private decimal childLog;

        /// <summary>
        /// Максимум просадки, время.
        /// </summary>
        private TimeSpan rootCaption;

        /// <summary>
        /// Общее количество сделок.
        /// </summary>
        private int messageToken;

        /// <summary>
        /// Средний объем позиции.
        /// </summary>
        private decimal reasonLength;

        /// <summary>
        /// Прибыльность.
        /// </summary>
        private decimal previousAddress;

        /// <summary>
        /// Оценка риска.
        /// </summary>
        private RiskValue messagePosition;

        #endregion

        #region Вторая колонка

        /// <summary>
        /// Количество прибыльных сделок.
        /// </summary>
        private int optionsInstance;

        /// <summary>
        /// Количество прибыльных сделок, в процентах.
        /// </summary>
        private string urlToken;

        /// <summary>
        /// Количество убыточных сделок.
        /// </summary>
        private int propStoreEnabled;

        /// <summary>
        /// Количество убыточных сделок, в процентах.
        /// </summary>
        private string fontID;

        /// <summary>
        /// Длинных позиций на прибыльных сделках.
        /// </summary>
        private int outputSet;

        /// <summary>
        /// Длинных позиций на убыточных сделках.
        /// </summary>
        private int syncObjectInstance;

        /// <summary>
        /// Длинных позиций на прибыльных сделках, в процентах.
        /// </summary>
        private decimal colorCollection;

        /// <summary>
        /// Длинных позиций на убыточных сделках, в процентах.
        /// </summary>
        private decimal nodeHeader;

        /// <summary>
        /// Коротких позиций на прибыльных сделках.
        /// </summary>
        private int idCount;

        /// <summary>
        /// Коротких позиций на убыточных сделках.
        /// </summary>
        private int queryHandle;

        /// <summary>
        /// Коротких позиций на прибыльных сделках, в процентах.
        /// </summary>
        private decimal handlerDisposed;

        /// <summary>
        /// Коротких позиций на убыточных сделках, в процентах.
        /// </summary>
        private decimal optionsHandle;

        /// <summary>
        /// Наибольшая прибыльная сделка.
        /// </summary>
        private decimal logInstance;

        /// <summary>
        /// Наибольшая убыточная сделка.
        /// </summary>
        private decimal keywordsList;

        /// <summary>
        /// Наибольшая прибыльная сделка, в процентах.
        /// </summary>
        private decimal urlMap;

        /// <summary>
        /// Наибольшая убыточная сделка, в процентах.
        /// </summary>
        private decimal windowCache;

        /// <summary>
        /// Средняя прибыльная сделка, в валюте депозита.
        /// </summary>
        private decimal outputCollection;

        /// <summary>
        /// Средняя убыточная сделка, в валюте депозита.
        /// </summary>
        private decimal cancelSet;

        /// <summary>
        /// Средняя прибыльная сделка, в пунктах.
        /// </summary>
        private decimal idCache;

        /// <summary>
        /// Средняя убыточная сделка, в пунктах.
        /// </summary>
        private decimal dataHeader;

        /// <summary>
        /// Максимальное количество прибыльных сделок подряд.
        /// </summary>
        private int syncObjectSet;

        /// <summary>
        /// Максимальное количество убыточных сделок подряд.
        /// </summary>
        private int rootCancel;

        /// <summary>
        /// Длительность серии прибыльных сделок.
        /// </summary>
        private TimeSpan variablePosition;

        /// <summary>
        /// Длительность серии убыточных сделок.
        /// </summary>
        private TimeSpan containerCollection;

        /// <summary>
        /// Среднее время удержания прибыльной позиции.
        /// </summary>
        private TimeSpan firstName;

        /// <summary>
        /// Среднее время удержания убыточной позиции.
        /// </summary>
        private TimeSpan lastColor;

        /// <summary>
        /// Математическое ожидание.
        /// </summary>
        private decimal categoryHeader;

        /// <summary>
        /// Дисперсия выигрыша.
        /// </summary>
        private double firstVersion;

        /// <summary>
        /// Дисперсия проигрыша.
        /// </summary>
        private double variableEnabled;

        /// <summary>
        /// Коэффициент Шарпа.
        /// </summary>
        private double activeLine;

        /// <summary>
        /// Точность оценки.
        /// </summary>
        private double variableCount;

        #endregion

        #region Первая колонка

        /// <summary>
        /// Начальный депозит.
        /// </summary>
        public decimal InitialDeposit
        {
            // Every value in this report is stored as given with no cross-checks; keeping the
            // derived figures consistent with one another is up to the code that fills it.
            get { return this.versionList; }
            set { this.versionList = value; }
        }

        /// <summary>
        /// Чистая прибыль.
        /// </summary>
        public decimal NetProfit
        {
            // Net profit is expected to equal gross profit plus gross loss when the loss is kept
            // negative, or gross profit minus the loss when it is kept positive. For example 500
            // and -200 give 300. Nothing here enforces either convention.
            get { return this.previousOutput; }
            set { this.previousOutput = value; }
        }

        /// <summary>
        /// Валовая прибыль.
        /// </summary>
        public decimal TotalProfit
        {
            get { return this.logDisposed; }
            set { this.logDisposed = value; }
        }

        /// <summary>
        /// Валовый убыток.
        /// </summary>
        public decimal TotalLoss
        {
            get { return this.@lock; }
            set { this.@lock = value; }
        }

        /// <summary>
        /// Максимум просадки, в валюте депозита.
        /// </summary>
        public decimal MaximumDrawdown
        {
            // Drawdown amount and drawdown period are separate fields; nothing ties the period to
            // the same drawdown as the amount.
            get { return this.childLog; }
            set { this.childLog = value; }
        }

        /// <summary>
        /// Максимум просадки, время.
        /// </summary>
        public TimeSpan MaximumDrawdownPeriod
        {
            get { return this.rootCaption; }
            set { this.rootCaption = value; }
        }

        /// <summary>
        /// Общее количество сделок.
        /// </summary>
        public int CountOfAllTrades
        {
            // The total count is stored separately from the profitable and losing counts, so their
            // sum may differ from it, for example when some trades close at zero profit.
            get { return this.messageToken; }
            set { this.messageToken = value; }
        }

        /// <summary>
        /// Средний объем позиции.
        /// </summary>
        public decimal AverageVolumeOrder
        {
            get { return this.reasonLength; }
            set { this.reasonLength = value; }
        }

        /// <summary>
        /// Прибыльность.
        /// </summary>
        public decimal Profitability
        {
            get { return this.previousAddress; }
            set { this.previousAddress = value; }
        }

        /// <summary>
        /// Оценка риска.
        /// </summary>
        public RiskValue RiskAssessment
        {
            // RiskValue is defined elsewhere; as a value type it defaults to its zero value until
            // set.
            get { return this.messagePosition; }
            set { this.messagePosition = value; }
        }

        #endregion

        #region Вторая колонка

        /// <summary>
        /// Количество прибыльных сделок.
        /// </summary>
        public int CountOfProfitabilityTrades
        {
            get { return this.optionsInstance; }
            set { this.optionsInstance = value; }
        }

        /// <summary>
        /// Количество прибыльных сделок, в процентах.
        /// </summary>
        public string CountOfProfitabilityTradesPercent
        {
            // Percent of trades is kept as a preformatted string, unlike the long and short
            // percentages, which are decimals. Null until set, and no arithmetic can be done on it
            // without parsing.
            get { return this.urlToken; }
            set { this.urlToken = value; }
        }

        /// <summary>
        /// Количество убыточных сделок.
        /// </summary>
        public int CountOfLosingTrades
        {
            get { return this.propStoreEnabled; }
            set 
            { 
                // Plain assignment with no check; a negative count is stored unchanged.
                this.propStoreEnabled = value; 
            
            }
        }

        /// <summary>
        /// Количество убыточных сделок, в процентах.
        /// </summary>
        public string CountOfLosingTradesPercent
        {
            // Formatted string like the profitable-trades percentage; it is not recalculated when
            // the count changes.
            get { return this.fontID; }
            set { this.fontID = value; }
        }

        /// <summary>
        /// Длинных позиций на прибыльных сделках.
        /// </summary>
        public int LongProfitabilityPosition
        {
            get { return this.outputSet; }
            set { this.outputSet = value; }
        }

        /// <summary>
        /// Длинных позиций на убыточных сделках.
        /// </summary>
        public int LongLosingPosition
        {
            get { return this.syncObjectInstance; }
            set { this.syncObjectInstance = value; }
        }

        /// <summary>
        /// Длинных позиций на прибыльных сделках, в процентах.
        /// </summary>
        public decimal LongProfitabilityPositionPercent
        {
            // A decimal percentage, not formatted text; for example 3 long winners out of 4 long
            // trades would be stored as 75 or 0.75, depending on the caller's convention.
            get { return this.colorCollection; }
            set { this.colorCollection = value; }
        }

        /// <summary>
        /// Длинных позиций на убыточных сделках, в процентах.
        /// </summary>
        public decimal LongLosingPositionPercent
        {
            get { return this.nodeHeader; }
            set { this.nodeHeader = value; }
        }

        /// <summary>
        /// Коротких позиций на прибыльных сделках.
        /// </summary>
        public int ShortProfitabilityPosition
        {
            get { return this.idCount; }
            set { this.idCount = value; }
        }

        /// <summary>
        /// Коротких позиций на убыточных сделках.
        /// </summary>
        public int ShortLosingPosition
        {
            get { return this.queryHandle; }
            set { this.queryHandle = value; }
        }

        /// <summary>
        /// Коротких позиций на прибыльных сделках, в процентах.
        /// </summary>
        public decimal ShortProfitabilityPositionPercent
        {
            get { return this.handlerDisposed; }
            set { this.handlerDisposed = value; }
        }

        /// <summary>
        /// Коротких позиций на убыточных сделках, в процентах.
        /// </summary>
        public decimal ShortLosingPositionPercent
        {
            get { return this.optionsHandle; }
            set { this.optionsHandle = value; }
        }

        /// <summary>
        /// Наибольшая прибыльная сделка.
        /// </summary>
        public decimal TheBiggestProfitabilityDeal
        {
            // Biggest winning and losing deals are separate fields, and the sign convention for
            // the losing one is set by whoever fills the report.
            get { return this.logInstance; }
            set { this.logInstance = value; }
        }

        /// <summary>
        /// Наибольшая убыточная сделка.
        /// </summary>
        public decimal TheBiggestLosingDeal
        {
            get { return this.keywordsList; }
            set { this.keywordsList = value; }
        }

        /// <summary>
        /// Наибольшая прибыльная сделка, в процентах.
        /// </summary>
        public decimal TheBiggestProfitabilityDealPercent
        {
            get { return this.urlMap; }
            set { this.urlMap = value; }
        }

        /// <summary>
        /// Наибольшая убыточная сделка, в процентах.
        /// </summary>
        public decimal TheBiggestLosingDealPercent
        {
            get { return this.windowCache; }
            set { this.windowCache = value; }
        }

        /// <summary>
        /// Средняя прибыльная сделка, в валюте депозита.
        /// </summary>
        public decimal AverageProfitabilityTradeByDepositCurrency
        {
            // Averages are stored both in deposit currency and in pips; the two are independent
            // and not converted into each other here.
            get { return this.outputCollection; }
            set { this.outputCollection = value; }
        }

        /// <summary>
        /// Средняя убыточная сделка, в валюте депозита.
        /// </summary>
        public decimal AverageLosingTradeByDepositCurrency
        {
            get { return this.cancelSet; }
            set { this.cancelSet = value; }
        }

        /// <summary>
        /// Средняя прибыльная сделка, в пунктах.
        /// </summary>
        public decimal AverageProfitabilityTradeByPips
        {
            get { return this.idCache; }
            set { this.idCache = value; }
        }

        /// <summary>
        /// Средняя убыточная сделка, в пунктах.
        /// </summary>
        public decimal AverageLosingTradeByPips
        {
            get { return this.dataHeader; }
            set { this.dataHeader = value; }
        }

        /// <summary>
        /// Максимальное количество прибыльных сделок подряд.
        /// </summary>
        public int MaximumProfitabilityUninterruptedTrades
        {
            // The longest winning and losing streaks are counts of consecutive trades. The
            // matching duration fields are stored separately and may describe different series.
            get { return this.syncObjectSet; }
            set { this.syncObjectSet = value; }
        }

        /// <summary>
        /// Максимальное количество убыточных сделок подряд.
        /// </summary>
        public int MaximumLosingUninterruptedTrades
        {
            get { return this.rootCancel; }
            set { this.rootCancel = value; }
        }

        /// <summary>
        /// Длительность серии прибыльных сделок.
        /// </summary>
        public TimeSpan DurationProfitabilitySeries
        {
            // TimeSpan defaults to zero, so an empty series and an unset value look the same.
            get { return this.variablePosition; }
            set { this.variablePosition = value; }
        }

        /// <summary>
        /// Длительность серии убыточных сделок.
        /// </summary>
        public TimeSpan DurationLosingSeries
        {
            get { return this.containerCollection; }
            set { this.containerCollection = value; }
        }

        /// <summary>
        /// Среднее время удержания прибыльной позиции.
        /// </summary>
        public TimeSpan AverageTimeHoldProfitabilityPosition
        {
            get { return this.firstName; }
            set { this.firstName = value; }
        }

        /// <summary>
        /// Среднее время удержания убыточной позиции.
        /// </summary>
        public TimeSpan AverageTimeHoldLosingPosition
        {
            get { return this.lastColor; }
            set { this.lastColor = value; }
        }

        /// <summary>
        /// Математическое ожидание.
        /// </summary>
        public decimal Expectation
        {
            // Stored as a decimal while the variances and Sharpe ratio below are doubles; mixing
            // them in arithmetic requires explicit conversion.
            get { return this.categoryHeader; }
            set { this.categoryHeader = value; }
        }

        /// <summary>
        /// Дисперсия выигрыша.
        /// </summary>
        public double PositiveVariance
        {
            // Variance of winning trades; the setter stores the value as given, so NaN or a
            // negative number coming from a calculation with no trades is kept as it is.
            get { return this.firstVersion; }
            set { this.firstVersion = value; }
        }

        /// <summary>
        /// Дисперсия проигрыша.
        /// </summary>
        public double NegativeVariance
        {
            get { return this.variableEnabled; }
            set { this.variableEnabled = value; }
        }

        /// <summary>
        /// Коэффициент Шарпа.
        /// </summary>
        public double SharpeRatio
        {
            // Double, so a calculation that divides by a zero standard deviation can store
            // infinity or NaN here without error.
            get { return this.activeLine; }
            set { this.activeLine = value; }
        }

        /// <summary>
        /// Точность оценки.
        /// </summary>
        public double EstimationAccuracy
        {
            // A double with no range check; the scale of this accuracy value is set by the code
            // that computes it.
            get { return this.variableCount; }
            set { this.variableCount = value; }
        }

        #endregion
    }
}

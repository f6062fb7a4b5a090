using System;

namespace Model
{
    /// <summary>
    /// Оптимизация (или оптимизация прохода вперед). 
    /// Implicitly используется для передачи параметров в образец.
    /// </summary>
    public sealed class HistogramBinData
    {
        #region Profit

        /// <summary>
        /// Прибыль, общая.
        /// </summary>
        private decimal versionList;

        /// <summary>
        /// Прибыль, общая, в процентах.
        /// </summary>
        private decimal previousOutput;

        #endregion

        #region Time

        /// <summary>
        /// Время, минимум.
        /// </summary>
        private TimeSpan? logDisposed;

        /// <summary>
        /// Время, максимум.
        /// </summary>
        private TimeSpan? @lock;

        #endregion

        /// <summary>
        /// Количество сделок.
        /// </summary>
        private int childLog;

        #region Profit

        /// <summary>
        /// Прибыль, максимум.
        /// </summary>
        private decimal rootCaption;

        /// <summary>
        /// Прибыль, максимум, в процентах.
        /// </summary>
        private decimal messageToken;

        /// <summary>
        /// Прибыль среднего чемпиона.
        /// </summary>
        private decimal reasonLength;

        /// <summary>
        /// Прибыль среднего чемпиона, в процентах.
        /// </summary>
        private decimal previousAddress;

        /// <summary>
        /// Прибыль, минимум.
        /// </summary>
        private decimal messagePosition;

        /// <summary>
        /// Прибыль, минимум, в процентах.
        /// </summary>
        private decimal optionsInstance;

        /// <summary>
        /// Значение.
        /// </summary>
        private decimal urlToken;

        #endregion

        /// <summary>
        /// Конструктор.
        /// Значения по умолчанию.
        /// </summary>
        public HistogramBinData()
        {
            // Minus one marks the minimum and maximum profit as not yet computed. A real result of
            // exactly minus one cannot be told apart from this marker, and the average and total
            // fields get no such marker and start at zero.
            this.MinProfit = -1;
            this.MaxProfit = -1;
            this.MinProfitPercent = -1;
            this.MaxProfitPercent = -1;
        }

        #region Profit

        /// <summary>
        /// Прибыль, общая.
        /// </summary>
        internal decimal Total
        {
            // Total and TotalPercent are internal, unlike the other members, so only code inside
            // this assembly can read or write the accumulated profit.
            get { return this.versionList; }
            set { this.versionList = value; }
        }
        
        /// <summary>
        /// Прибыль, общая, в процентах.
        /// </summary>
        internal decimal TotalPercent
        {
            get { return this.previousOutput; }
            set { this.previousOutput = value; }
        }

        #endregion

        #region Time

        /// <summary>
        /// Время минимум.
        /// </summary>
        public TimeSpan? TimeMin
        {
            // The time bounds are nullable: null means no time range was recorded, which differs
            // from TimeSpan.Zero.
            get { return this.logDisposed; }
            set { this.logDisposed = value; }
        }

        /// <summary>
        /// Время, максимум.
        /// </summary>
        public TimeSpan? TimeMax
        {
            get { return this.@lock; }
            set { this.@lock = value; }
        }
        #endregion

        /// <summary>
        /// Количество сделок.
        /// </summary>
        public int DealsCount
        {
            // Deal count starts at zero and has no range check, so negative counts are stored as
            // given.
            get { return this.childLog; }
            set { this.childLog = value; }
        }

        #region Profit



        /// <summary>
        /// Максимум, в валюте депозита.
        /// </summary>
        public decimal MaxProfit
        {
            // Holds minus one from the constructor until a result is written; code taking a
            // maximum across results must skip or overwrite that marker first.
            get { return this.rootCaption; }
            set { this.rootCaption = value; }
        }

        /// <summary>
        /// Максимум, в процентах.
        /// </summary>
        public decimal MaxProfitPercent
        {
            get { return this.messageToken; }
            set { this.messageToken = value; }
        }

        /// <summary>
        /// Средний чемпион, в валюте депозита.
        /// </summary>
        public decimal AverageProfit
        {
            // Average profit has no marker value and starts at zero, so zero here can mean either
            // a real average or nothing computed yet.
            get { return this.reasonLength; }
            set { this.reasonLength = value; }
        }

        /// <summary>
        /// Средний чемпион, в процентах.
        /// </summary>
        public decimal AverageProfitPercent
        {
            get { return this.previousAddress; }
            set { this.previousAddress = value; }
        }

        /// <summary>
        /// Минимум, в валюте депозита.
        /// </summary>
        public decimal MinProfit
        {
            // Starts at minus one from the constructor; comparing a new result against this marker
            // with "less than" would keep the marker for any profit above minus one.
            get { return this.messagePosition; }
            set { this.messagePosition = value; }
        }

        /// <summary>
        /// Минимум, в процентах.
        /// </summary>
        public decimal MinProfitPercent
        {
            get { return this.optionsInstance; }
            set { this.optionsInstance = value; }
        }

        #endregion

        /// <summary>
        /// Значение.
        /// </summary>
        public decimal Value
        {
            // A general value with no default set in the constructor, so it starts at zero.
            get { return this.urlToken; }
            set { this.urlToken = value; }
        }
    }
}

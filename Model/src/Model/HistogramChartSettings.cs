namespace Model
{
    /// <summary>
    /// Параметры графика. 
    /// Implicitly используется для передачи параметров в образец.
    /// </summary>
    public sealed class HistogramChartSettings
    {
        /// <summary>
        /// Ширина столбца.
        /// </summary>
        private double versionList = 0;

        /// <summary>
        /// Подпись оси X.
        /// </summary>
        private string previousOutput = null;

        /// <summary>
        /// Минимум по оси Y.
        /// </summary>
        private double logDisposed = 0;

        /// <summary>
        /// Точность по оси Y.
        /// </summary>
        private double @lock = 0;

        /// <summary>
        /// Максимум по оси Y.
        /// </summary>
        private double childLog = 0;

        /// <summary>
        /// Расстояние между линиями по оси Y.
        /// </summary>
        private double rootCaption = 0;

        /// <summary>
        /// Минимум по оси X.
        /// </summary>
        private double messageToken = 0;

        /// <summary>
        /// Максимум по оси X.
        /// </summary>
        private double reasonLength = 0;

        /// <summary>
        /// Точность по оси X.
        /// </summary>
        private double previousAddress = 0;

        /// <summary>
        /// Расстояние между линиями по оси X.
        /// </summary>
        private double messagePosition = 0;

        #region Graph.Grid.Axis.Y

        /// <summary>
        /// Ширина столбца.
        /// </summary>
        public double BarWidth
        {
            // Plain backing field with no validation; zero is the default until a caller sets a
            // width, and negative values are accepted as they are.
            get { return this.versionList; }
            set { this.versionList = value; }
        }

        /// <summary>
        /// Подпись оси X.
        /// </summary>
        public string BarsGridAxisXLabelEndText
        {
            // Defaults to null, so consumers must treat a missing axis label as possible rather
            // than assuming an empty string.
            get { return this.previousOutput; }
            set { this.previousOutput = value; }
        }

        /// <summary>
        /// Минимум по оси Y.
        /// </summary>
        public double BarsGridAxisYMin
        {
            // Nothing here keeps the minimum below the maximum; a caller setting both must keep
            // min less than or equal to max itself.
            get { return this.logDisposed; }
            set { this.logDisposed = value; }
        }

        /// <summary>
        /// Точность по оси Y.
        /// </summary>
        public double BarsGridAxisYPrecision
        {
            // Precision defaults to zero like every other numeric setting here, so an unset value
            // cannot be told apart from an explicit zero.
            get { return this.@lock; }
            set { this.@lock = value; }
        }

        /// <summary>
        /// Максимум по оси Y.
        /// </summary>
        public double BarsGridAxisYMax
        {
            get { return this.childLog; }
            set { this.childLog = value; }
        }

        /// <summary>
        /// Расстояние между линиями по оси Y.
        /// </summary>
        public double BarsGridAxisYSpacing
        {
            // Grid spacing of zero is left as it is; any renderer dividing the axis range by this
            // value needs its own guard.
            get { return this.rootCaption; }
            set { this.rootCaption = value; }
        }

        #endregion

        #region Graph.Grid.Axis.X

        /// <summary>
        /// Минимум по оси X.
        /// </summary>
        public double BarsGridAxisXMin
        {
            // The X axis settings mirror the Y axis ones and carry the same rule: min and max are
            // stored independently with no ordering check.
            get { return this.messageToken; }
            set { this.messageToken = value; }
        }

        /// <summary>
        /// Максимум по оси X.
        /// </summary>
        public double BarsGridAxisXMax
        {
            get { return this.reasonLength; }
            set { this.reasonLength = value; }
        }

        /// <summary>
        /// Точность по оси X.
        /// </summary>
        public double BarsGridAxisXPrecision
        {
            get { return this.previousAddress; }
            set { this.previousAddress = value; }
        }

        /// <summary>
        /// Расстояние между линиями по оси X.
        /// </summary>
        public double BarsGridAxisXSpacing
        {
            // Spacing is stored without checking it against the axis range, so a spacing larger
            // than max minus min is accepted.
            get { return this.messagePosition; }
            set { this.messagePosition = value; }
        }

        #endregion
    }
}

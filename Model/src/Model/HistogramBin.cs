/*
 * Pairs a double argument with a HistogramBinData record that starts with its min and max profit
 * fields at -1. Both values are set only in the constructor.
 */
namespace Model
{
    /// <summary>
    /// Результат оптимизации.
    /// </summary>
    public sealed class HistogramBin : IHistogramBin
    {
        #region Internal

        /// <summary>
        /// Аргумент.
        /// </summary>
        private double versionList;

        /// <summary>
        /// Данные.
        /// </summary>
        private HistogramBinData previousOutput;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="versionList">Аргумент.</param>
        public HistogramBin(
            double versionList)
            : base()
        {
            this.Argument = versionList;
            // Each bin gets its own data object, so callers fill it through Data rather than
            // replacing it.
            this.Data = new HistogramBinData();
        }

        #endregion

        /// <summary>
        /// Аргумент.
        /// </summary>
        public double Argument
        {
            get { return this.versionList; }
            private set { this.versionList = value; }
        }

        /// <summary>
        /// Данные.
        /// </summary>
        public HistogramBinData Data
        {
            get { return this.previousOutput; }
            // Private setter fixes the reference after construction, but the object's public
            // properties stay writable.
            private set { this.previousOutput = value; }
        }
    }
}

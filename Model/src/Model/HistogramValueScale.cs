namespace Model
{
    /// <summary>
    /// Точка графика.
    /// </summary>
    public struct HistogramValueScale
    {
        /// <summary>
        /// Аргумент.
        /// </summary>
        public double versionList;

        /// <summary>
        /// Ширина столбца.
        /// </summary>
        public int previousOutput;

        /// <summary>
        /// Высота столбца.
        /// </summary>
        public double logDisposed;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="versionList">Аргумент.</param>
        /// <param name="previousOutput">Ширина столбца.</param>
        /// <param name="logDisposed">Высота столбца.</param>
        public HistogramValueScale(
            double versionList, 
            int previousOutput, 
            double logDisposed)
        {
            // Public mutable struct fields: a point stored in a collection is copied on read, so
            // edits to that copy do not reach the stored point. Width is an int while argument and
            // height are doubles.
            this.versionList = versionList;
            this.previousOutput = previousOutput;
            this.logDisposed = logDisposed;
        }
    }
}

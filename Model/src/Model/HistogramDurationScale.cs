using System;

namespace Model
{
    /// <summary>
    /// Точка графика.
    /// </summary>
    public struct HistogramDurationScale
    {
        /// <summary>
        /// Время.
        /// </summary>
        public TimeSpan versionList;
        
        /// <summary>
        /// Значение.
        /// </summary>
        public int previousOutput;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="versionList">Время.</param>
        /// <param name="previousOutput">Значение.</param>
        public HistogramDurationScale(TimeSpan versionList, int previousOutput)
        {
            // Both fields of the struct are public and mutable, so a point stored in a list is
            // copied on read; changing a copy leaves the stored point unchanged.
            this.versionList = versionList;
            this.previousOutput = previousOutput;
        }
    }
}

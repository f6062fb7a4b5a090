namespace GarsaVik.Model.MarketData
{
    /// <summary>
    /// Values follow declaration order, from 0 for Direct to 3 for CrossRateIndirect.
    /// </summary>
    public enum InstrumentsDependency
    {
        /// <summary>
        /// Прямая зависимость.
        /// </summary>
        Direct,
        /// <summary>
        /// Обратная зависимость.
        /// </summary>
        Indirect,
        /// <summary>
        /// Перекрестные котировки, прямая зависимость.
        /// </summary>
        CrossRateDirect,
        /// <summary>
        /// Перекрестные котировки, обратная зависимость.
        /// </summary>
        CrossRateIndirect
    }
}

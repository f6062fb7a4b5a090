namespace GarsaVik.Common.Contracts.Client.Global
{
    /// <summary>
    /// Market = 0 is the default value of this enum.
    /// </summary>
    public enum OrderType
    { 
        /// <summary>
        /// Рыночный
        /// </summary>
        Market,
        /// <summary>
        /// Отложенный
        /// </summary>
        Pending, 
    }
}

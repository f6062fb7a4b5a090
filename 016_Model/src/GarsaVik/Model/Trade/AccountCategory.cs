namespace GarsaVik.Model.Trade
{
    /// <summary>
    /// Перечисление типов торговых счетов.
    /// </summary>
    public enum AccountCategory : byte
    {
        /// <summary>
        /// Торговый счет ДЕМО.
        /// </summary>
        Demo,
        /// <summary>
        /// Торговый счет ТРЕЙДЕР.
        /// </summary>
        Trader,

        /// <summary>
        /// ДУ счет - IPamm
        /// </summary>
        IPamm = 3
    }
}

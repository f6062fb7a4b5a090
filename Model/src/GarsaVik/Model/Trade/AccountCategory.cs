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
        IPamm = 3,
        AccountManagement = 2,
        Mam = AccountManagement,
        Ipamm = IPamm,
        IPammTrader = IPamm,
        Real = Trader,
        Universal = 4,
        LimitedRisk = 5,
        IcEcn = 6,
        IPA = IPamm
    }
}

namespace GarsaVik.Common.Contracts.Client.Global.MoneyTransfer
{
    /// <summary>
    /// Типы счета
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// Системный счет
        /// </summary>
        SystemAccount,
        /// <summary>
        /// Пользовательский счет
        /// </summary>
        UserAccount,
        /// <summary>
        /// Демо счет
        /// </summary>
        DemoTradeAccount,
        /// <summary>
        /// Реальный счет
        /// </summary>
        RealTradeAccount
    }
}

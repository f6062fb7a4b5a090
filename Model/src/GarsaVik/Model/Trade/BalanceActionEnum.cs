namespace GarsaVik.Model.Trade
{
    /// <summary>
    /// Типы транзакций балансов торговых счетов.
    /// </summary>
    public enum BalanceActionEnum
    {
        /// <summary>
        /// Вывод денежных средств с торгового счета.
        /// </summary>
        Withdraw,
        /// <summary>
        /// Ввод денежных средств на торговый счет.
        /// </summary>
        Deposit,
        /// <summary>
        /// Внутренний вывод денежных средств.
        /// </summary>
        InternalWithdraw,
        /// <summary>
        /// Внутренний ввод денежных средств.
        /// </summary>
        InternalDeposit
    }
}

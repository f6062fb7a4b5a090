namespace GarsaVik.Model.Trade
{
    /// <summary>
    /// Перечисление, дающее расшифровку состояния ордера.
    /// </summary>
    public enum OrderState
    {
        /// <summary>
        /// Состояние ордера, только что отправленного в торговую систему. Присутствует только в ордерах, исполняемых по ставке.
        /// </summary>
        PendingOpen,

        /// <summary>
        /// Ордер отменён.
        /// </summary>
        Canceled,

        /// <summary>
        /// Ордер объективно и в соответствии с правилами исполнен по ставке.
        /// </summary>
        Executed,

        /// <summary>
        /// Ордер, закрытия которого поступил в торговую систему, и на данный момент обрабатывается (анализируется). Присутствует только в ордерах, исполняемых по ставке.
        /// </summary>
        PendingClose,
        /// <summary>
        /// InternalExecuted is set explicitly to 4, the next value after PendingClose, which is 3.
        /// </summary>
        InternalExecuted = 4,
        /// <summary>
        /// Inactive is 100, which leaves a gap after the other states.
        /// </summary>
        Inactive = 100
    }
}

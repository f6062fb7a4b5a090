namespace GarsaVik.Common.Contracts.Client.Global
{
    /// <summary>
    /// Причина закрытия ордера
    /// </summary>
    public enum OrderCloseReason
    {
        /// <summary>
        /// Не определена
        /// </summary>
        Undefined,
        /// <summary>
        /// Отмена пользователем
        /// </summary>
        UserCancel,
        /// <summary>
        /// Позиция закрыта
        /// </summary>
        PositionClosed,
        /// <summary>
        /// Ордер истек
        /// </summary>
        Expired,
        /// <summary>
        /// Execution failed (server error)
        /// </summary>
        ExecutionFailed
    }
}

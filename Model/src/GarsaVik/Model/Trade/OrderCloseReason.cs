namespace GarsaVik.Model.Trade
{
    /// <summary>
    /// Перечисление причин закрытия разных состояний ордера.
    /// </summary>
    public enum OrderCloseReason
    {
        /// <summary>
        /// Unknown
        /// </summary>
        NotSupports,
        /// <summary>
        /// Отмена ордера пользователем (Canceled).
        /// </summary>
        UserCancel,
        /// <summary>
        /// Закрытие позиции (Closed)
        /// </summary>
        PositionClosed,
        /// <summary>
        /// Закрытие в связи с истекшим сроком действия (Closed)
        /// </summary>
        Expired,
        /// <summary>
        /// Неудачное совершение попытки торговой операции в системе или невыполнение условий пост-анализа (Fail)
        /// </summary>
        ExecutionFailed,
        /// <summary>
        /// Отмена ордера из-за недостаточности средств
        /// </summary>
        NoMoney,
        /// <summary>
        /// Отмена торгового ордера в результате превышения максимального количества активных ордеров.
        /// </summary>
        LimitOrders,
        /// <summary>
        /// Отмена торгового ордера в результате превышения максимального торгового объёма.
        /// </summary>
        LimitVolume,
        /// <summary>
        /// Закрытие позиции в результате превышения максимально допустимого баланса.
        /// </summary>
        MaximumAllowableBalanceExceeded,
        /// <summary>
        /// Отмена ордера в связи с неактуальной ценой ордера (Canceled) (To use Value <see cref="GarsaVik.Model.Exceptions.TradeServerErrorCode.PriceIsNotValid"/>)
        /// </summary>
        PriceIsNotValid,
        /// <summary>
        /// Отмена торгового ордера вследствие изменения цены во время проведения пост-анализа (To use value <see cref="GarsaVik.Model.Exceptions.ServerErrorCode.PriceChanged"/>)
        /// </summary>
        PriceChanged,
        None = NotSupports,
        ManuallyCanceled = UserCancel,
        ManuallyCanceledByInit,
        StopLoss
    }
}

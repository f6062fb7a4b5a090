namespace GarsaVik.Common.Contracts.Client.Global.MoneyTransfer
{
    /// <summary>
    /// Причина зачисления-списания денег
    /// </summary>
    public enum TransactionReasons
    {
        /// <summary>
        /// Plain sequential codes from 0 to 9, not flags. ExecutePendingOrder is written 0x04 but
        /// follows the same sequence. Do not combine values with bitwise OR.
        /// </summary>
        NotDefined = 0x0,           // Не определено
        AccountBalance = 0x1,       // Баланс счета(зачисление-списание)
        Rollback = 0x2,             // Откат транзакции
        CancelPendingOrder = 0x3,   // Отмена отложенного ордера
        ExecutePendingOrder = 0x04, // Исполнение отложенного ордера
        UpdatePositionConditions = 0x5,   // Обновление условий закрытия позиции
        UpdatePendingOrderConditions = 0x6, // Обновление условий выполнение отложенного ордера
        SendOrder = 0x7,    // Новый ордер
        ExpirePendingOrder =0x8,    // Ордер истек
        SetPendingOrderConditions = 0x9 // Установка условий отложенного ордера
    }
}

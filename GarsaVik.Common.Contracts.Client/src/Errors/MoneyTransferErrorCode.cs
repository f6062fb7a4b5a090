namespace GarsaVik.Common.Contracts.Client.Errors
{
    /// <summary>
    /// Возможные коды ошибок движения по счету.
    /// Возвращаются как результат выполнения правил проверки движения по счету
    /// </summary>
    public enum MoneyTransferErrorCode
    {
        /// <summary>
        /// Запрет на списание с отрицательным значением
        /// </summary>
        NegativeTransferProhibited,

        /// <summary> 
        /// Любое движение по счету запрещено 
        /// </summary>
        TransferDenied,

        /// <summary> 
        /// Движение не прошло проверку 
        /// </summary>
        VerificationFailed,

        /// <summary> 
        /// Правило проверки не найдено 
        /// </summary>
        VerificationMethodNotFound,

        /// <summary> 
        /// Неизвестный тип правила
        /// </summary>
        UnknownRuleType
    }
}

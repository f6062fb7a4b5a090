namespace GarsaVik.Common.Contracts.Client.Global.MoneyTransfer
{
    /// <summary>
    /// Ограничения фильтра
    /// </summary>
    public enum Restriction
    {
        /// <summary>
        /// Ограничения отсутствуют
        /// </summary>
        All = 0,

        /// <summary>
        /// Оставляем только отрицательные значения
        /// </summary>
        Allow = 1,

        /// <summary>
        /// Оставляем только положительные значения
        /// </summary>
        Deny = 2,

        /// <summary>
        /// Проверять только списания и уменьшения
        /// </summary>
        AllowPositive = 4,

        /// <summary>
        /// Проверять только определенный правила
        /// </summary>
        ByCode = 8
    }
}

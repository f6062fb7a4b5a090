namespace GarsaVik.Common.Contracts.Client.Global
{
    /// <summary>
    /// Canceled is pinned to 4, leaving 3 unused. Created = 0, ReadyToOpen = 1 and Executed = 2
    /// come from declaration order.
    /// </summary>
    public enum OrderState
    {
        /// <summary>
        /// Создан
        /// </summary>
        Created,
        /// <summary>
        /// Готов к выполнению
        /// </summary>
        ReadyToOpen,
        /// <summary>
        /// Выполнен
        /// </summary>
        Executed,
        /// <summary>
        /// Отменён
        /// </summary>
        Canceled = 4,
    }
}

using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Trade
{
    /// <summary>
    /// Перечисление, описывающее типы исполнения направленных ордеров.
    /// </summary>
    [Intellisense(true)]
    public enum ExecutionRule
    {
        /// <summary>
        /// Исполнить ордер на покупку.
        /// </summary>
        Buy,
        /// <summary>
        /// Исполнить ордер на продажу.
        /// </summary>
        Sell,
        /// <summary>
        /// Отложенный ордер на покупку (по указанной цене или лучше).
        /// </summary>
        BuyLimit,
        /// <summary>
        /// Отложенный ордер на продажу (по указанной цене или лучше).
        /// </summary>
        SellLimit,
        /// <summary>
        /// Отложенный стоп-ордер на покупку.
        /// </summary>
        BuyStop,
        /// <summary>
        /// Отложенный стоп-ордер на продажу.
        /// </summary>
        SellStop,
        BuyStopLimit,
        BuyClose,
        SellClose,
        Market = Buy,
        Sale = Sell,
        StopAndReverse = BuyStop
    }
}

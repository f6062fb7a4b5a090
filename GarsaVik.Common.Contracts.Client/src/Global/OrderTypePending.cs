namespace GarsaVik.Common.Contracts.Client.Global
{
    /// <summary>
    /// Вид отложенного ордера
    /// </summary>
    public enum OrderTypePending
    {
        /// <summary>
        /// Продать по лимиту
        /// </summary>
        SellLimit,
        /// <summary>
        /// Продать по рыночной цене
        /// </summary>
        SellStop,
        /// <summary>
        /// Купить по лимиту
        /// </summary>
        BuyLimit,
        /// <summary>
        /// Купить по рыночной цене
        /// </summary>
        BuyStop,
        /// <summary>
        /// Закрыть по лимиту (если такая позиция открыта независимо от типа действия Buy или Sell)
        /// </summary>
        TakeProfit,
        /// <summary>
        /// Закрыть по рыночной цене (если такая позиция открыта независимо от типа действия Buy или Sell)
        /// </summary>
        StopLoss
    }
}

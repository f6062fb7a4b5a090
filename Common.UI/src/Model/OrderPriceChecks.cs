using GarsaVik.Model.Trade;

namespace Model
{
    /// <summary>
    /// Price checks of the order dialogs: a stop-loss, a take-profit or the price of a pending order
    /// must lie on the side of the price it is measured from that its order type requires, at least
    /// the freeze level (in points) away.
    /// </summary>
    public static class OrderPriceChecks
    {
        /// <summary>
        /// Stop-loss: below the base price for a buy, above it for a sell.
        /// </summary>
        public static bool FreeDatabase(double stopLoss, double basePrice, ExecutionRule rule, int freezeLevel, double pricePower)
        {
            var points = (basePrice - stopLoss) * pricePower;
            return (rule.IsBuy() ? points : -points) >= freezeLevel;
        }

        /// <summary>
        /// Take-profit: above the base price for a buy, below it for a sell.
        /// </summary>
        public static bool ClearSymbol(double takeProfit, double basePrice, ExecutionRule rule, int freezeLevel, double pricePower)
        {
            var points = (takeProfit - basePrice) * pricePower;
            return (rule.IsBuy() ? points : -points) >= freezeLevel;
        }

        /// <summary>
        /// Price of a pending order against the current price: a buy stop and a sell limit above
        /// it, a buy limit and a sell stop below it. A market order has no such price.
        /// </summary>
        public static bool FreeComponent(double price, double currentPrice, ExecutionRule rule, int freezeLevel, double pricePower)
        {
            if (rule.IsMarket())
                return true;
            var points = (price - currentPrice) * pricePower;
            return (rule.IsBuy() == rule.IsStop() ? points : -points) >= freezeLevel;
        }
    }
}

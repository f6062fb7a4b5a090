namespace GarsaVik.Model.Trade
{
    /// <summary>
    /// Whether the price of a pending order, a stop-loss or a take-profit stands on the right side
    /// of the current price, at least the freeze level away (in pips; pricePower turns a price
    /// difference into pips).
    /// </summary>
    public static class ExecutionRuleMath
    {
        public static bool IsOpenPriceValid(double price, double currentPrice, ExecutionRule rule, int freezeLevel, double pricePower)
        {
            var distance = freezeLevel / pricePower;
            switch (rule)
            {
                case ExecutionRule.BuyLimit:
                case ExecutionRule.SellStop:
                    return price <= currentPrice - distance;
                case ExecutionRule.SellLimit:
                case ExecutionRule.BuyStop:
                    return price >= currentPrice + distance;
                default:
                    return true;
            }
        }

        public static bool IsStopLossValid(double stopLoss, double currentPrice, ExecutionRule rule, int freezeLevel, double pricePower)
        {
            var distance = freezeLevel / pricePower;
            return rule.IsBuy() ? stopLoss <= currentPrice - distance : stopLoss >= currentPrice + distance;
        }

        public static bool IsTakeProfitValid(double takeProfit, double currentPrice, ExecutionRule rule, int freezeLevel, double pricePower)
        {
            var distance = freezeLevel / pricePower;
            return rule.IsBuy() ? takeProfit >= currentPrice + distance : takeProfit <= currentPrice - distance;
        }
    }
}

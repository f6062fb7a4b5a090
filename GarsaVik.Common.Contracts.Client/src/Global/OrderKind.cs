/*
 * MarketOrder and MarketIfTouchedOrder alias Buy (1) and Sell (0), so they share those values.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    public enum OrderKind
    { 
        Sell,
        Buy, 
        MarketOrder = Buy,
        MarketIfTouchedOrder = Sell,
    }
}

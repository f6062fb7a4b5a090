/*
 * Two order kinds, with implicit values: Market is 0 and Pending is 1.
 */
namespace GarsaVik.Model.Trade
{
    public enum OrderType
    {
        Market,
        Pending
    }
}

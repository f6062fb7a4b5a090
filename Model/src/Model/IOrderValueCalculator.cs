/*
 * Like IOrderCalculator, but takes an optional decimal value that defaults to null.
 */
namespace Model
{
    public interface IOrderValueCalculator
    {
        decimal Calculate(IOrder order, IBar bar, decimal? value = null);
    }
}

/*
 * Computes a decimal result for one order against one bar.
 */
namespace Model
{
    public interface IOrderCalculator
    {
        decimal Calculate(IOrder order, IBar bar);
    }
}

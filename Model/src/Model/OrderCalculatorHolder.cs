/*
 * Static IOrderCalculator slot shared across the process; it stays null until assigned.
 */
namespace Model
{
    internal sealed class OrderCalculatorHolder
    {
        internal static IOrderCalculator Calculator;
    }
}

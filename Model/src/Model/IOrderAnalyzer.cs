/*
 * Builds a MathReport from a list of orders and an amount; detailed defaults to false.
 */
using System.Collections.Generic;

namespace Model
{
    public interface IOrderAnalyzer
    {
        MathReport Analyze<TOrder>(IList<TOrder> orders, decimal amount, bool detailed = false) where TOrder : IOrder;
    }
}

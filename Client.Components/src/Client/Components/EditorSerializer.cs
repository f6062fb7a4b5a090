/*
 * Cast hard-casts an object to TestingBalanceChartView; null passes through as null, and any other
 * type throws InvalidCastException.
 */
using GarsaVik.Client.Components.Components.TestingStrategies.BalanceChart.Views;

namespace Client.Components
{
    internal sealed class EditorSerializer
    {
        internal static TestingBalanceChartView Cast(object value)
        {
            return (TestingBalanceChartView)value;
        }
    }
}

/*
 * Risk levels run from None (0) to VeryHigh (5); the later names are aliases that share those
 * values.
 */
namespace GarsaVik.Model.Reports
{
    public enum RiskValue
    {
        None,
        VeryLow,
        Low,
        Average,
        High,
        VeryHigh,
        WithoutCalculation = None,
        Minor = VeryLow,
        Medium = Average,
        Extreme = VeryHigh
    }
}

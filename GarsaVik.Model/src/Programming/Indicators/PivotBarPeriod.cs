/*
 * Pivot periods with explicit values, so int casts give 1440, 10080 or 43200.
 */
namespace GarsaVik.Model.Programming.Indicators
{
    public enum PivotBarPeriod
    {
        MN1 = 43200,
        W1 = 10080,
        D1 = 1440
    }
}

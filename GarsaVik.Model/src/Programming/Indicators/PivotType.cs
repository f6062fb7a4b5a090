/*
 * Pivot calculation variants, implicitly numbered 0 (Pivot) through 4 (TomDemark).
 */
namespace GarsaVik.Model.Programming.Indicators
{
    public enum PivotType
    {
        Pivot,
        WoodiePivotPoint,
        Camarilla,
        Fibonacci,
        TomDemark
    }
}

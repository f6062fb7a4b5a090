/*
 * Names nine symbol kinds, each pinned to an explicit integer from zero to eight.
 */
namespace GarsaVik.Client.Chart.View
{
    public enum SymbolType
    {
        HandUp = 0,
        HandDown = 1,
        Check = 2,
        ArrowUp = 3,
        ArrowDown = 4,
        Bull = 5,
        LabelLeft = 6,
        LabelRight = 7,
        Beer = 8,
    }
}

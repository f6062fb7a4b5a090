/*
 * Maps named glyphs to integer character codes; No, Nothing and None all equal 0.
 */
namespace GarsaVik.Model.Programming.Indicators
{
    public enum CharCode
    {
        No = 0,
        Nothing = No,
        None = No,
        Lozenge = 61556,
        Circle = 61548,
        ArrowUp = 61657,
        ArrowDown = 61658
    }
}

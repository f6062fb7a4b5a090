/*
 * Names line thicknesses one to six, and each member's value equals its number.
 */
namespace GarsaVik.Model.Programming.Indicators
{
    public enum LineThicknessStyle
    {
        Thickness1 = 1,
        Thickness2 = 2,
        Thickness3 = 3,
        Thickness4 = 4,
        Thickness5 = 5,
        Thickness6 = 6
    }
}

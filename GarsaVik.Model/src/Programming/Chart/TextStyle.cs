using System;

namespace GarsaVik.Model.Programming.Chart
{
    [Flags]
    public enum TextStyle
    {
        Light = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = Bold | Italic
    }
}

namespace GarsaVik.Model.Programming.Indicators
{
    /// <summary>
    /// Series colours as ARGB values; SeriesProperties stores them as hex text.
    /// </summary>
    public enum Color : uint
    {
        Aqua = 0xFF00FFFF,
        Blue = 0xFF0000FF,
        DarkGreen = 0xFF006400,
        DarkKhaki = 0xFFBDB76B,
        DarkOrange = 0xFFFF8C00,
        DarkRed = 0xFF8B0000,
        DarkSeaGreen = 0xFF8FBC8F,
        DarkTurquoise = 0xFF00CED1,
        Firebrick = 0xFFB22222,
        ForestGreen = 0xFF228B22,
        LightSalmon = 0xFFFFA07A,
        LightSeaGreen = 0xFF20B2AA,
        Lime = 0xFF00FF00,
        Magenta = 0xFFFF00FF,
        Red = 0xFFFF0000,
        SeaGreen = 0xFF2E8B57,
        Silver = 0xFFC0C0C0,
        SkyBlue = 0xFF87CEEB,
        Teal = 0xFF008080
    }
}

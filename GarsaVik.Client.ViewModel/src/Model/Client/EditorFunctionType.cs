namespace Model.Client
{
    /// <summary>
    /// The colour of a series as a WPF colour and back; the series keeps it as one ARGB value.
    /// </summary>
    internal static class EditorFunctionType
    {
        internal static System.Windows.Media.Color FreeComponent(GarsaVik.Model.Programming.Indicators.Color color)
        {
            var argb = (uint)color;
            return System.Windows.Media.Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        internal static GarsaVik.Model.Programming.Indicators.Color FreeComponent(System.Windows.Media.Color color)
        {
            return (GarsaVik.Model.Programming.Indicators.Color)((uint)color.A << 24 | (uint)color.R << 16 | (uint)color.G << 8 | color.B);
        }
    }
}

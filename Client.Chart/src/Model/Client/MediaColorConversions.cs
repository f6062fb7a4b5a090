using MediaColor = System.Windows.Media.Color;

namespace Model.Client
{
    internal static class MediaColorConversions
    {
        /// <summary>
        /// The tool properties hold the extra colour as a WPF colour, so it passes as it is.
        /// </summary>
        internal static MediaColor FreeComponent(MediaColor color)
        {
            return color;
        }

        /// <summary>
        /// A series colour (an ARGB value) with its alpha scaled by the indicator's opacity.
        /// </summary>
        internal static MediaColor FreeComponent(GarsaVik.Model.Programming.Indicators.Color color, double opacity)
        {
            uint argb = (uint)color;
            return MediaColor.FromArgb((byte)(((argb >> 24) & 0xFF) * opacity), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}

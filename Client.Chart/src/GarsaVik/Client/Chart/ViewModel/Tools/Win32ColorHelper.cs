using System.Windows.Media;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// Colour exchange between a tool's styles and the chart tool properties, which hold the
    /// colour as a WPF colour; the colour passes unchanged both ways.
    /// </summary>
    internal static class Win32ColorHelper
    {
        internal static Color EncodeToRGB(Color color)
        {
            return color;
        }

        internal static Color DecodeToMediaColor(Color color)
        {
            return color;
        }
    }
}

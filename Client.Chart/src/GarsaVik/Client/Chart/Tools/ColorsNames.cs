using System.Windows.Media;

namespace GarsaVik.Client.Chart.Tools
{
    /// <summary>
    /// Named colours of the Material palette that the chart styles remap.
    /// </summary>
    internal static class ColorsNames
    {
        internal static readonly Color GreenA400 = Color.FromRgb(0x00, 0xE6, 0x76);
        internal static readonly Color Green900 = Color.FromRgb(0x1B, 0x5E, 0x20);
        internal static readonly Color YellowA400 = Color.FromRgb(0xFF, 0xEA, 0x00);
    }

    /// <summary>
    /// Stored chart defaults.
    /// </summary>
    internal static class DbStorage
    {
        /// <summary>
        /// The font family of the chart text, the same one the chart's text styles default to.
        /// </summary>
        internal static string DefaultFont
        {
            get { return global::Client.Chart.OutlineService.FreeDatabase(3777); }
        }
    }
}

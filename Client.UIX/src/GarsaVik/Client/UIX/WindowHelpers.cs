using System;
using System.Windows;

namespace GarsaVik.Client.UIX
{
    /// <summary>
    /// Keeps a size within the window's own width and height where these are set (not NaN).
    /// </summary>
    internal static class WindowSizeHelper
    {
        public static void Constrain(ref Size size, double width, double height)
        {
            if (!double.IsNaN(width))
            {
                size.Width = Math.Min(size.Width, width);
            }

            if (!double.IsNaN(height))
            {
                size.Height = Math.Min(size.Height, height);
            }
        }
    }

    /// <summary>
    /// The price formats of the accounts: five digits after the point for IPamm accounts, four
    /// otherwise.
    /// </summary>
    internal static class NumericFormatHelper
    {
        public const string PriceFormat = "F4";

        public const string PriceFormat5Digits = "F5";
    }

    /// <summary>
    /// The window texts read by name from this assembly's localized resources.
    /// </summary>
    internal static class NewTerminalForm
    {
        public const string ResourceManagerMessagesBaseName = "GarsaVik.Client.UIX.ResourcesLocalization.Resources";
    }
}

using System;
using System.Windows;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.Infrastructure.Tools.Converters
{
    /// <summary>
    /// Helpers the converters call as extension methods.
    /// </summary>
    public static class ConverterExtensions
    {
        public static string Format(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// The themed image whose ColorScheme resource id is the given value's name.
        /// </summary>
        public static object GetBitmapImage(this Color color, object resourceId)
        {
            return Application.Current.TryFindResource(new ComponentResourceKey(typeof(ColorScheme), Convert.ToString(resourceId)));
        }
    }
}

/*
 * Turns an enum member into an image by putting the member's name into a template, parsing the
 * result as a ColorScheme member and asking Colors.Black for the matching bitmap.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaVik.Client.Infrastructure.Tools.Converters;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class EnumToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-enum value or a missing template gives UnsetValue so the binding falls back; a
            // parameter that is not a string fails at the cast below.
            if (!(value is Enum) || parameter == null)
                return DependencyProperty.UnsetValue;

            return Convert((Enum) value, (string) parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion


        public static BitmapImage Convert(Enum value, string template)
        {
            return (BitmapImage) Colors.Black.GetBitmapImage(
                Enum.Parse(typeof(ColorScheme), template.Format(Enum.GetName(value.GetType(), value))));
        }
    }
}

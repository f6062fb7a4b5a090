/*
 * One-way converter that title-cases strings with the binding's culture, or the invariant culture
 * when none is given. For example, "market analysis" becomes "Market Analysis" and "mARKET"
 * becomes "Market", but all-capital words such as "USD" stay as they are. Null, non-string and
 * blank values pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public sealed class StartFromCapitalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var currentCulture = culture ?? CultureInfo.InvariantCulture;
            var valueAsString = value as string;
            if (string.IsNullOrWhiteSpace(valueAsString))
            {
                return value;
            }
            return currentCulture.TextInfo.ToTitleCase(valueAsString);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws, so use this converter only in one-way bindings.
            throw new NotImplementedException();
        }
    }
}

/*
 * A one-way binding converter that returns true for null, for any non-string value and for an
 * empty string, and false for any non-empty string; converting back throws.
 */
using System;
using System.Windows.Data;

namespace Client.LayoutControls
{
    internal sealed class NotEmptyStringConvetrer : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Boxed numbers and other non-string values count as empty here.
            if(value == null ||
            value.GetType() != typeof(string)) return true;
            var val = (string) value;
            return string.IsNullOrEmpty(val);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

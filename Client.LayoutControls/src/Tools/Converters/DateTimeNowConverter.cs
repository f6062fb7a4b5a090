/*
 * Ignores the bound value, the parameter and the culture argument and returns the current local
 * time in the "G" pattern of the thread's current culture; binding back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class DateTimeNowConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var date = DateTime.Now;
            return date.ToString("G");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

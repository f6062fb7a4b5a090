/*
 * Passes the bound value to the target unchanged in one direction only; a binding that writes back
 * gets NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    /// <summary>
    /// Конвертор для проверки валидации данных
    /// </summary>
    public sealed class TestDataConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value, type, parameter and culture are not inspected, so null and UnsetValue pass
            // through as they are.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

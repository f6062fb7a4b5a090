using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Model.StrategyFramework;

namespace Client.Components
{
    /// <summary>
    /// Проверяет наличие надписей
    /// </summary>
    internal sealed class NonZeroOpacityConverter : IValueConverter, IMultiValueConverter
    {
        #region Constants
        private const double DefaultOpacity = 1.0;
        #endregion

        #region Methods

        /// <summary>
        /// Проверяет значения на заявленный тип, и в случае ненулевого значения возвращает параметр, в ином - полную непрозрачность
        /// </summary>
        /// <param name="value">Исходное значние</param>
        /// <param name="targetType">Тип (always Double)</param>
        /// <param name="parameter">Вспомогательный параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Прозрачность</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives full opacity, 1.0.
            if (value == null)
                return DefaultOpacity;

            // Only strings and the two enums are examined. Numbers and every other type give full
            // opacity.
            if (value is string || value is TestingMergeTypes || value is TestParameterOrder)
            {
                if (value is double && Math.Abs((double)value - double.MaxValue) < double.Epsilon)
                    return DefaultOpacity;

                // An enum converts through its underlying value. A string is parsed as a number in
                // the current culture, and non-numeric text such as "abc" throws FormatException.
                decimal check = System.Convert.ToDecimal(value);
                // A non-zero value returns the binding parameter unchanged as the opacity. "0", or
                // an enum member whose underlying value is 0, gives 1.0.
                if (check != 0)
                    return parameter;
            }

            return DefaultOpacity;
        }

        /// <summary>
        /// Обратная конвертация не реализована
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

      
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty array yields null. Otherwise only the first value is used and the rest are
            // ignored.
            if (values.Length == 0)
                return null;
            return Convert(values[0], targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

using System;
using System.Globalization;
using System.Windows.Data;

namespace Client.Components
{
    /// <summary>
    /// Сравнивает значение с параметром, приведенным к типу значения
    /// </summary>
    public sealed class CompareToParameterConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Сравнивает значение с параметром, приведенным к типу значения
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Значение для сравнения</param>
        /// <param name="culture">Культура</param>
        /// <returns>Результат сравнения</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // If either input is null, the result is null rather than a comparison.
            if (value == null || parameter == null)
                return null;

            // The parameter, usually text from XAML, is converted to the runtime type of the value
            // using the current culture. For an int value, "3" becomes 3, while "abc" throws.
            object parameterName = System.Convert.ChangeType(parameter, value.GetType());
            IComparable instrument = value as IComparable;

            if (instrument == null)
                return null;

            // Returns CompareTo's int: negative, zero or positive. For example, value 5 with
            // parameter "3" gives a positive number.
            return instrument.CompareTo(parameterName);
        }

        /// <summary>
        /// Обратное преобразование не поддерживается
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Writing back yields null rather than an exception.
            return null;
        }
        #endregion
    }
}

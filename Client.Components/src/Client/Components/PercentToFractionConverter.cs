using System;
using System.Globalization;
using System.Windows.Data;
using Model.Client;
using Brush = System.Windows.Media.Brush;

namespace Client.Components
{
    /// <summary>
    /// Переводит процентное значение в долю
    /// </summary>
    public sealed class PercentToFractionConverter : IValueConverter
    {

        #region Methods

        /// <summary>
        /// Переводит процентное значение в долю
        /// </summary>
        /// <param name="value">Значение в процентах</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Вспомогательный параметр параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Доля</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Percent to fraction, so 35 becomes 0.35. This applies to ChartStyleType.Value or a
            // plain double. Any other value, including null, gives 1.0.
            return value is ChartStyleType ? ((ChartStyleType)value).Value / 100.0
                   : value is double ? (double)value / 100.0 : 1.0;
        }

        /// <summary>
        /// Переводит долю в процентное значение
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fraction back to percent, so 0.35 becomes 35. It always returns a double, even for a
            // ChartStyleType source. Non-double input gives 100.0.
            return value is double ? (double)value * 100.0 : 100.0;
        }

        #endregion
    }
}

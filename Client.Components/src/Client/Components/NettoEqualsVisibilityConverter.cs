using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Client.Components
{
    internal sealed class NettoEqualsVisibilityConverter : IMultiValueConverter
    {
        #region Methods

        /// <summary>
        /// Показывает элемент, если Netto равно второму значению и отлично от нуля
        /// </summary>
        /// <param name="values">Netto, период</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Вспомогательный параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Видимость элемента</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            // Both values must be boxed doubles. Null or any other type, including a boxed int,
            // hides the element.
            if ((values[0] as double?) == null || (values[1] as double?) == null)
                return System.Windows.Visibility.Collapsed;

            double periodAmount = (double)values[0];

            // The comparison is exact with no tolerance. 1.0 against 1.0000001 counts as unequal
            // and hides the element.
            if (periodAmount.CompareTo(values[1]) == 0)
            {
                // Equal values are still hidden when they lie within 0.00001 of zero. For example,
                // 0.000001 and 0.000001 stay hidden.
                if (Math.Abs(periodAmount - 0) > 0.00001)
                    return System.Windows.Visibility.Visible;
            }

            return System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Обратное преобразование
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetTypes">Тип</param>
        /// <param name="parameter">Вспомогательный параметр</param>
        /// <param name="culture">Культура</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}

/*
 * Value converter that returns true for any value except DependencyProperty.UnsetValue, including
 * null, and throws NotSupportedException on ConvertBack.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Client.Components
{
    internal sealed class IsSetValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value == DependencyProperty.UnsetValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

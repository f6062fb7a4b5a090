/*
 * A multi-binding converter that tests its two inputs with object.Equals and returns the result as
 * a bool, or as Visible or Collapsed when the target type is Visibility.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class EqualsConverter : IMultiValueConverter
    {
        public EqualsConverter()
        { }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null array or any count other than two returns a plain false, even when the target
            // type is Visibility.
            if (values == null || values.Length != 2) return false;
            bool equals =  object.Equals(values[0], values[1]);

            if (targetType == typeof(Visibility))
            {
              return equals ? Visibility.Visible : Visibility.Collapsed;
            }
            return equals;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

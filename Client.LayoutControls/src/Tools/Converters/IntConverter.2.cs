/*
 * Compares a bound number with a constant taken from a ConverterParameter of the form
 * "operation|value", parsed by StringOperationsHelper. The result comes back as a bool or, for a
 * Visibility target, as Visible or Collapsed. Both sides are converted to decimal, and only =, !=,
 * > and < are handled.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class IntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing value counts as false, so a Visibility target collapses.
            if (value == null || value == DependencyProperty.UnsetValue)
                return Return(false, targetType);

            var obj = StringOperationsHelper.Deserialize(parameter);
            var v = System.Convert.ToDecimal(value);
            // With parameter ">|5" and value 7, o is 5 and the result is true; any parameters
            // after the first are ignored.
            var o = System.Convert.ToDecimal(obj.Params[0]);

            switch (obj.Operation)
            {
                case "=":
                    return Return(v == o, targetType);
                case "!=":
                    return Return(v != o, targetType);
                case ">":
                    return Return(v > o, targetType);
                case "<":
                    return Return(v < o, targetType);
            }

            // Any other operation text, such as ">=", ends here.
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Any target type other than Visibility gets the raw bool.
        /// </summary>
        private static object Return(bool b, Type targetType)
        {
            if (targetType == typeof (Visibility))
            {
                return b ? Visibility.Visible : Visibility.Collapsed;
            }

            return b;
        }
    }
}

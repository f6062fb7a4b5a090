/*
 * Negates a bool for bindings, or maps it to a Visibility. By default true gives Collapsed and
 * false gives Visible, and ConvertBack reverses that mapping. A parameter that parses as true
 * ("True", "true") keeps the direct mapping in both directions instead: true gives Visible, and
 * only Visible converts back to true. Inputs that are not bools give Collapsed or false rather
 * than an error.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class InvertBoolConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                if (targetType == typeof(System.Windows.Visibility))
                {
                    var param = parameter as string;
                    if (param != null)
                    {
                        var invert = false;
                        // bool.TryParse leaves invert false for text it cannot read, so a
                        // parameter such as "yes" acts like having no parameter.
                        bool.TryParse(param, out invert);
                        if (invert)
                        {
                            return (((bool)value) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        }
                    }
                    return (((bool)value) == true) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                }
                // Any target type other than Visibility gets the negated bool, and the parameter
                // is ignored.
                return !((bool)value);
            }
            
            if (targetType == typeof(System.Windows.Visibility))
                return System.Windows.Visibility.Collapsed;
            
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A bool coming back is negated whatever the parameter is, matching the non-Visibility
            // path of Convert.
            if (value is bool)
                return !((bool)value);

            if (value is Visibility)
            {
                var param = parameter as string;

                if (param != null)
                {
                    var invert = false;
                    bool.TryParse(param, out invert);
                    if (invert)
                    {
                        // With the "True" parameter, only Visible converts back to true.
                        return ((Visibility)value == Visibility.Visible);
                    }
                }

                // Without the parameter, both Hidden and Collapsed convert back to true.
                return ((Visibility)value != Visibility.Visible);
            }

            return false;
        }

        #endregion
    }
}

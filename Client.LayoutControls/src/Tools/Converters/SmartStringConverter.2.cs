/*
 * Applies a string operation named in a ConverterParameter of the form "operation|params" to the
 * text of the bound value. Only Substring exists, taking a start index and an optional length.
 * Null or unset values give an empty string, and a start or length past the end of the text also
 * gives an empty string through DebugError rather than an exception.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class SmartStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
                return "";

            var text = value is string ? (string)value : value.ToString();

            var obj = StringOperationsHelper.Deserialize(parameter);

            switch (obj.Operation)
            {
                case "Substring":
                    return Substring(text, obj.Params);
            }

            throw new ArgumentException("Unexisted operation", "parameter");
        }

        private static object Substring(string v, string[] @params)
        {
            // For text "abcdef" and "Substring|2,3", f is 2 and g is 3; 5 does not exceed 6, so
            // the result is "cde". "Substring|6" gives "" because 6 is not below the length.
            // int.Parse throws on non-numeric parameters.
            var f = int.Parse(@params[0]);
            if (f >= v.Length)
                return DebugError();

            switch (@params.Length)
            {
                case 1:
                    return v.Substring(int.Parse(@params[0]));
                case 2:
                    var g = int.Parse(@params[1]);
                    if ((f + g) > v.Length)
                        return DebugError();
                    return v.Substring(int.Parse(@params[0]), int.Parse(@params[1]));
                default:
                    // Three or more parameters throw.
                    throw new ArgumentException("Invalid operation parameters");
            }
        }

        private static string DebugError()
        {
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

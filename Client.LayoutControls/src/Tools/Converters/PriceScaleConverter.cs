/*
 * A multi-binding converter that formats values[0] in exponential notation, using values[1] as the
 * number of digits after the decimal point, and then optionally trims the text according to the
 * converter parameter. Text is produced only for string targets; any other target type gets
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GarsaVik.Client.LayoutControls.Documents.Html;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class PriceScaleConverter : IHTableMultiDisplayConverter, IMultiValueConverter
    {
        public PriceScaleConverter()
        { }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2 || 
                values[0] == null || values[0] == DependencyProperty.UnsetValue ||
                values[1] == DependencyProperty.UnsetValue)
            {
                return FormatValue(string.Empty, targetType);
            }
            // Builds a format such as {0:e3}, so 1500 with 3 becomes "1.500e+003".
            string str = @"{0:e" + values[1] + @"}";
            object val = FormatValue(string.Format(str, values[0]), targetType);
            if (parameter != null && val is string)
            {
                string format = (string)val;
                // The parameter may be an int or a numeric string; a parameter of any other type
                // throws here.
                int remove = (parameter is int) ? (int)parameter : int.Parse((string)parameter);
                // A positive count keeps all but the last N characters, so 3 turns "1.500e+003"
                // into "1.500e+". A negative count keeps only the last N, so -3 gives "003".
                if(remove > 0)
                {
                    format = format.Substring(0, format.Length - remove);
                }
                else if(remove < 0)
                {
                    format = format.Substring(format.Length + remove, -remove);
                }
                val = format;
            }
            return val; 
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public string[] Members { get; set; }

        private object FormatValue(string val, Type targetType)
        {
            if (targetType != typeof(string))
            {
                return DependencyProperty.UnsetValue;
            }
            return val;
        }
    }
}

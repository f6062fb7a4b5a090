/*
 * Does arithmetic or comparison on bound numbers for sizing bindings. The single-value Convert
 * applies the operation from a ConverterParameter of the form "operation|value" to the bound value
 * and that constant. The multi-value Convert applies a bare operation parameter to the first two
 * bound values. Both convert their inputs to double. They return a bool for > and <, or a double
 * for +, -, * and /, and neither converts back.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class SmartSizeConverter : IValueConverter, IMultiValueConverter
    {
        //  parameter syntax is "operation|param1,param2"
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An unresolved value returns false even for arithmetic operations, where a double
            // would otherwise come back.
            if (value == null || value == DependencyProperty.UnsetValue)
                return false;

            var obj = StringOperationsHelper.Deserialize(parameter);
            var val = System.Convert.ToDouble(value);
            // For value 100 and parameter "-|20" the result is 80.0. Division by zero follows
            // double rules and gives infinity or NaN rather than throwing.
            var param = System.Convert.ToDouble(obj.Params[0]);

            switch (obj.Operation)
            {
                case ">":
                    return val > param;
                case "<":
                    return val < param;
                case "+":
                    return val + param;
                case "-":
                    return val - param;
                case "*":
                    return val * param;
                case "/":
                    return val / param;
            }

            throw new ArgumentException("Operation " + obj.Operation + " not supported");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any null or unresolved value returns false before the count is checked.
            if (values.Any(value => value == null || value == DependencyProperty.UnsetValue))
                return false;

            // Values beyond the second are ignored.
            if (values.Length < 2)
                throw new ArgumentException("Values count must be 2", "values");

            if (parameter == null)
                return new ArgumentNullException("parameter");

            if (!(parameter is string))
                return new ArgumentException("Unsupported parameter type", "parameter");

            var val1 = System.Convert.ToDouble(values[0]);
            var val2 = System.Convert.ToDouble(values[1]);

            // The whole parameter is the operation here; "-" with values 300 and 120 gives 180.0.
            switch ((string)parameter)
            {
                case ">":
                    return val1 > val2;
                case "<":
                    return val1 < val2;
                case "+":
                    return val1 + val2;
                case "-":
                    return val1 - val2;
                case "*":
                    return val1 * val2;
                case "/":
                    return val1 / val2;
            }

            throw new ArgumentException("Operation " + parameter + " not supported");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

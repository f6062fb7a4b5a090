/*
 * Applies one comparison or arithmetic step to sizes, as either a single-value or a multi-value
 * WPF converter. The single-value path reads the operation and the operand from an
 * ArithmeticMethod parsed out of the parameter. The multi-value path takes the operation name
 * straight from a string parameter and the operand from the second bound value. Comparisons yield
 * bool and arithmetic yields double, so the target must accept whichever the chosen operation
 * gives.
 */
using GarsaVik.Client.Infrastructure.Raw.Converters;
using System;
using System.Windows;
using System.Windows.Data;
using System.Linq;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class SmartSizeConverter : IValueConverter, IMultiValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Missing input gives false even when the operation is arithmetic.
            if (value == null || value == DependencyProperty.UnsetValue)
                return false;
            var way = (parameter).FromString<ArithmeticMethod>();
            var sizeOfVisible = value.ConvertArithmeticParamToDouble();
            double newValue = way.Params[0].ConvertArithmeticParamToDouble();
            switch (way.Operation)
            {
                // Меньше с параметром
                case "LessThan":
                    // The operand sits to the left of the name: with a value of 300 and "LessThan"
                    // 200 the test is 300 > 200, which is true.
                    return sizeOfVisible > newValue;
                    //Больше с прараметором
                case "LargerThan":
                    return sizeOfVisible < newValue;
                case "Summ":
                    return sizeOfVisible + newValue;
                case "Sub":
                    return sizeOfVisible - newValue;
                case "Multiple":
                    return sizeOfVisible*newValue;
                case "Divide":
                    // This is double division, so an operand of 0 gives infinity or NaN instead of
                    // an exception.
                    return sizeOfVisible/newValue;
            }
            throw new NotSupportedException(
                "параметры: \"Operation\":" + way.Operation + "\n\nНе правильно задан шаблон");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Checked before the length test, so a binding that is not yet resolved yields false;
            // an empty array passes this check and then throws below.
            if (values.Any(IsUnset))
                return false;
            if (values.Length < 2)
                throw new GarsaVikArgumentException(
                    "Замивание вычисления размера с множественным",
                    "Инфо для Администратора");
            // A null parameter returns a message string as the converted value rather than
            // throwing.
            if (parameter == null)
                return "Не заданны параметры для конвертора размера";
            if (!(parameter is string))
                return new GarsaVikArgumentException(
                    "Ошибка входного аргумента параметр не типа строки",
                    "Инфо для Администратора");
            // Only the first two values are used; any extra ones are ignored.
            var postionInArray = values[0].ConvertArithmeticParamToDouble();
            var firstParam = values[1].ConvertArithmeticParamToDouble();
            switch ((string)parameter)
            {
                // Меньше с параметром
                case "LessThan":
                    return postionInArray > firstParam;
                    //Больше с прараметором
                case "LargerThan":
                    return postionInArray < firstParam;
                case "Summ":
                    // For example values 10 and 4 with "Sub" give 6.0, and with "LargerThan" give
                    // 10 < 4, which is false.
                    return postionInArray + firstParam;
                case "Sub":
                    return postionInArray - firstParam;
                case "Multiple":
                    return postionInArray * firstParam;
                case "Divide":
                    return postionInArray / firstParam;
            }
            throw new NotSupportedException(
                "параметры: \"Operation\":" + parameter + "\n\nНе правильно задан шаблон");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Lets the multi-value path treat null and UnsetValue alike.
        /// </summary>
        private static bool IsUnset(object value)
        {
            return value == null || value == DependencyProperty.UnsetValue;
        }
    }
}

/*
 * Cuts a substring out of the bound value's text, taking the start and an optional length from an
 * ArithmeticMethod parameter whose only recognised operation is AppendPostfix. Requests past the
 * end of the text give an empty string instead of throwing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GarsaVik.Client.Infrastructure.Raw.Converters;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class SmartStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
                return string.Empty;
            // A non-string value is turned into text through ToStringOrNull before slicing.
            var stringValue = value is string ? (string) value : value.ToStringOrNull();
            var way = (parameter).FromString<ArithmeticMethod>();
            switch (way.Operation)
            {
                case "AppendPostfix":
                    return Append(stringValue, way.Params);
                default:
                    throw new GarsaVikArgumentException("Неизвестная операция", "Инфо для Администратора");
            }
        }

        private static object Append(string value, string[] param)
        {
            // A start at or past the end yields an empty string: for "ABCDEF" a start of 6 returns
            // "".
            if (param[0].ConvertArithmeticParamToInt() >= value.Length)
                return  EmptyResult();
            switch (param.Length)
            {
                case 1:
                    // One entry keeps everything from the start onward, so "ABCDEF" with 2 gives
                    // "CDEF".
                    return value.Substring(param[0].ConvertArithmeticParamToInt());
                case 2:
                    var sum = param[0].ConvertArithmeticParamToInt() + param[1].ConvertArithmeticParamToInt();
                    // With two entries the slice must fit: "ABCDEF" with 2 and 3 gives "CDE",
                    // while 4 and 3 sum to 7, past the length of 6, and give "".
                    if (sum > value.Length)
                        return EmptyResult();
                    return value.Substring(param[0].ConvertArithmeticParamToInt(),
                        param[1].ConvertArithmeticParamToInt());
                default:
                    throw new NotSupportedException("Количество параметров больше 2");
            }
        }

        private static string EmptyResult()
        {
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}

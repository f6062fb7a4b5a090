/*
 * Compares a bound number with a constant from the converter parameter and reports the result as a
 * bool or, for Visibility targets, as Visible or Collapsed. The parameter is parsed into an
 * ArithmeticMethod whose Operation names the comparison and whose first Params entry is the
 * constant.
 */
using System;
using System.Windows;
using System.Windows.Data;
using GarsaVik.Client.Infrastructure.Localization;
using GarsaVik.Client.Infrastructure.Raw.Converters;
using GarsaVik.Client.Infrastructure.Tools.Converters;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class IntConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A missing value counts as a failed comparison: false, or Collapsed for a Visibility
            // target.
            if (value == null || value == DependencyProperty.UnsetValue)
                return GetValueForVisibility(false, targetType);
            var way = (parameter).FromString<ArithmeticMethod>();
            // Any numeric source such as int, double or decimal is compared alike; a value that
            // cannot become a decimal throws here.
            decimal newValue = System.Convert.ToDecimal(value);
            decimal param = (way.Params[0]).ConvertArithmeticParamToDecimal();
            // For example a value of 3 with LessThan and a constant of 5 gives 3 < 5, so a
            // Visibility target gets Visible; an unknown operation throws.
            switch (way.Operation)
            {
                case "Equal":
                    return GetValueForVisibility(newValue == param, targetType );
                case "NotEqual":
                    return GetValueForVisibility(newValue != param, targetType );
                    // Меньше с параметром
                case "LessThan":
                    return GetValueForVisibility(newValue < param, targetType );
                    //Больше с прараметором
                case "LargerThan":
                    return GetValueForVisibility(newValue > param, targetType );
                default:
                    throw new NotSupportedException();
            }
        }






        private static object GetValueForVisibility(bool value, Type targetType)
        {

            if (targetType == (typeof(Visibility)))
                return value ? Visibility.Visible : Visibility.Collapsed;
            // Every target type other than Visibility receives the boxed bool.
            return value;
        }







        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

    }
}

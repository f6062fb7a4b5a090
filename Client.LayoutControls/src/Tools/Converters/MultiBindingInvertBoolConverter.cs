using System;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class MultiBindingInvertBoolConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        /// <summary>
        /// Returns true only when every value is false, and true for an empty array. Values must be
        /// bools or are counted as false, and once a true is found later values are not cast.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var invert = false;
            foreach (var value in values)
            {
                invert = invert || (value is bool && (bool) value);
            }
            return !invert;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

/*
 * A value converter that subtracts one from a double when it is not within 0.1 of a multiple of
 * two, then multiplies it by a width. The width is the workspace tab maximum width unless a double
 * is passed as the parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GarsaVik.Client.LayoutControls.Tools.Theme;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class RatioNumberConverter : IValueConverter
    {
        /// <summary>
        /// Standart diffence between workspace item
        /// </summary>
        private const int Diff = 2;
        private readonly double _wStandartRatio = GarsaVikParameters.Common.WorkspaceTabs.MaxWidth;


        public RatioNumberConverter() { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double; any other type throws on this cast.
            double i = (double) value;
            double mod = i%Diff;
            // Any remainder above 0.1 lowers the value by one: 5 becomes 4, and 4.5 becomes 3.5.
            if (Math.Abs(mod - 0) > 0.1)
            {
                i--;
            }
            double wStandartRatio = _wStandartRatio;

            // A parameter given as a string in XAML is not a double, so it is ignored and the
            // default width is used.
            if (parameter is double)
            {
                wStandartRatio = (double) parameter;
            }
            return i*wStandartRatio;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

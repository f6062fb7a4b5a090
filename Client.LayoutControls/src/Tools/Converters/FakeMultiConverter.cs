/*
 * A multi-binding converter that passes the whole input array through unchanged, so the target
 * receives every bound value as one object array; converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class FakeMultiConverter : IMultiValueConverter
    {
        public FakeMultiConverter() { }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * A WPF value converter that turns a nullable Color into a binding value through helper calls.
 * ConvertBack casts the incoming value to SolidColorBrush and hands it to another helper.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Common.NormeRix
{
    internal sealed class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast yields an empty Color? for null and throws InvalidCastException
            // for any non-null value that is not a Color.
            var hasColor = (Color?)value;

            // When this check on the nullable is false, the result comes from a helper that takes
            // no arguments, so the input colour plays no part.
            if (!ToolbarServiceClientScope.FreeDatabase(ref hasColor))
            {
                return IconScopeClientScope.FreeDatabase(LineHelperClientScope.FreeDatabase());
            }
            return IconScopeClientScope.FreeDatabase(TextFileSetClientScope.FreeDatabase(ref hasColor));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes this cast unchanged; any other type that is not a SolidColorBrush throws
            // InvalidCastException.
            var color = (SolidColorBrush)value;
            return TextFileStackClientScope.FreeDatabase(color);
        }
    }
}

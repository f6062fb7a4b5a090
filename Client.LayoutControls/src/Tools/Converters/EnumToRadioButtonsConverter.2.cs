/*
 * Binds a group of radio buttons, or their visibility, to one enum property. Convert reports
 * whether the bound enum value matches the button's ConverterParameter. ConvertBack returns that
 * parameter as the new value when the button becomes checked. The parameter may be an enum member,
 * a member name, or a number of the enum's underlying type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class EnumToRadioButtonsConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Null or non-enum input yields UnsetValue, so the target falls back to its default
            // value.
            if (parameter == null || value == null || !(value is Enum))
                return DependencyProperty.UnsetValue;

            // value - selected enum member
            // parameter - radio button enum member

            bool isSelected = false;

            if (parameter is Enum)
                isSelected = Equals(value, parameter);

            // Matching trims the name and ignores case, so a parameter with surrounding spaces or
            // different capitals still matches. An unknown name makes Enum.Parse throw.
            if (parameter is string)
                isSelected = Equals(value, Enum.Parse(value.GetType(), parameter.ToString().Trim(), true));

            // For an int-backed enum and an int parameter 2, the selected member is converted to
            // its underlying int and compared with 2.
            if (parameter.GetType() == Enum.GetUnderlyingType(value.GetType()))
            {
                //value - underlying value of selected enum member
                object enumValue = System.Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), null);
                isSelected = enumValue.Equals(parameter);
            }


            // isSelected stays false if the parameter matched none of the three cases above.
            if (targetType == typeof(bool) || targetType == typeof(bool?))
                return isSelected;
            if (targetType == typeof(Visibility))
                return isSelected
                    ? Visibility.Visible
                    : Visibility.Collapsed;

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Only the button being checked writes back; a member name is parsed to the enum.
            if (!true.Equals(value))
                return Binding.DoNothing;
            // Unwrapping Nullable lets a property of type E? receive the parsed member as well.
            var enumType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (parameter is string && enumType.IsEnum)
                return Enum.Parse(enumType, ((string)parameter).Trim(), true);
            // Enum and numeric parameters are returned unchanged.
            return parameter;
        }
    }
}

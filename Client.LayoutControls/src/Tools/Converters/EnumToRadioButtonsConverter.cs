using System;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public class EnumToRadioButtonsConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The parameter may be an enum member, a member name as a string, or a number of the
        /// enum's underlying type. Each check that applies overwrites the earlier result.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //value --текущий элемент перечисления
            //parameter - константа выбранного текущего элемента перечисления
            if (parameter == null || value == null || !(value is Enum))
                return DependencyProperty.UnsetValue;
            var flagOfToShow = false;
            if (parameter is Enum)
            {
                flagOfToShow = value.Equals(parameter);
            }
            if (parameter is string)
            {
                flagOfToShow = value.Equals((value.GetType().ToEnumFromString((string)parameter, true)));
            }
            // A numeric parameter must have exactly the underlying type, so a boxed long never
            // matches an int-backed enum.
            if (parameter.GetType() == Enum.GetUnderlyingType(value.GetType()))
            {
                object temp = System.Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), null);
                flagOfToShow = temp.Equals(parameter);
            }
            // Any target type other than bool, bool? or Visibility gets UnsetValue.
            if (targetType == (typeof(bool)) || targetType == (typeof(bool?))) //присвоение флационального значения кнопкам на форме. True - выбранная кнопка
            {
                return flagOfToShow;
            }
            if (targetType == (typeof(Visibility)))
            {
                return flagOfToShow ? Visibility.Visible : Visibility.Collapsed;
            }
            return DependencyProperty.UnsetValue;
        }
        /// <summary>
        /// The parameter is returned only when the value is true; a member name given as a string
        /// is parsed to the target enum type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!true.Equals(value))
                return Binding.DoNothing;
            var enumType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (parameter is string && enumType.IsEnum)
                return Enum.Parse(enumType, (string)parameter, true);
            return parameter;
        }

        #endregion
    }
}

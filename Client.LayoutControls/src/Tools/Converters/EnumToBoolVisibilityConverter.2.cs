/*
 * Compares a bound enum value with the binding parameter and outputs the result as a bool or a
 * Visibility. ConvertBack goes the other way: only a true input writes the parameter's enum value
 * back, as when one of several toggles chooses a single enum value.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters {
	public class EnumToBoolVisibilityConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// UnsetValue makes WPF fall back to the property's default or FallbackValue rather
			// than using a wrong value.
			if (parameter == null || value == null || !(value is Enum)) return DependencyProperty.UnsetValue;

			var result = false;
			if (parameter is Enum)
				result = Equals(value, parameter);
			// A string parameter is trimmed and parsed ignoring case, so " red " matches a member
			// named Red.
			if (parameter is string)
				result = Equals(value, Enum.Parse(value.GetType(), parameter.ToString().Trim(), true));
			// A parameter of the enum's exact underlying type is compared numerically, for example
			// an int 2 against an int-backed enum whose value is 2; a long 2 would not match an
			// int-backed enum.
			if (parameter.GetType() == Enum.GetUnderlyingType(value.GetType())) {
				var val = System.Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), null);
				result = val.Equals(parameter);
			}

			if (targetType == typeof(bool) || targetType == typeof(bool?))
				return result;

			if (targetType == typeof(Visibility))
				return result ? Visibility.Visible : Visibility.Collapsed;


			return DependencyProperty.UnsetValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (parameter == null || value == null) return Binding.DoNothing;

			// A false or unchecked input leaves the source unchanged, so clearing one toggle does
			// not reset the value.
			if (!value.Equals(true)) return Binding.DoNothing;

			if (parameter is Enum)
				return parameter;

			var name = parameter as string;

			// Unlike Convert, this parse neither trims the name nor ignores case.
			if (name != null)
				return Enum.Parse(targetType, name);




			return Binding.DoNothing;
		}
		#endregion
	}
}

/*
 * Turns enum values into display text for WPF bindings, one way only. By default the text comes
 * from the member's DescriptionAttribute. When the binding parameter is "FullDescription", it
 * comes from the FullDescription of a LocalizableDescriptionAttribute instead. Both lookups fall
 * back to the member name from ToString.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using GarsaVik.Client.Localization;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
	public class EnumDescriptionConverter : IValueConverter
	{
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Non-enum input, null included, shows as an empty string instead of failing the
			// binding.
			if (!(value is Enum))
				return "";

			// Only the exact, case-sensitive text "FullDescription" selects the long form; any
			// other parameter takes the short description.
			if (parameter != null && (string)parameter == "FullDescription")
				return ConvertFullDescription((Enum)value);

			return Convert((Enum)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public static string Convert(Enum value)
		{
			// Finds the enum member's field by its name, so its attributes can be read; only the
			// first matching attribute is used.
			FieldInfo fi = value.GetType().GetField(value.ToString());
			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
			if (attributes.Length > 0)
				return attributes[0].Description;

			return value.ToString();
		}

		private static string ConvertFullDescription(Enum value)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());
            LocalizableDescriptionAttribute[] attributes = (LocalizableDescriptionAttribute[])fi.GetCustomAttributes(typeof(LocalizableDescriptionAttribute), false);
			if (attributes.Length > 0)
				return attributes[0].FullDescription;

			return value.ToString();
		}
		#endregion
	}
}

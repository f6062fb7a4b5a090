/*
 * A one-way WPF converter that title-cases a string using the binding's culture, or the current
 * culture when none is given. Null, non-string, empty and whitespace values are returned
 * unchanged.
 */
namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    using System;
	using System.Globalization;
	using System.Windows.Data;

    public      sealed class StartFromCapitalConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			CultureInfo info = culture ?? CultureInfo.CurrentCulture;
			string message = value as string;

			if (System.String.IsNullOrWhiteSpace(message))
			{
				return value;
			}

			return info.TextInfo.ToTitleCase(message);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Converting back always throws, so bindings that use this converter must be one-way.
			throw new NotSupportedException();
		}

		#endregion
	}
}

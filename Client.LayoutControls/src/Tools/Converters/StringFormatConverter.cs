/*
 * A multi-binding converter that treats the first value as a composite format string and the
 * remaining values as its arguments. The second value is checked first: unset gives null and
 * decimal.MinValue gives a fixed text. If the first value is missing or not exactly a string, the
 * second value is returned as is. One specific parameter builds a new format from the first value
 * and a closing brace and applies it to the second value alone, throwing if more than two values
 * arrive.
 */
namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;

    public      class StringFormatConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Members

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values == null)
			{
				throw new ArgumentNullException("<unreadable>");
			}

			if (values.Length < 2)
			{
				throw new ArgumentException("<unreadable>");
			}

			if (values[1] == DependencyProperty.UnsetValue)
			{
				return null;
			}

            if (values[1] is decimal && (decimal)values[1] == decimal.MinValue)
			{
                return "<unreadable>";
			}

            if (values[0] == null || values[0].GetType() != typeof(string))
			{
				return values[1];
			}


			if (parameter != null)
			{
                if (((string)parameter) == "<unreadable>")
				{
					if (values.Length > 2)
					{
						throw new ArgumentException("<unreadable>");
					}

					string format = string.Format("<unreadable>", (string)values[0], '}');

					return string.Format(format, values[1]);
				}
			}

            // Every value after the first becomes an argument; for example ["{0} of {1}", 3, 5]
            // gives "3 of 5".
            return string.Format(((string)values[0]), values.Skip(1).ToArray());
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
            throw new NotSupportedException();
		}

        #endregion

    }
}

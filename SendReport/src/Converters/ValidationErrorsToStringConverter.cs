/*
 * Turns a binding's validation error collection into one string with each error's ErrorContent on
 * its own line. As a markup extension it returns a new converter each time XAML uses it.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace SendReport.Converters
{
	/// <summary>
	/// Конвертее коллекции ошибок валидации в строку, в которой все ошибки разделены символом переноса строки.
	/// </summary>
	[ValueConversion(typeof(ReadOnlyObservableCollection<ValidationError>), typeof(bool))]
	public sealed class ValidationErrorsToStringConverter : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return new ValidationErrorsToStringConverter();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any other value, or null, gives an empty string. ErrorContent that is not a string
			// becomes null, which string.Join writes as empty.
			var errors = value as ReadOnlyObservableCollection<ValidationError>;
			return errors == null ? 
				string.Empty : 
				string.Join("\n", errors.Select(e => e.ErrorContent as string).ToArray());
		}


		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only.
			throw new NotSupportedException();
		}
	}
}

/*
 * Turns a binding's collection of validation errors into one string, with each error's message on
 * its own line. Deriving from MarkupExtension lets XAML use it inline as a converter without
 * declaring a resource.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    /// <summary>
    /// Convert ValidationError collection to string.
    /// </summary>
    [ValueConversion(typeof(ReadOnlyObservableCollection<ValidationError>), typeof(bool))]
    public sealed class ValidationErrorsToStringConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each use in markup gets a new instance; the converter holds no state.
            return new ValidationErrorsToStringConverter();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var errors = value as ReadOnlyObservableCollection<ValidationError>;
            // ErrorContent that is not a string becomes null, which string.Join writes as an empty
            // line. Any value that is not such a collection gives an empty string.
            return errors != null
                ? string.Join("\n", errors.Select(e => e.ErrorContent as string).ToArray())
                : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

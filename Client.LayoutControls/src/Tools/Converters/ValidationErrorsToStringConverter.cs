/*
 * Joins the ErrorContent texts of a control's validation errors into one string, one error per
 * line. Because it is a MarkupExtension, it can be written inline in XAML without a resource
 * entry.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System;
using System.Windows.Markup;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    [ValueConversion(typeof(ReadOnlyObservableCollection<ValidationError>), typeof(bool))]
    public sealed class ValidationErrorsToStringConverter : MarkupExtension, IValueConverter
    {

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each use in markup gets its own new instance.
            return new ValidationErrorsToStringConverter();
        }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var errors = value as ReadOnlyObservableCollection<ValidationError>;
            if (errors != null)
            {
                const string nl = "\r\n";
                // For errors "A" and "B" the result is "A\r\nB"; an empty collection, like any
                // value that is not this collection, gives an empty string.
                return string.Join(nl, errors.Select(GetErrorText).ToArray());
            }
            return string.Empty;
        }

       

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        private static string GetErrorText(ValidationError ve)
        {
            // ErrorContent that is not a string becomes null here, which string.Join writes as an
            // empty entry.
            return ve.ErrorContent as string;
        }
    }
}

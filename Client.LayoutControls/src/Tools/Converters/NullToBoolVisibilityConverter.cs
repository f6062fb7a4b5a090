/*
 * Maps whether a value is non-null to a bool or, for Visibility and Visibility? targets, to
 * Visible/Collapsed; the exact parameter string "INVERT" flips the result.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
 
namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
  public class NullToBoolVisibilityConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      // Convert null to "false"
      var convertedValue = (value != null);
      // The parameter must be a string or null, and the match is case-sensitive.
      if (parameter != null && (string)parameter == "INVERT")
        convertedValue = !convertedValue;

      if (targetType == typeof( Visibility ) || targetType == typeof( Visibility? ))
        return convertedValue ? Visibility.Visible : Visibility.Collapsed;
      else
        return convertedValue;
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      throw new NotSupportedException();
    }
  }
}

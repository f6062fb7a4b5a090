/*
 * Negates a bool for bool bindings and maps it to Visibility for Visibility bindings, hiding the
 * element on true unless the parameter string parses as true, which restores the direct mapping.
 * ConvertBack undoes either form.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
  public class InvertBoolConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if (value is bool)
      {
        if (targetType == typeof( Visibility ))
        {
          var invertVisibilityParameter = parameter as string;
          bool invertVisibility;
          // bool.TryParse ignores case, so "True" or "true" maps true to Visible; any other
          // parameter keeps the inverted mapping of true to Collapsed.
          if (invertVisibilityParameter != null && bool.TryParse( invertVisibilityParameter, out invertVisibility ) && invertVisibility)
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
          return (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }
        return !(bool)value;
      }
      // Null or non-bool input falls back to Collapsed for Visibility targets and to false
      // otherwise.
      return (targetType == typeof( Visibility )) ? Visibility.Collapsed : (object)false;
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if (value is bool)
        return !(bool)value;
      if (value is Visibility)
      {
        var invertVisibilityParameter = parameter as string;
        bool invertVisibility;
        if (invertVisibilityParameter != null && bool.TryParse( invertVisibilityParameter, out invertVisibility ) && invertVisibility)
          return ((Visibility)value == Visibility.Visible);

        // Hidden is treated like Collapsed, so both read back as true here.
        return ((Visibility)value != Visibility.Visible);
      }
      return false;
    }
  }
}

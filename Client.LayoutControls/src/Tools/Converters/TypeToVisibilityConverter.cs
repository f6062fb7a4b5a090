/*
 * Shows an element only when the bound value's runtime type matches the Type given as the
 * parameter; a null value or null parameter collapses it.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
  public class TypeToVisibilityConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if (value == null || parameter == null)
        return Visibility.Collapsed;
      if (value.GetType().Equals( parameter ))
        return Visibility.Visible;
      // Falls back to comparing short type names, so same-named types from different namespaces
      // also count as a match.
      if (value.GetType().Name == ( ( Type )parameter ).Name)
        return Visibility.Visible;
      return Visibility.Collapsed;
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      throw new NotSupportedException();
    }
  }
}

/*
 * Reports the runtime type of a bound value or, when a Type is passed as the parameter, whether
 * the value's type equals it exactly, as a bool or as Visible/Collapsed for a Visibility target.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
  public class DataTypeConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      bool convertedValue = false;
      // Without a parameter, the value's own Type is returned, and null for a null value.
      if (parameter == null)
      {
        if (value == null)
          return null;
        return value.GetType();
      }
      if (value != null)
        convertedValue = value.GetType() == (Type)parameter;

      if (targetType == typeof(Visibility))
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

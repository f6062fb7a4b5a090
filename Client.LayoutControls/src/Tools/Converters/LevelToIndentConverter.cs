/*
 * Turns a nesting level into a left margin equal to the level times the parameter. For example,
 * level 3 with parameter "20" gives Thickness(60,0,0,0); a level that is not an int gives a zero
 * margin.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
  public class LevelToIndentConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if ( !( value is int ) )
        return new Thickness( 0);

      var offset = System.Convert.ToDouble( parameter );

      return new Thickness( ((int)value) * offset, 0,0,0);
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      throw new NotSupportedException();
    }
  }
}

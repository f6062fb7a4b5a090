using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
  /// <summary>
  /// Converts from a binding to a converted bool in a specific enum value.
  /// Back-conversion is only possible if either the parameter is a string or matches the enum type.
  /// <example>
  /// <code>
  /// Visibility="{Binding Path=SomeEnumProperty, 
  ///   ConverterParameter={x:Static local:Enum.MyEnumValue}">
  /// </code>
  /// </example>
  /// </summary>
  public class EnumToBoolVisibilityConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if (parameter == null || value == null || !(value is Enum))
        return DependencyProperty.UnsetValue;

      var convertedValue = false;
      // The checks run in sequence and the parameter kind decides which one sets the result. An
      // enum compares directly. A string is parsed case-insensitively, and unknown names throw. A
      // number of the underlying type compares raw values, e.g. 2 against a member whose value is
      // 2.
      if (parameter is Enum)
        convertedValue = value.Equals( parameter );

      if (parameter is string)
        convertedValue = value.Equals( Enum.Parse( value.GetType(), (string)parameter, true ) );

      if (parameter.GetType() == Enum.GetUnderlyingType( value.GetType() ))
      {
        var underlyingValue = System.Convert.ChangeType( value, Enum.GetUnderlyingType( value.GetType() ), null );
        convertedValue = Equals( underlyingValue, parameter );
      }

      // Other target types leave the binding unset.
      if (targetType == typeof( bool ) || targetType == typeof( bool? ))
        return convertedValue;
      if (targetType == typeof( Visibility ))
        return convertedValue ? Visibility.Visible : Visibility.Collapsed;

      return DependencyProperty.UnsetValue;
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if (parameter == null || value == null)
        return Binding.DoNothing;

      // Only "true" is interpreted by the way.
      // Otherwise, we'll return DoNothing.
      if (!value.Equals( true ))
        return Binding.DoNothing;

      if (parameter is Enum)
        return parameter;

      var parameterString = parameter as string;
      // Parsed case-sensitively here, unlike in Convert.
      if (parameterString != null)
        return Enum.Parse( targetType, parameterString );

      return Binding.DoNothing;
    }
  }
}

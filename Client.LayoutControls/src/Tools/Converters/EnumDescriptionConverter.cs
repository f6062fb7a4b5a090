/*
 * Turns an enum value into display text for bindings. The parameter "LocalizedString" selects the
 * text of a LocalizableDescriptionAttribute, and any other parameter selects the
 * DescriptionAttribute text; in both cases the member name is used when the attribute is absent.
 * Values that are not enums give an empty string, and converting back is not supported.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using GarsaVik.Client.Localization;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
  public class EnumDescriptionConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if (!(value is Enum))
        return "";
      // If we got a parameter returning a localized enum string is requested.
      if ((string)parameter != null && (string)parameter == "LocalizedString")
        return ConvertLocalizedString((Enum)value);
      // Otherwise we return an enums Description-attribute value.
      return Convert((Enum)value);
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Also callable from code; the instance Convert reaches this overload because its argument is
    /// cast to Enum. For example, a member Red marked [Description("Bright red")] yields "Bright
    /// red", and without the attribute it yields "Red".
    /// </summary>
    public static string Convert( Enum value )
    {
      var valueInfo = value.GetType().GetField( value.ToString() );
      var attributes = (DescriptionAttribute[])valueInfo.GetCustomAttributes( typeof( DescriptionAttribute ), false );
      return attributes.Length > 0 ? attributes[0].Description : value.ToString();
    }

    private static string ConvertLocalizedString( Enum value )
    {
      var valueInfo = value.GetType().GetField( value.ToString() );
      var attributes = (LocalizableDescriptionAttribute[])valueInfo.GetCustomAttributes( typeof( LocalizableDescriptionAttribute ), false );
      return attributes.Length > 0 ? attributes[0].Description : value.ToString();
    }
  }
}

/*
 * Formats a bound DateTime or nullable DateTime as text and returns null when the helper check on
 * the value fails. A parameter matching one string-table entry selects a format assembled from
 * three pieces instead of the plain one.
 */
using System;
using System.Windows.Data;

namespace Common.UI {
   public sealed class NullableDateTimeConverter : IValueConverter {
      #region IValueConverter Members

      public object Convert(object value,
                            Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture) {
         // The `as` cast turns a value of any other type into an empty nullable before the check.
         DateTime? date = value as DateTime?;
         if(!DirectoryClientScope.FreeDatabase(ref date)) {
            return null;
         }
         // The parameter is cast to String, so a parameter that is not a string throws here.
         if(TemplateProviderClientScope.FreeDatabase((String)parameter,
                                              ControlOptionsClientScope.FreeDatabase(47))) {
            // Entries 56 and 71 surround a value reached through a chain of helpers. The same
            // value serves alone as the format in the plain branch below.
            String format = StubLoaderClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(56), ActionTokenClientScope.FreeDatabase(BuilderTypeClientScope.FreeDatabase(CommandCollectionClientScope.FreeDatabase())), ControlOptionsClientScope.FreeDatabase(71));
            DateTime withFormat = NodeScopeClientScope.FreeDatabase(ref date);
            return XmlFileSettingsClientScope.FreeDatabase(ref withFormat, format);
         }
         DateTime plain = NodeScopeClientScope.FreeDatabase(ref date);
         return XmlFileSettingsClientScope.FreeDatabase(ref plain, ActionTokenClientScope.FreeDatabase(BuilderTypeClientScope.FreeDatabase(CommandCollectionClientScope.FreeDatabase())));
      }

      public object ConvertBack(object value,
                                Type targetType,
                                object parameter,
                                System.Globalization.CultureInfo culture) {
         // Converting back always throws.
         throw StreamResolverClientScope.FreeDatabase();
      }

      #endregion
   }
}

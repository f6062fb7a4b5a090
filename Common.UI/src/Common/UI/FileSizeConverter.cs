/*
 * Converts a byte count to text by dividing by 1024 until the value drops below 1024, then pairing
 * it with a localized unit name. Converting back always throws.
 */
using System;
using System.Windows.Data;
using GarsaVik.Common.UI.ResourcesLocalization;

namespace Common.UI {
   public sealed class FileSizeConverter : IValueConverter {
      #region IValueConverter Members

      public object Convert(object value,
                            Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture) {
         String[] units ={
            Resources.Converters_FileSizeConverter_B,
            Resources.Converters_FileSizeConverter_KB,
            Resources.Converters_FileSizeConverter_MB,
            Resources.Converters_FileSizeConverter_GB,
            Resources.Converters_FileSizeConverter_TB,
            Resources.Converters_FileSizeConverter_PB,
            Resources.Converters_FileSizeConverter_EB,
            Resources.Converters_FileSizeConverter_ZB,
            Resources.Converters_FileSizeConverter_YB
         };
         // The value must be a boxed long; any other type makes this cast throw.
         Double size = (long)value;
         int unit = 0;
         // For example, 1536 becomes 1.5 with unit 1, KB, and 1023 stays in bytes. Negative counts
         // also stay in bytes. A long never reaches the ZB entry, so the index stays inside the
         // array.
         while(size >= 1024.0) {
            size /= 1024.0;
            unit++ ;
         }
         // The format string comes from the string table at offset 82 and receives the scaled size
         // and the unit name.
         return StubLoaderClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(82), size, units[unit]);
      }

      public object ConvertBack(object value,
                                Type targetType,
                                object parameter,
                                System.Globalization.CultureInfo culture) {
         throw StreamResolverClientScope.FreeDatabase();
      }

      #endregion
   }
}

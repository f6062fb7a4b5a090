/*
 * Multiplies every Double and GridLength among the bound values into one pixel GridLength. Values
 * of any other type, such as unset binding values, are skipped.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Common.UI {
   public sealed class GridLengthProductConverter : IMultiValueConverter {
      #region IMultiValueConverter Members

      public object Convert(object[] values,
                            Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture) {
         // Starting at 1.0 means an empty or fully skipped array yields a length of 1. For
         // example, 0.5 and a GridLength whose helper value is 300 give 150.
         Double product = 1.0;
         foreach(Object item in values) {
            if(item is Double) {
               product *= (Double)item;
            } else if(item is GridLength) {
               GridLength length = (GridLength)item;
               product *= ConnectionInfoClientScope.FreeDatabase(ref length);
            }
         }
         // The unit of an incoming GridLength is not carried over; the result is built with the
         // single-argument constructor.
         return new GridLength(product);
      }

      public object[] ConvertBack(object value,
                                  Type[] targetTypes,
                                  object parameter,
                                  System.Globalization.CultureInfo culture) {
         // Converting back always throws, with a message taken from the string table at offset 16.
         throw EditorHelperClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(16));
      }

      #endregion
   }
}

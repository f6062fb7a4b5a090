namespace Client.Components {
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>   Converter from a boolean value to visibility, optionally
    ///             inverted; a null value gives collapsed. </summary>
    /// <seealso cref="T:System.Windows.Data.IValueConverter"/>
    public sealed class VisibilityInverter : IValueConverter {
        /// <summary>
        /// When true the mapping flips: true gives Collapsed and false gives Visible.
        /// </summary>
        public bool IsInverted {
            get;
            set;
        }

        #region IValueConverter Members

        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls
        /// this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="value">The source data being passed to the target.</param>
        /// <param name="targetType">The <see cref="T:System.Type" /> of data expected by the target dependency property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A <see cref="T:System.Windows.Visibility" />.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Null gives Collapsed whatever IsInverted is, so an unset source hides the element
            // either way.
            if (value == null) {
                return Visibility.Collapsed;
            }

            // A non-null value that is not a bool throws InvalidCastException on unboxing. For
            // example, with IsInverted true, true gives Collapsed.
            if (this.IsInverted) {
                return ((bool)value) ? Visibility.Collapsed : Visibility.Visible;
            }
            return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>   Converts a value.
        ///             Throws an exception because this converter is one way only. </summary>
        /// <param name="value">        The value that is produced by the binding target. </param>
        /// <param name="targetType">   The type to convert to. </param>
        /// <param name="parameter">    The converter parameter to use. </param>
        /// <param name="culture">      The culture to use in the converter. </param>
        /// <returns>   Never returns. </returns>
        /// <exception cref="NotSupportedException">  An exception because this converter is one way only. </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        #endregion
    }
}

namespace Client.Components {
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Data;

    /// <summary>   Converts the date-time of the show execution to string. </summary>
    /// <seealso cref="T:System.Windows.Data.IValueConverter"/>
    public class ShowOnlineDateConvertor : IValueConverter {
        /// <summary>
        /// The quoted brackets, and the spaces inside them, are printed literally around the date
        /// and time. Time is on a 24-hour clock.
        /// </summary>
        protected virtual string DateFormat {
            get { return "'[' dd.MM.yyyy HH:mm:ss ']'"; }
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
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Null gives null. A boxed value other than DateTime throws InvalidCastException here.
            DateTime? date = (DateTime?)value;

            if (!date.HasValue) {
                return null;
            }

            // The format is built from the current thread's culture, not from the culture argument
            // the binding passes.
            string dateString = DockingPaneContext.FreeDatabase(AssistantManager.FreeDatabase(4226), ActionStack.FreeDatabase(Thread.CurrentThread.CurrentCulture), this.DateFormat);
            DateTime d = date.Value;

            return d.ToString(dateString);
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

    /// <summary>
    /// Same output without the brackets.
    /// </summary>
    public sealed class PlainShowOnlineDateConvertor : ShowOnlineDateConvertor {
        protected override string DateFormat {
            get { return "dd.MM.yyyy HH:mm:ss"; }
        }
    }
}

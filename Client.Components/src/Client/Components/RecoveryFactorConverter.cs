/*
 * Turns a fraction into percentage text whose number of decimal places depends on where the first
 * nonzero fractional digit falls. Convert multiplies the value by 100 and formats it with one
 * looked-up format string. It then scans that text after its decimal separator to choose a digit
 * count, rounds to that count and formats the result with a second looked-up format string.
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GarsaVik.Client.Components.ResourcesLocalization;

namespace Client.Components
{
    /// <summary>
    /// Преобразователь значения для вывода коэффициента восстановления
    /// </summary>
    public sealed class RecoveryFactorConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Конвертирует
        /// </summary>
        /// <param name="value">Значение коэффициента</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Значение в nn,nn проценты</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Position of the decimal separator in the formatted text. It stays 0 when neither ','
            // nor '.' appears, so the scan then starts at the second character.
            int indexOfPoint = 0;

            int numberOfZeroes = 0;

            if (value != null)
            {
                // value must be a boxed double; any other type fails this cast.
                double proc = (double)value * 100.0;

                string valueInput = string.Format(AssistantManager.FreeDatabase(5463), Math.Round(proc, 15));

                if (!string.IsNullOrEmpty(valueInput))
                {
                    if (valueInput.Contains(','))
                        indexOfPoint = valueInput.IndexOf(',');
                    // If both separators appear, the '.' position wins because it is checked last.
                    if (valueInput.Contains('.'))
                        indexOfPoint = valueInput.IndexOf('.');

                    // Counts the zeros right after the separator plus the first nonzero digit. For
                    // the text "12.0034" the separator is at 2, the zeros at 3 and 4 give 2, and
                    // the '3' makes it 3 and ends the loop.
                    for (int i = indexOfPoint + 1; i < valueInput.Length; i++)
                    {
                        if (valueInput[i] != '0')
                        {
                            numberOfZeroes++;
                            break;
                        }

                        numberOfZeroes++;
                    }

                    // Adds one place past the first significant digit: 4 for "12.0034", so the
                    // value rounds to 12.0034.
                    numberOfZeroes++;

                    // Drops that extra place when its digit is '0', so "12.0030" rounds to 3
                    // places.
                    if (indexOfPoint + numberOfZeroes < valueInput.Length)
                    {
                        if (valueInput[indexOfPoint + numberOfZeroes] == '0')
                            numberOfZeroes--;
                    }

                    return string.Format(AssistantManager.FreeDatabase(5470), Math.Round(proc, numberOfZeroes));
                }
            }

            // Reached for a null value or an empty formatted string.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Не еализован
        /// </summary>
        /// <param name="value">Значение в nn,nn</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Прямое</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

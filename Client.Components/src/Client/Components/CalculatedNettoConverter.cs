using System;
using System.Globalization;
using System.Windows.Data;
using GarsaVik.Client.Components.ResourcesLocalization;

namespace Client.Components
{
    /// <summary>
    /// Возвращает Netto, если оно расчетное, иначе строку-заглушку
    /// </summary>
    public sealed class CalculatedNettoConverter : IMultiValueConverter
    {
        #region Fields

        private const string InvalidValue = "-";

        #endregion

        #region Methods
        /// <summary>
        /// Возвращает netto, если оно расчетное, иначе строку-заглушку
        /// </summary>
        /// <param name="values">netto, расчетный ли.</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Вспомогательный параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Расчетное netto</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two values are required. Any other count yields null.
            if (values.Length != 2)
                return null;

            // Only a boxed true shows the value. False, null or a non-bool second value gives the
            // placeholder.
            bool isCalc = values[1] is bool && (bool)values[1];
            // The first value is returned unchanged, with no formatting.
            if (isCalc)
                return values[0];

            // The placeholder text comes from the lookup by key.
            return AssistantManager.FreeDatabase(5460);
        }

        /// <summary>
        /// Обратное преобразование
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetTypes">Тип</param>
        /// <param name="parameter">Вспомогательный параметр</param>
        /// <param name="culture">Культура</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}

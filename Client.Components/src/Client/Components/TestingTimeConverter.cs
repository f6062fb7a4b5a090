using System;
using System.Globalization;
using System.Windows.Data;
using GarsaVik.Client.Components.ResourcesLocalization;

namespace Client.Components
{
    /// <summary>
    /// Конвертация времени тестирования в человеккочитаемый формат
    /// </summary>
    public sealed class TestingTimeConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Конвертация
        /// </summary>
        /// <param name="value">Тип секунд</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Сообщение</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a TimeSpan is formatted. Anything else, including null, yields null.
            if (value == null || !(value is TimeSpan))
                return null;

            TimeSpan spanTimeSpan = (TimeSpan)value;
            string retName = AssistantManager.FreeDatabase(5479);
            // Total minutes are floored, so hours fold into the minutes. 1 h 2 min 3.004 s gives
            // 62 minutes, 3 seconds and 4 ms.
            double inputMin = Math.Floor(spanTimeSpan.TotalMinutes);

            // Minutes are written with the invariant culture and padded to at least two digits. 5
            // becomes "05", while 125 stays "125". Seconds and milliseconds are passed as ints.
            return string.Format(retName, inputMin.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'), spanTimeSpan.Seconds, spanTimeSpan.Milliseconds);
        }

        /// <summary>
        /// Без реализации
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>без реализации</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}

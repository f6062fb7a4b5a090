using System;
using System.Globalization;
using System.Windows.Data;

namespace Client.Components
{
    /// <summary>
    /// Убирает антеры и переносы строками
    /// </summary>
    public sealed class NewLineRemovingConverter : IValueConverter
    {
        #region Methods
        /// <summary>
        /// Убирает огрехи строк
        /// </summary>
        /// <param name="value">Исходное значение</param>
        /// <param name="targetType">Тип значения</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Обработанное значение</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a non-null string. Otherwise the cast yields null and the next
            // call throws NullReferenceException.
            String transitiveMessage = value as string;
            // Full Environment.NewLine sequences are replaced first with the looked-up text. Any
            // remaining lone '\n' or '\r' then becomes a single space. On Windows, "a\nb" becomes
            // "a b".
            transitiveMessage = transitiveMessage.Replace(Environment.NewLine, AssistantManager.FreeDatabase(506)).Replace('\n', ' ').Replace('\r', ' ');
            return transitiveMessage;
        }

        /// <summary>
        /// Обратная операция конвертации. Не реализована
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="targetType">Тип</param>
        /// <param name="parameter">Вспомогательный параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

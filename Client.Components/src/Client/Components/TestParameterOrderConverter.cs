using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GarsaVik.Client.Components.ResourcesLocalization;
using Model.Client;
using Model.StrategyFramework;

namespace Client.Components
{
    /// <summary>
    /// One-way converter from a TestParameterOrder value to its localized caption.
    /// </summary>
    internal sealed class TestParameterOrderConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Конвертор модели позиции в описание
        /// </summary>
        /// <param name="value">Исходное значение</param>
        /// <param name="targetType">Тип значения</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Описание</returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Null or any other type yields null.
            if (!(value is TestParameterOrder))
                return null;
            else
            {
                TestParameterOrder type = (TestParameterOrder)value;
                // Only Position and PendingOrders have captions. Any other member of the enum
                // falls through to null.
                switch (type)
                {
                    case TestParameterOrder.Position:
                        return Resources.ClassifiedOrder_Position;
                    case TestParameterOrder.PendingOrders:
                        return Resources.ClassifiedOrder_PendingOrders;
                }
                
            }
            return null;

        }

        /// <summary>
        /// Обратное преобразование не поддерживается
        /// </summary>
        /// <param name="value">Исходное значение</param>
        /// <param name="targetType">Тип значения</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Культура</param>
        /// <returns>Модель позиции</returns>
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // A binding that writes back through this converter gets NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion
    }
}

using System.Windows;
using System.Windows.Controls;

namespace Client.Components
{
    /// <summary>
    /// Шаблон селектора настроек свойства отображения стиля графика.
    /// </summary>
    internal sealed class ChartStyleTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Возвращает или устанавливает шаблон цвета.
        /// </summary>
        public DataTemplate ColorTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон типа линии.
        /// </summary>
        public DataTemplate LineDashStyleTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон толщины линии.
        /// </summary>
        public DataTemplate LineThicknessTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон списка.
        /// </summary>
        public DataTemplate ListTemplate { get; set; }

        /// <summary>
        /// Возвращает соответствующий данным шаблон.
        /// </summary>
        /// <param name="item">Данные.</param>
        /// <param name="container">Контейнер.</param>
        /// <returns>Шаблон.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item gets no template.
            if (item == null)
            {
                return null;
            }

            // Checks run in this order and the first match wins. An item that matches none of them
            // also gets null, so adding a new style property needs a branch here.
            if (ToolbarEditor.FreeComponent(item) != null)
            {
                return ColorTemplate;
            }

            if (ViewContext.FreeComponent(item) != null)
            {
                return LineDashStyleTemplate;
            }

            if (PcitureScope.FreeComponent(item) != null)
            {
                return LineThicknessTemplate;
            }

            if (RegistrySet.FreeComponent(item) != null)
            {
                return ListTemplate;
            }

            return null;
        }
    }
}

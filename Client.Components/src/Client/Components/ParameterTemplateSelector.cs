using System.Windows;
using System.Windows.Controls;

namespace Client.Components
{
    /// <summary>
    /// Шаблона выбора ячейки для отображения параметра.
    /// </summary>
    internal sealed class ParameterTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа вещественного числа.
        /// </summary>
        public DataTemplate TextTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа списка.
        /// </summary>
        public DataTemplate ListTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа целого числа.
        /// </summary>
        public DataTemplate NumberTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа масштабируемого числа.
        /// </summary>
        public DataTemplate ScaleTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа булевого значения.
        /// </summary>
        public DataTemplate BoolTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа символа.
        /// </summary>
        public DataTemplate InstrumentsTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа уровня.
        /// </summary>
        public DataTemplate LevelsTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа даты и времени.
        /// </summary>
        public DataTemplate DateTimeTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки с типом группы параметров.
        /// </summary>
        public DataTemplate GroupTemplate { get; set; }

        /// <summary>
        /// Возвращает или устанавливает шаблон ячейки типа количества лотов.
        /// </summary>
        public DataTemplate LotsTemplate { get; set; }

        /// <summary>
        /// Возвращает шаблон, соответствующий переданному значению параметра.
        /// </summary>
        /// <param name="item">Значение параметра.</param>
        /// <param name="container">Ячейка.</param>
        /// <returns>Шаблон.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null value gets no template, unlike an unmatched value, which throws below.
            if (item == null)
            {
                return null;
            }

            // Checks run in this order and the first match wins, so a value matching several types
            // gets the earliest template.
            if (SelectionLayout.FreeComponent(item) != null)
            {
                return TextTemplate;
            }

            if (GroupDictionary.FreeComponent(item) != null)
            {
                return ListTemplate;
            }

            if (PluginEditor.FreeComponent(item) != null)
            {
                return LotsTemplate;
            }

            // These four kinds of value share the integer cell template.
            if (RegistryDictionary.FreeComponent(item) != null || TreeNodeType.FreeComponent(item) != null ||
                ContextInfo.FreeComponent(item) != null ||
                DeviceInfo.FreeComponent(item) != null)
            {
                return NumberTemplate;
            }

            if (ToolboxSite.FreeComponent(item) != null)
            {
                return ScaleTemplate;
            }

            if (ConfigProvider.FreeComponent(item) != null)
            {
                return BoolTemplate;
            }

            if (DatabaseDictionary.FreeComponent(item) != null)
            {
                return InstrumentsTemplate;
            }

            if (DriveContext.FreeComponent(item) != null)
            {
                return LevelsTemplate;
            }

            if (PathEditor.FreeComponent(item) != null)
            {
                return DateTimeTemplate;
            }

            if (ToolboxSerializer.FreeComponent(item) != null)
            {
                return GroupTemplate;
            }

            // Any non-null value that is not handled above throws, so each new parameter kind
            // needs a branch in this method.
            throw ResourceEventArgs.FreeDatabase(AssistantManager.FreeDatabase(5213));
        }
    }
}

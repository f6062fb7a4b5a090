/*
 * Picks the tooltip data template from the application resources by the runtime type of the bound
 * item, testing ConfigService, then PathSettings, then MenuItemTable.
 */
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Values.Chart;
using GarsaVik.Client.ViewModel.Values.Chart.Tools;
using Client.Chart.Properties;

namespace Client.Chart
{
    internal sealed class ChartToolTipTemplateSelector : DataTemplateSelector
    {
        public ChartToolTipTemplateSelector()
        {            
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is ConfigService)
            {
                return (DataTemplate)Application.Current.Resources[Template.ChartTools];
            }
            if (item is PathSettings)
            {
                return (DataTemplate)Application.Current.Resources[Template.ChartToolsSltp];
            }
            if (item is MenuItemTable)
            {
                return (DataTemplate)Application.Current.Resources[Template.ChartToolsList];
            }
            // Any other item, null included since every is-test fails on null, gets no template
            // from this selector.
            return null;
        }
    }
}

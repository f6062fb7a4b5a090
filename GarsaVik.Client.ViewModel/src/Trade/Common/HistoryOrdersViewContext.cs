/*
 * Holds a history-orders view model and a table-settings object as WPF dependency properties, so
 * one object can serve both as binding targets.
 */
using System.Windows;

namespace GarsaVik.Client.ViewModel.Trade.Common
{
    public class HistoryOrdersViewContext : DependencyObject 
    {
        /// <summary>
        /// Both properties default to null; each registered name must match its wrapper property so
        /// bindings and code reach the same value.
        /// </summary>
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(BaseHistoryOrdersVm), typeof(HistoryOrdersViewContext), new PropertyMetadata(null));
        public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register("Settings", typeof(IPositionsTableViewSettingsVm), typeof(HistoryOrdersViewContext), new PropertyMetadata(null));

        public BaseHistoryOrdersVm Data 
        { 
            get { return (BaseHistoryOrdersVm)GetValue(DataProperty); } 
            // SetValue runs on the object's owning thread only.
            set { SetValue(DataProperty, value); } 
        }

        public IPositionsTableViewSettingsVm Settings 
        { 
            get { return (IPositionsTableViewSettingsVm)GetValue(SettingsProperty); } 
            set { SetValue(SettingsProperty, value); } 
        }        
    }
}

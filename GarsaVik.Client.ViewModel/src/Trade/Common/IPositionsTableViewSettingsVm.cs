/*
 * Settings a positions table binds to: which optional columns show, whether the view is expanded,
 * and WPF Visibility values for content and the trailing button; change notification lets views
 * follow updates.
 */
using System.ComponentModel;
using System.Windows;

namespace GarsaVik.Client.ViewModel.Trade.Common
{
    public interface IPositionsTableViewSettingsVm : INotifyPropertyChanged
    {
        bool IsVisibleColumnComment { get; set; }

        bool IsPipsColumnVisible { get; set; }

        bool IsCommissionColumnVisible { get; set; }

        bool IsOverNightColumnVisible { get; set; }

        bool IsExpanded { get; set; }

        Visibility VisibleContent { get; set; }

        Visibility TrailingButtonVisibility { get; set; }
    }
}

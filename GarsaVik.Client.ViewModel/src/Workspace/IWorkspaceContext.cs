/*
 * Workspace context holding a replaceable history-orders view model, with change notification for
 * bindings.
 */
using System.ComponentModel;
using GarsaVik.Client.ViewModel.Trade;

namespace GarsaVik.Client.ViewModel.Workspace
{
    public interface IWorkspaceContext : INotifyPropertyChanged
    {
        BaseHistoryOrdersVm HistoryOrdersVm { get; set; }
    }
}

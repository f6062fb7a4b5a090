/*
 * Adds a settable reports view model and tester flag to the workspace context, both observable.
 */
using System.ComponentModel;
using GarsaVik.Client.ViewModel.Reports;

namespace GarsaVik.Client.ViewModel.Workspace
{
    public interface IReportsContext : IWorkspaceContext, INotifyPropertyChanged
    {
        ReportsVm ReportsVm { get; set; }

        bool IsTester { get; set; }
    }
}

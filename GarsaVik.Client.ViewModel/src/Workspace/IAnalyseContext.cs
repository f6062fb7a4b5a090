using GarsaVik.Client.ViewModel.Trade;

namespace GarsaVik.Client.ViewModel.Workspace
{
    /// <summary>
    /// The context of the "Analysis" workspace: the history of orders it shows.
    /// </summary>
    public interface IAnalyseContext : System.ComponentModel.INotifyPropertyChanged
    {
        BaseHistoryOrdersVm HistoryOrdersVm { get; set; }
    }
}

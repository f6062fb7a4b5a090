/*
 * Cast converts an object to ObservableCollection<BaseResultHistoryWatchVm> with as, returning
 * null rather than throwing when the value is null or of another type.
 */
using System.Collections.ObjectModel;
using GarsaVik.Client.ViewModel.Trade;

namespace Client.Components
{
    internal sealed class DockingPaneAttribute
    {
        internal static ObservableCollection<BaseResultHistoryWatchVm> Cast(object value)
        {
            return value as ObservableCollection<BaseResultHistoryWatchVm>;
        }
    }
}

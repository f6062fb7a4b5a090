using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls;

namespace GarsaVik.Client.UIX.States.Models
{
    /// <summary>
    /// A panel of a tab that becomes the active one when the tab is selected and gives that up when
    /// another tab is.
    /// </summary>
    internal interface IActivatableViewState
    {
        void Activate();

        void Deactivate();
    }

    /// <summary>
    /// The tab item's name for the same panel contract.
    /// </summary>
    internal interface OutlineProviderTreeNodeEditor : IActivatableViewState
    {
    }

    /// <summary>
    /// A view state that can be collapsed to its caption.
    /// </summary>
    public interface ICollapsibleViewState : ICollapsible
    {
    }

    /// <summary>
    /// The same contract under the name the workspace layout reads it by: the collapsed state and
    /// its change.
    /// </summary>
    public interface ICollapsible
    {
        bool IsCollapsed { get; }

        event System.EventHandler<global::Client.UIX.CollapsedChangedEventArgs> CollapsedChanged;
    }

    /// <summary>
    /// The same menu factory under the names the tab model calls it by.
    /// </summary>
    public interface ExtentRunnerNodeEditor
    {
        ObservableCollection<MenuTree> CreateDockMenu(ViewDockPosition positions, bool checkCurrentDock, ModelTab tab, ICommand sendCommand, ICommand collapseCommand, bool isCollapseVisible);

        void ParseSendCaption(string header, out ViewDockPosition position, out Dock dock);
    }
}

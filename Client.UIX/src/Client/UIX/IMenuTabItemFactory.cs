using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.UIX.States.Models;

namespace Client.UIX
{
    /// <summary>
    /// Builds the menu that sends a tab to another side of the workspace, and maps a menu header
    /// back to its side.
    /// </summary>
    public interface IMenuTabItemFactory
    {
        ObservableCollection<MenuTree> FreeComponent(ViewDockPosition positions, bool checkCurrentDock, ModelTab tab, ICommand sendCommand, ICommand collapseCommand, bool isCollapseVisible);

        string GetSendCaption(ViewDockPosition position);

        void FreeDatabase(string header, out ViewDockPosition position, out Dock dock);
    }
}

/*
 * Builds the dock context menu for a tab and maps a menu caption back to a dock target.
 * FreeComponent is also reached through ExtentRunnerNodeEditor.CreateDockMenu. It creates one send
 * item per requested side through CreateSendItem, then adds a collapse item. Each send item's
 * Header comes from GetSendCaption. FreeDatabase(header, ...), also reached through
 * ParseSendCaption, tests a header against the same three captions, so a caption made here can be
 * turned back into a ViewDockPosition and a Dock. The class keeps no state between calls.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.UIX.States.Models;

namespace Client.UIX
{
    /// <summary>
    /// Exported under the base type, so MEF imports of IMenuTabItemFactory can receive this
    /// editor.
    /// </summary>
    [Export(typeof(IMenuTabItemFactory))]
    [Export(typeof(ExtentRunnerNodeEditor))]
    public sealed class MenuTabItemFactory : IMenuTabItemFactory, ExtentRunnerNodeEditor
    {
        /// <summary>
        /// Explicit interface member: callers that hold the factory as ExtentRunnerNodeEditor get
        /// exactly what FreeComponent returns.
        /// </summary>
        ObservableCollection<MenuTree> ExtentRunnerNodeEditor.CreateDockMenu(ViewDockPosition positions, bool checkCurrentDock, ModelTab tab, ICommand sendCommand, ICommand collapseCommand, bool isCollapseVisible)
            => FreeComponent(positions, checkCurrentDock, tab, sendCommand, collapseCommand, isCollapseVisible);

        void ExtentRunnerNodeEditor.ParseSendCaption(string header, out ViewDockPosition position, out Dock dock) => FreeDatabase(header, out position, out dock);

        public MenuTabItemFactory()
        {
        }

        /// <summary>
        /// positions is a flag set, and Left, Right and Bottom are each tested on their own, in
        /// that order. Left|Bottom yields the Left item, the Bottom item, then the collapse item. A
        /// Top flag produces no send item here.
        /// </summary>
        public ObservableCollection<MenuTree> FreeComponent(ViewDockPosition positions, bool checkCurrentDock, ModelTab tab, ICommand sendCommand, ICommand collapseCommand, bool isCollapseVisible)
        {
            ObservableCollection<MenuTree> treeItems = DriveProviderTreeNodeEditor.FreeDatabase();
            // The collapse item's image is built from imageName, which keeps this default unless
            // the Bottom flag is set.
            string imageName = MemoryTreeTreeNodeEditor.FreeDatabase(920);

            if ((positions & ViewDockPosition.Left) == ViewDockPosition.Left)
            {
                DatabaseInvokerTreeNodeEditor.FreeDatabase(treeItems, CreateSendItem(checkCurrentDock, tab, sendCommand, ViewDockPosition.Left));
            }
            if ((positions & ViewDockPosition.Right) == ViewDockPosition.Right)
            {
                DatabaseInvokerTreeNodeEditor.FreeDatabase(treeItems, CreateSendItem(checkCurrentDock, tab, sendCommand, ViewDockPosition.Right));
            }
            if ((positions & ViewDockPosition.Bottom) == ViewDockPosition.Bottom)
            {
                DatabaseInvokerTreeNodeEditor.FreeDatabase(treeItems, CreateSendItem(checkCurrentDock, tab, sendCommand, ViewDockPosition.Bottom));
                imageName = MemoryTreeTreeNodeEditor.FreeDatabase(937);
            }

            MenuTree collapseItem = new MenuTree
            {
                IsEnabled = true,
                Header = GarsaVik.Client.UIX.ResourcesLocalization.Resources.ViewModelTab_MenuCaptionManagementTabCollapsed_Content,
                Command = collapseCommand,
                Image = AssistantTableTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(958), imageName)
            };
            // The command receives the menu item itself as its parameter.
            collapseItem.CommandParameter = collapseItem;
            DatabaseInvokerTreeNodeEditor.FreeDatabase(treeItems, collapseItem);

            // isCollapseVisible only hides the collapse item; the item is created and passed with
            // treeItems either way.
            collapseItem.IsVisible = isCollapseVisible;

            return treeItems;
        }

        /// <summary>
        /// Header is computed inside the initializer, so any position other than Left, Right or
        /// Bottom throws from GetSendCaption before the image switch runs.
        /// </summary>
        private MenuTree CreateSendItem(bool checkCurrentDock, ModelTab tab, ICommand command, ViewDockPosition position)
        {
            MenuTree createItem = new MenuTree
            {
                IsEnabled = IsSendItemEnabled(checkCurrentDock, tab, position),
                Command = command,
                Header = GetSendCaption(position)
            };
            // The command gets the item back, and the item's Header is one of the captions that
            // FreeDatabase(header, ...) recognises.
            createItem.CommandParameter = createItem;
            switch (position)
            {
                case ViewDockPosition.Left:
                    createItem.Image = MemoryTreeTreeNodeEditor.FreeDatabase(977);
                    break;
                case ViewDockPosition.Right:
                    createItem.Image = MemoryTreeTreeNodeEditor.FreeDatabase(996);
                    break;
                case ViewDockPosition.Bottom:
                    createItem.Image = MemoryTreeTreeNodeEditor.FreeDatabase(1017);
                    break;
            }
            return createItem;
        }

        /// <summary>
        /// Returns false only when checkCurrentDock is set, tab is non-null and the tab's DockTab
        /// matches the target side. For example, a tab with DockTab Left gets a disabled Left item
        /// and enabled Right and Bottom items. With checkCurrentDock false or a null tab, every
        /// item is enabled.
        /// </summary>
        private static bool IsSendItemEnabled(bool checkCurrentDock, ModelTab tab, ViewDockPosition position)
        {
            if (checkCurrentDock && tab is not null)
            {
                if (tab.DockTab == Dock.Left && position == ViewDockPosition.Left ||
                    tab.DockTab == Dock.Right && position == ViewDockPosition.Right ||
                    tab.DockTab == Dock.Bottom && position == ViewDockPosition.Bottom ||
                    tab.DockTab == Dock.Top && position == ViewDockPosition.Top)
                {
                    return false;
                }
            }
            return true;
        }
        public string GetSendCaption(ViewDockPosition position)
        {
            switch (position)
            {
                case ViewDockPosition.Left:
                    return GarsaVik.Client.UIX.ResourcesLocalization.Resources.ViewModelTab_MenuCaptionManagementTabSendLeftTab_Content;
                case ViewDockPosition.Right:
                    return GarsaVik.Client.UIX.ResourcesLocalization.Resources.ViewModelTab_MenuCaptionManagementTabSendRightTab_Content;
                case ViewDockPosition.Bottom:
                    return  GarsaVik.Client.UIX.ResourcesLocalization.Resources.ViewModelTab_MenuCaptionManagementTabSendBottonTab_Content;
            }
            // Reached for Top and for combined flag values such as Left|Right, which match no
            // case.
            throw DockingPaneTokenTreeNodeEditor.FreeDatabase();
        }

        /// <summary>
        /// Captions are tested in the order Right, Left, Bottom, and the first match sets both
        /// outputs. Right and Left both give Dock.Top, while Bottom gives Dock.Left. A header that
        /// matches none of them throws.
        /// </summary>
        public void FreeDatabase(string header, out ViewDockPosition position, out Dock dock)
        {
            if (MethodResolverTreeNodeEditor.FreeDatabase(header, GarsaVik.Client.UIX.ResourcesLocalization.Resources.ViewModelTab_MenuCaptionManagementTabSendRightTab_Content))
            {
                position = ViewDockPosition.Right;
                dock = Dock.Top;
            }
            else if (MethodResolverTreeNodeEditor.FreeDatabase(header, GarsaVik.Client.UIX.ResourcesLocalization.Resources.ViewModelTab_MenuCaptionManagementTabSendLeftTab_Content))
            {
                position = ViewDockPosition.Left;
                dock = Dock.Top;
            }
            else if (MethodResolverTreeNodeEditor.FreeDatabase(header, GarsaVik.Client.UIX.ResourcesLocalization.Resources.ViewModelTab_MenuCaptionManagementTabSendBottonTab_Content))
            {
                position = ViewDockPosition.Bottom;
                dock = Dock.Left;
            }
            else
            {
                throw DockingPaneTokenTreeNodeEditor.FreeDatabase();
            }
        }
    }
}

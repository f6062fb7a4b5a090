using System.Collections.ObjectModel;
using GarsaVik.Client.LayoutControls;

namespace GarsaVik.Client.UIX.States.Models
{
    internal static class MenuHelpers
    {
        /// <summary>
        /// The menu of a tab's caption panel; the tab fills it from the view factory of its first
        /// view.
        /// </summary>
        public static ObservableCollection<MenuTree> CreateViewListMenu()
        {
            return new ObservableCollection<MenuTree>();
        }
    }

    /// <summary>
    /// A view state that edits a document: the tab applies its tree view while it is the active
    /// view and restores the default tree view when another view becomes active.
    /// </summary>
    internal interface ModelEditor
    {
        void FileXmlParser();

        void DefaultSemanticTreeView();
    }
}

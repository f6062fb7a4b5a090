using System.Windows.Controls;
using GarsaVik.Client.ViewModel.Programming;
namespace GarsaVik.Client.View.Programming
{
    /// <summary>
    /// The tree of a file explorer pane (programs, trade systems, indicators); its context menu is the resource TesterExplorerPopupContextMenu.
    /// </summary>
    public partial class FileExplorerView : UserControl
    {
        public FileExplorerView(FileExplorerViewModelBase viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// The explorer's selection follows the tree's.
        /// </summary>
        private void FileTreeOnSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            ((FileExplorerViewModelBase)DataContext).SelectedFileTreeView = e.NewValue as GarsaVik.Client.ViewModel.Programming.Common.FileTreeViewItem;
        }
    }
}

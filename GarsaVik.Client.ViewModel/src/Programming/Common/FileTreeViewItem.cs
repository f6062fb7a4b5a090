using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace GarsaVik.Client.ViewModel.Programming.Common
{
    /// <summary>
    /// A node of a program explorer tree: a folder or a file of a program type, standard (an
    /// example) or the user's own.
    /// </summary>
    public class FileTreeViewItem : BaseTreeViewItem
    {
        public bool IsExample { get; set; }

        public FileType FileType { get; set; }

        public ProgramType ProgramType { get; set; }
    }
}

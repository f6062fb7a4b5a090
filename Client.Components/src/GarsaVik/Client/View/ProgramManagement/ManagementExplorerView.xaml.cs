using System.Windows.Controls;
using GarsaVik.Client.ViewModel.ProgramManagement;
namespace GarsaVik.Client.View.ProgramManagement
{
    /// <summary>
    /// The tree of the trade systems that the management workspace can start.
    /// </summary>
    public partial class ManagementExplorerView : UserControl
    {
        public ManagementExplorerView(ManagementExplorerViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

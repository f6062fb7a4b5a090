using System.Windows.Controls;
using GarsaVik.Client.ViewModel.ProgramManagement.Charts;
namespace GarsaVik.Client.View.ProgramManagement.Charts
{
    /// <summary>
    /// The charts of the management workspace under their menu.
    /// </summary>
    public partial class ManagementChartsView : UserControl
    {
        public ManagementChartsView(ManagementChartsViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;

namespace GarsaVik.Client.View.ProgramManagement.Parameters
{
    /// <summary>
    /// The parameters of the selected program with its parameter sets: apply, new and delete.
    /// </summary>
    public partial class ParametersView : UserControl
    {
        public ParametersView(ParametersViewModelBase viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;
using GarsaVik.Client.ViewModel.Programming;
namespace GarsaVik.Client.View.Programming
{
    /// <summary>
    /// The compilation output of the programming workspace.
    /// </summary>
    public partial class ProgrammingErrorsView : UserControl
    {
        public ProgrammingErrorsView(ProgrammingErrorsViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

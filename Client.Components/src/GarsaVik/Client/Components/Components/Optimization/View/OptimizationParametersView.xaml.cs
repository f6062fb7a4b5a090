/*
 * Shows a parameters view model; DataContext is set before InitializeComponent, so bindings
 * created from the XAML already see the model.
 */
using GarsaVik.Client.View.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using System.Windows.Controls;

namespace GarsaVik.Client.Components.Components.Optimization.View
{
    public partial class OptimizationParametersView : UserControl
    {
        public OptimizationParametersView(ParametersViewModelBase vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}

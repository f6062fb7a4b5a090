using System.Windows.Controls;

namespace GarsaVik.Client.View.ProgramManagement.Parameters
{
    /// <summary>
    /// The parameters of the selected program, each with its value editor and, for the kinds that
    /// can be optimized, whether it takes part in the optimization. It shows the parameters view
    /// model it inherits as DataContext.
    /// </summary>
    public partial class OptimizationParametersListView : UserControl
    {
        public OptimizationParametersListView()
        {
            InitializeComponent();
        }
    }
}

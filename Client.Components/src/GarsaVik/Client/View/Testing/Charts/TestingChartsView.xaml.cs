using System.Windows.Controls;
using GarsaVik.Client.ViewModel.Testing.Charts;
namespace GarsaVik.Client.View.Testing.Charts
{
    /// <summary>
    /// The charts of the testing workspace under their menu.
    /// </summary>
    public partial class TestingChartsView : UserControl
    {
        public TestingChartsView(TestingChartsViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;
using GarsaVik.Client.ViewModel.Testing.ToolBar;
namespace GarsaVik.Client.View.Testing.ToolBar
{
    /// <summary>
    /// The testing tool bar: test period, spread, modelling, time frame, balance and position types.
    /// </summary>
    public partial class TestingStrategyToolBarView : UserControl
    {
        public TestingStrategyToolBarView(TestingStrategyToolBarViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

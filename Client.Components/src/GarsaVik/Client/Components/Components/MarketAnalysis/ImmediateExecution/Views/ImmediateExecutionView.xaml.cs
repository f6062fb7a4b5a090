using System.Windows.Controls;
using GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.ViewModels;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.Views
{
    /// <summary>
    /// The immediate execution pane: instruments with their sell and buy buttons.
    /// </summary>
    internal partial class ImmediateExecutionView : UserControl
    {
        public ImmediateExecutionView(ImmediateExecutionViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

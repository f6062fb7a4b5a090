using System.Windows.Controls;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
namespace GarsaVik.Client.View.ProgramManagement.Indicators
{
    /// <summary>
    /// The started indicators, with starting, stopping and removing them.
    /// </summary>
    public partial class IndicatorsView : UserControl
    {
        public IndicatorsView(IndicatorsViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

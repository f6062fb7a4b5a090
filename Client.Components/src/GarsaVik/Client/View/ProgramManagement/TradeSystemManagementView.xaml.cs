using System.Windows.Controls;
using GarsaVik.Client.ViewModel.ProgramManagement;
namespace GarsaVik.Client.View.ProgramManagement
{
    /// <summary>
    /// The started trade systems, with moving them up and down.
    /// </summary>
    public partial class TradeSystemManagementView : UserControl
    {
        public TradeSystemManagementView(TradeSystemManagementViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

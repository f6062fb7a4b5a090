using System.Windows.Controls;

namespace GarsaVik.Client.View.Programming.ToolBar
{
    public partial class ProgrammingToolBarControl : UserControl
    {
        public ProgrammingToolBarControl(object viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

/*
 * User control that takes its view model as DataContext before InitializeComponent loads the
 * markup.
 */
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Views
{
    public partial class InstrumentsPropertiesView : UserControl
    {
        public InstrumentsPropertiesView(object viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}

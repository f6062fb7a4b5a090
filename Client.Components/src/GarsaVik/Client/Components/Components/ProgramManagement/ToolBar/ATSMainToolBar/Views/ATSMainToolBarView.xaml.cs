/*
 * Code-behind for the ATS toolbar control; ATSMainToolBarModel.Control passes the view model in as
 * its data context.
 */
using System.Windows.Controls;
using GarsaVik.Client.ViewModel.ProgramManagement;

namespace GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSMainToolBar.Views
{
    public partial class ATSMainToolBarView : UserControl
    {
        public ATSMainToolBarView(object dataContext)
        {
            DataContext = dataContext;
            InitializeComponent();
        }
    }
}

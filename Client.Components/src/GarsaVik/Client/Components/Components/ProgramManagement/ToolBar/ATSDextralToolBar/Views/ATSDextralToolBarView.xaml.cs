/*
 * Code-behind for the toolbar view. The constructor sets the supplied object as the DataContext
 * before InitializeComponent, so the XAML bindings resolve against it from the start.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Client.ProgramSettings;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSDextralToolBar.Views
{
    /// <summary>
    /// Interaction logic for ATSDextralToolBarView.xaml
    /// </summary>
    public partial class ATSDextralToolBarView : UserControl
    {
        public ATSDextralToolBarView(object source)
        {
            DataContext = source;

            InitializeComponent();
        }
    }
}

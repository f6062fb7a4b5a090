/*
 * Code-behind for the testing reports toolbar. The view model comes in through the constructor and
 * becomes the DataContext after InitializeComponent, so the XAML bindings resolve against it.
 */
namespace GarsaVik.Client.Components.Components.TestingReports.ToolBar {
    using System.Windows.Controls;
    using GarsaVik.Client.ViewModel.Reports;

    /// <summary>
    /// Логика взаимодействия для TestingReportsToolBarView.xaml
    /// </summary>
    public partial class TestingReportsToolBarView : UserControl {
        public TestingReportsToolBarView(TestingReportsToolBarVm testingReportsToolBarVm) {
            this.InitializeComponent();
            this.DataContext = testingReportsToolBarVm;
        }
    }
}

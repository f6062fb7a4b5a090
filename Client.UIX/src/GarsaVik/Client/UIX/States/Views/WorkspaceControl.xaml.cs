using System.Windows;
using System.Windows.Controls;
using ChartView = GarsaVik.Client.Chart.ChartView;

namespace GarsaVik.Client.UIX.States.Views
{
    /// <summary>
    /// Interaction logic for WorkspaceControl.xaml
    /// </summary>
    public partial class WorkspaceControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkspaceControl" /> class.
        /// </summary>
        public WorkspaceControl()
        {
            // Runs before InitializeComponent, while the control's XAML content is not yet loaded.
            ChartView.RequestBringIntoView(this, false);
            InitializeComponent();
        }
    }
}

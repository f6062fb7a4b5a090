/*
 * WPF code-behind that adds no logic; its XAML supplies the toolbar.
 */
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Views.Reports
{
    /// <summary>
    /// Логика взаимодействия для ReportsToolBarControl.xaml
    /// </summary>
    public partial class ReportsToolBarControl : UserControl
    {
        public ReportsToolBarControl()
        {
            // Builds the XAML-defined content; without this call the control stays empty.
            InitializeComponent();
        }
    }
}

/*
 * Toolbar user control whose content and bindings live entirely in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Views
{
    /// <summary>
    /// Interaction logic for ToolsToolBarControl.xaml
    /// </summary>
    public partial class ToolsToolBarControl : UserControl
    {
        public ToolsToolBarControl()
        {
            // Loads the markup, so named elements exist only after this call returns.
            InitializeComponent();
        }
    }
}

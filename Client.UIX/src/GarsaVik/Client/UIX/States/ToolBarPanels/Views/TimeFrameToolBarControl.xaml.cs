/*
 * WPF user control code-behind that adds no logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Views
{
    /// <summary>
    /// Interaction logic for TimeFrameToolBarControl.xaml
    /// </summary>
    public partial class TimeFrameToolBarControl : UserControl
    {
        public TimeFrameToolBarControl()
        {
            // Builds the visual tree declared in the XAML markup.
            InitializeComponent();
        }
    }
}

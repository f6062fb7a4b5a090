/*
 * Plain WPF user control; constructing it loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.Views
{
    /// <summary>
    /// Interaction logic for TabItemControl.xaml
    /// </summary>
    public partial class TabItemControl : UserControl
    {
        public TabItemControl()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind with no logic of its own; the control's layout and bindings come from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.Views
{
    /// <summary>
    /// Interaction logic for PluginAndComponentsControlNew.xaml
    /// </summary>
    public partial class PluginAndComponentsControlNew : UserControl
    {
        public PluginAndComponentsControlNew()
        {
            InitializeComponent();
        }
    }
}

/*
 * User control where double-clicking a list item triggers the command bound to _buttonSetView.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.Views
{
    /// <summary>
    /// Interaction logic for NewTabControl.xaml
    /// </summary>
    public partial class NewTabControl : UserControl
    {
        public NewTabControl()
        {
            InitializeComponent();
        }

        void OnListBoxItemMouseDoubleClick(object sender, EventArgs e)
        {
            // Runs that command with a null parameter, so a double-click acts like clicking the
            // button.
            _buttonSetView.Command.Execute(null);
        }
    }
}

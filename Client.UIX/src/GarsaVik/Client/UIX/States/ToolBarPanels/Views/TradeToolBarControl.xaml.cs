/*
 * WPF toolbar control defined entirely by its XAML.
 */
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Views
{
    /// <summary>
    /// Логика взаимодействия для TradeToolBarControl.xaml
    /// </summary>
    public partial class TradeToolBarControl : UserControl
    {
        public TradeToolBarControl()
        {
            // Loads the markup into this instance before anything else uses its elements.
            InitializeComponent();
        }
    }
}

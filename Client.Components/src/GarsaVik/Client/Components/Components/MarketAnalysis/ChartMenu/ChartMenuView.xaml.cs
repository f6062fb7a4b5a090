/*
 * Code-behind for the chart menu control; the caller supplies its data context.
 */
using System.Windows.Controls;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.ChartMenu
{
    public partial class ChartMenuView : UserControl
    {
        public ChartMenuView(object dataContext)
        {
            DataContext = dataContext;
            InitializeComponent();
        }
    }
}

/*
 * Hosts the toolbar for a given OptimizationToolBarVm, which becomes the DataContext once the XAML
 * is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.ViewModel.Optimization;

namespace GarsaVik.Client.Components.Components.Optimization.ToolBar
{
    /// <summary>
    /// Логика взаимодействия для OptimizationToolBarView.xaml
    /// </summary>
    public partial class OptimizationToolBarView : UserControl
    {
        public OptimizationToolBarView(OptimizationToolBarVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}

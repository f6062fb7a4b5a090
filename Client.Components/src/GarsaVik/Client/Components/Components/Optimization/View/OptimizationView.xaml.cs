/*
 * Binds the optimization results grid to an OptimizationViewModel, and on a row double-click sends
 * the context's selected result to testing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace GarsaVik.Client.Components.Components.Optimization.View
{
    /// <summary>
    /// Логика взаимодействия для OptimizationView.xaml
    /// </summary>
    public partial class OptimizationView : UserControl
    {
        private readonly ViewModels.OptimizationViewModel _viewModel;

        public OptimizationView(ViewModels.OptimizationViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
        }

        private void DxGridRowMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Takes SelectedData from the context rather than the clicked row in the event
            // arguments, so what is sent depends on the context's current selection.
            _viewModel.OptimizationContext.SendToTesting(_viewModel.OptimizationContext.SelectedData);
        }
    }
}

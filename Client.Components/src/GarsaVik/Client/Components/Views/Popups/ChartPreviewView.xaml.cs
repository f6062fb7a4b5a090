/*
 * Code-behind for a chart preview window. When either slider finishes a drag, the window runs the
 * view model's UpdateImageCommand if the command allows it. The print button sets
 * WasPrintButtonClicked and then goes through the normal OK path.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using GarsaVik.Client.Components.ViewModels.TradeView;
using GarsaVik.Client.LayoutControls.Windows;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.Components.Views.Popups
{
    public partial class ChartPreviewView : BaseWindowView
    {
        public ChartPreviewView(object viewModel):base(viewModel)
        {
            // A resource reference keeps the style tied to the key, so a later change to the
            // resource is picked up.
            SetResourceReference(StyleProperty, "ChartPreviewWindowStyle");
            InitializeComponent();
        }

        /// <summary>
        /// The image is refreshed only once a drag completes, not on each step of the drag.
        /// </summary>
        private void HSliderOnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var obj = DataContext as ChartPreviewVm;
            if(obj != null)
            {
                if (obj.UpdateImageCommand.CanExecute(null))
                    obj.UpdateImageCommand.Execute(null);
            }
        }

        private void HSliderOnDragStarted(object sender, DragStartedEventArgs e)
        {
        }

        private void VSliderOnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var obj = DataContext as ChartPreviewVm;
            if (obj != null)
            {
                if (obj.UpdateImageCommand.CanExecute(null))
                    obj.UpdateImageCommand.Execute(null);
            }
        }

        private void VSliderOnDragStarted(object sender, DragStartedEventArgs e)
        {
        }

        private void ButtonBaseOnClick(object sender, RoutedEventArgs e)
        {
            var chartPreviewVm = DataContext as ChartPreviewVm;
            if (chartPreviewVm != null)
            {
                // The flag is set before the OK handler runs, so it is already true when that
                // handler acts.
                chartPreviewVm.WasPrintButtonClicked = true;
            }
            // The OK path runs even when the DataContext is not a ChartPreviewVm.
            ButtonOkOnClick(sender, e);
        }
    }
}

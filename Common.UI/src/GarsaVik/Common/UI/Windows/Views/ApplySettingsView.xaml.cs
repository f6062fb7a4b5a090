/*
 * Code-behind for the apply-settings view: the restart button sets the view model to restart now,
 * then completes like the OK button.
 */
namespace GarsaVik.Common.UI.Windows.Views
{
    using System.Windows;
    using global::Common.UI;
   
    internal sealed partial class ApplySettingsView
    {
        public ApplySettingsView(object dataContext)
            : base(dataContext)
        {
            InitializeComponent();
        }

        private void ButtonRestart_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ApplySettingsViewModel;
            if (viewModel != null)
            {
                viewModel.IsRestartNow = true;
            }

            // The OK handling still runs when DataContext is not an ApplySettingsViewModel.
            ButtonOkOnClick(sender, e);
        }
    }
}

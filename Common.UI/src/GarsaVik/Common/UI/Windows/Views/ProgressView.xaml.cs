/*
 * Code-behind for a progress window that hands its data context to the base window and closes
 * itself with true once the progress bar raises its finished event.
 */
using System.Windows;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    ///     Interaction logic for ProgressView.xaml
    /// </summary>
    internal sealed partial class ProgressView
    {
        public ProgressView(object dataContext)
            : base(dataContext)
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Progress bar loaded is finished.
        /// </summary>
        private void ProgressBar_OnFinished(object sender, RoutedEventArgs e)
        {
            // A WindowNotFoundException from Close is caught and ignored here, while any other
            // exception still propagates.
            try
            {
                Close(true);
            }
            catch (WindowNotFoundException)
            {
            }
        }
    }
}

/*
 * Displays a critical notification bound to the caller's view model and opens a clicked
 * hyperlink's address with the system's default handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GarsaVik.Client.Components.Views.Popups
{
    /// <summary>
    /// Interaction logic for NotificationCriticalView.xaml
    /// </summary>
    public partial class NotificationCriticalView : UserControl
    {
        public NotificationCriticalView(object viewmodel)
        {
            DataContext = viewmodel;
            InitializeComponent();
        }

        private void HyperlinkOnClick(object sender, RoutedEventArgs e)
        {
            // The direct cast requires the click to come from a Hyperlink; any other sender throws
            // InvalidCastException.
            var hyperlink = (Hyperlink)sender;
            var vmLinkToSite = hyperlink.NavigateUri;
            var runLinkToSite = System.Diagnostics.Process.Start(vmLinkToSite.ToString());
        }
    }
}

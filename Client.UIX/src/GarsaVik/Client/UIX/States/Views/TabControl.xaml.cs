/*
 * Code-behind for a tab view that asks for confirmation before a tab closes. The constructor
 * subscribes TabClosing to the TabClosing event of RART_MainTab. The handler builds a report
 * naming the tab and opens it, and the close is cancelled unless the answer is true.
 */
using System.Windows;
using System.Windows.Controls;
using Common.UI;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Client.UIX.States.Views
{
    /// <summary>
    /// Interaction logic for TabControl.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class TabControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TabControl" /> class.
        /// </summary>
        public TabControl()
        {
            this.InitializeComponent();
            RART_MainTab.TabClosing += TabClosing;
        }

        private static void TabClosing(object sender, ExTabEventArgs e)
        {
            const string senderName = "Client.UIX.Views.TabControl";
            var reportArgs = new ReportArgsModel("Close Tab: " + e.Tab.Header, MessageType.Error, false);
            reportArgs.Sender = senderName;
            reportArgs.ClearCache = true;
            var result = reportArgs.OpenQueue();
            bool? answer = result;
            // Both a null answer and false cancel the close, so the tab closes only on an explicit
            // true.
            var cancel = answer != true;
            if (cancel)
            {
                e.Cancel = true;
            }
        }
    }
}

/*
 * Holds the choices for a modal trading-account picker, along with its button and message texts.
 * Each choice is a tuple, and the first item of the supplied list starts out selected.
 */
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Model.Client.Login;
using GarsaVik.Model.Trade;
using System.Collections.Generic;
using GarsaVik.Client.Localization;


namespace Common.UI
{
    internal sealed class SelectTradingAccountVM : BaseModalWindowVM
    {
        private string cancelButtonText;
        private string okButtonText;
        private string messageText;
        private List<System.Tuple<int, string, object>> items;
        private System.Tuple<int, string, object> selectedItem;
        public SelectTradingAccountVM(List<System.Tuple<int, string, object>> items)
        {
            Items = items;
            // Items[0] throws if the list is empty, so callers must pass at least one entry.
            SelectedItem = Items[0];
        }

        public List<System.Tuple<int, string, object>> Items
        {
            get { return items; }
            private set { items = value; }
        }
        /// <summary>
        /// Changing the selection raises no notification, so the view only pushes values into it.
        /// </summary>
        public System.Tuple<int, string, object> SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; }
        }

        public string CancelButtonText
        {
            get { return cancelButtonText; }
            // Each text setter notifies on every assignment, even when the value is unchanged.
            set
            {
                cancelButtonText = value;
                NotifyOfPropertyChange("214");
            }
        }
        public string OkButtonText
        {
            get { return okButtonText; }
            set
            {
                okButtonText = value;
                NotifyOfPropertyChange("219");
            }
        }
        public string MessageText
        {
            get { return messageText; }
            set
            {
                messageText = value;
                NotifyOfPropertyChange("225");
            }
        }
    }
}

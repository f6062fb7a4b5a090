/*
 * Holds a message string and a list of button labels for binding, and raises a change notification
 * through RaisePropertyChanged from ExtendedNotifyPropertyChanged on every assignment to either
 * property.
 */
using System.Collections.ObjectModel;
using GarsaVik.Common.UI;

namespace Common.UI
{
    public sealed class LineStackClientScope : ExtendedNotifyPropertyChanged
    {
        private string showMessage;
        private ObservableCollection<string> listButton;

        public string ShowMessage
        {
            get { return showMessage; }
            set
            {
                showMessage = value;
                RaisePropertyChanged(ControlOptionsClientScope.FreeDatabase(25854));
            }
        }

        public ObservableCollection<string> ListButton
        {
            get { return listButton; }
            set
            {
                // Only replacing the whole collection notifies from here, even when the same
                // instance is assigned again; items added to or removed from the current
                // collection are reported only by its own CollectionChanged event.
                listButton = value;
                RaisePropertyChanged(ControlOptionsClientScope.FreeDatabase(25877));
            }
        }
    }
}

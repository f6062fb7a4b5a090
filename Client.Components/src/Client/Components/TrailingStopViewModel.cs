/*
 * Holds an editable trailing stop value, starting at 100, and derives from it whether saving is
 * enabled and whether an error border shows.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.ClientBase.ViewModel;
using GarsaVik.Client.Common.Localization;
using GarsaVik.Client.ViewModel;
using GarsaVik.Model.Client.Localization;

namespace Client.Components {
    internal sealed class TrailingStopViewModel : ViewModelBase {
        internal const int FontSizeMin = 20;
        private const int FontSizeMax = 9999;

        /// <summary>
        /// Valid range is 20 to 9999 inclusive: 15 disables saving and shows the border, while 100
        /// enables saving and hides it, keeping its layout space.
        /// </summary>
        public bool IsSetCommandEnabled {
            get { return TrailingStop >= FontSizeMin && TrailingStop <= FontSizeMax; }
        }

        public Visibility TrailingStopErrorBorder {
            get { return IsSetCommandEnabled == false ? Visibility.Visible : Visibility.Hidden; }
        }

        public int TrailingStop {
            get {
                return trailingStop;
            }
            // The two derived properties have no setters, so their change notifications are raised
            // here to refresh their bindings.
            set {
                trailingStop = value;
                OnPropertyChanged("TrailingStop");
                OnPropertyChanged("IsSetCommandEnabled");
                OnPropertyChanged("TrailingStopErrorBorder");
            }
        }

        public ICommand SaveCommand {
            get { return saveCommand; }
            set { saveCommand = value; }
        }

        private int trailingStop = 100;

        private ICommand saveCommand;


    }

}

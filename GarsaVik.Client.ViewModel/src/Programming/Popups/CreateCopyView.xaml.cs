/*
 * Code-behind for a dialog that creates a copy. OK leaves the dialog open and puts focus in the
 * name box while the view model reports that the file already exists; otherwise OK closes it with
 * true.
 */
using System.Windows;

namespace GarsaVik.Client.ViewModel.Programming.Popups {
    public partial class CreateCopyView {
        private readonly CreateCopyViewModel _viewModel;

        public CreateCopyView(object dc) : base(dc) {
            _viewModel = dc as CreateCopyViewModel;
            InitializeComponent();
        }

        private void ButtonOkOnClick(object sender, RoutedEventArgs e) {
            if (_viewModel != null && _viewModel.FileExists()) {
                NewNameBox.Focus();
                return;
            }
            Close(true);
        }

        private void ButtonCancelOnClick(object sender, RoutedEventArgs e) {
            Close(false);
        }
    }
}

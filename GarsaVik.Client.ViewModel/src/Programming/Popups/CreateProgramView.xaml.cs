/*
 * Code-behind for a dialog that creates a program. Once the dialog is loaded, focus goes to the
 * text box, and OK and Cancel close it with true and false respectively.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.ViewModel.Programming.Popups {
    public partial class CreateProgramView {
        public CreateProgramView(object dc) : base(dc) {
            InitializeComponent();
            Loaded += CreateProgramView_Loaded;
        }

        private void CreateProgramView_Loaded(object sender, RoutedEventArgs e) {
            _textBox.Focus();
        }

        private void ButtonOkOnClick(object sender, RoutedEventArgs e) {
            Close(true);
        }

        private void ButtonCancelOnClick(object sender, RoutedEventArgs e) {
            Close(false);
        }
    }
}

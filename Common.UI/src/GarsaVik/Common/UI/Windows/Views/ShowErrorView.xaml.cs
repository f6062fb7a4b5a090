/*
 * Backs an error window built over an IShowErrorDto. When a debugger is attached at construction,
 * the DTO's IsRestart flag is cleared. The error-info button shows the DTO's error text in an
 * information message box limited to 1000 units of height, and the OK handler is overridden with
 * an empty body.
 */
using System.Diagnostics;
using System.Windows;
using GarsaVik.Client.LayoutControls.Windows;
using GarsaVik.Common.UI.Windows.Dialogs;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    /// Логика взаимодействия для ShowErrorView.xaml
    /// </summary>
    public partial class ShowErrorView : BaseWindowView
    {
        private readonly IShowErrorDto showErrorDto;

        public ShowErrorView(IShowErrorDto showErrorDto)
            : base(showErrorDto)
        {
            this.showErrorDto = showErrorDto;

            InitializeComponent();

            if (Debugger.IsAttached)
            {
                // Runs after InitializeComponent and changes only the DTO's flag, not the window.
                this.showErrorDto.IsRestart = false;
            }
        }

        private void ErrorInfoClick(object sender, RoutedEventArgs e)
        {
            var dialog = DialogService.OpenMessageBox(showErrorDto.ErrorMessage,
                MessageType.Info, false);
            var dialogWindow = dialog as Window;
            // The height cap is applied only when the returned dialog is a Window; the dialog is
            // shown modally either way.
            if (dialogWindow != null)
            {
                dialogWindow.MaxHeight = 1000.0;
            }
            ((IDialog) dialog).ShowDialog();
        }

        /// <summary>
        /// The empty override replaces the base OK handler, so clicking OK runs no code from this
        /// class.
        /// </summary>
        protected override void ButtonOkOnClick(object sender, RoutedEventArgs e)
        {

        }
    }
}

/*
 * Code-behind for a report-saving progress window. After InitializeComponent creates the named
 * controls, the constructor gives Progress a LoadedCommand. When that command runs,
 * OnProgressLoaded passes CancelBtn with false to a helper and sets BtnCancelText to the OK
 * resource text. CancelButtonOnClick closes the window with true or false depending on the clicked
 * button.
 */
using System.Windows;
using System.Windows.Controls;
using Common.UI;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    ///     Interaction logic for SaveReportProgressView.xaml
    /// </summary>
    internal sealed partial class SaveReportProgressView
    {
        public SaveReportProgressView(object dataContext)
            : base(dataContext)
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the Progress field is assigned there
            // and is null before it.
            Progress.LoadedCommand = new DelegateCommand(OnProgressLoaded, null);
        }

        private void OnProgressLoaded()
        {
            ComponentEditorFunctionType.FreeDatabase(CancelBtn, false);
            PageInfoClientScope.FreeDatabase(BtnCancelText, ResourcesLocalization.Resources.Dialogs_Common_Btn_Ok);
        }

        private void CancelButtonOnClick(object sender, RoutedEventArgs e)
        {
            var button = (Button) sender;
            // The sender is cast to Button, so this handler works only on buttons. The window
            // closes with true when MenuItemStackFunctionType returns false for the button, and
            // with false otherwise.
            if (!MenuItemStackFunctionType.FreeDatabase(button))
                Close(true);
            else
                Close(false);
        }
    }
}

/*
 * Backs a folder selection window around a FileExplorer taken from the control template. In
 * open-file mode the create-subfolder button closes the window with true and OK closes it with
 * false; otherwise create-subfolder asks the explorer to create a folder, reporting failures in an
 * error message box, and OK closes with true. The explorer is disposed when the hosting window
 * closes.
 */
using System;
using System.Windows;
using GarsaVik.Client.LayoutControls.Controls.FileExplorer;
using GarsaVik.Client.LayoutControls.Windows;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Model.Client.Login.Enums;
using NLog;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    /// Логика взаимодействия для SelectFolderView.xaml
    /// </summary>
    internal sealed partial class SelectFolderView : BaseWindowView
    {
        private readonly IFileExplorerMode fileExplorerMode;

        private FileExplorer _fileExplorer;

        public SelectFolderView(IFileExplorerMode fileExplorerMode)
            : base(fileExplorerMode)
        {
            this.fileExplorerMode = fileExplorerMode;

            InitializeComponent();


            // The Closed handler is attached on Loaded because Window.GetWindow finds a hosting
            // window only once the view is in the visual tree; disposal relies on OnApplyTemplate
            // having set _fileExplorer.
            this.Loaded += (sender, args) =>
            {
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Closed +=
                        (o, eventArgs) =>
                        {
                            this._fileExplorer.Dispose();
                        };
                }
            };
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The cast throws if the template part is not a FileExplorer, and yields null if the
            // template has no part by that name.
            this._fileExplorer = (FileExplorer)this.GetTemplateChild("FileExplorer");
        }

        private void CreateSubFolderOnClick(object sender, RoutedEventArgs e)
        {
            // In open-file mode this button acts as the confirming action and closes the window
            // with true instead of creating a folder.
            if (fileExplorerMode.IsOpenFile)
            {
                this.Close(true);
                return;
            }
            try
            {
                this._fileExplorer.CreateSubFolder();
            }
            catch (Exception ex)
            {
                // The failure is logged, then a modal error message box is shown; the window
                // itself stays open.
                Logger.Error(ex.ToString);
                ((IDialog) DialogService.OpenMessageBox(ResourcesLocalization.Resources.Dialogs_SelectFolder_Error,
                    MessageType.Error, false)).ShowDialog();
            }
        }

        protected override void ButtonOkOnClick(object sender, RoutedEventArgs e)
        {
            // In open-file mode OK closes the window with false, the opposite of the
            // create-subfolder button.
            if (fileExplorerMode.IsOpenFile)
            {
                this.Close(false);
                return;
            }

            this.Close(true);
        }
    }
}

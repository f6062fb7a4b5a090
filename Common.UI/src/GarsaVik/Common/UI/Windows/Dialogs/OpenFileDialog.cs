/*
 * Turns the folder picker it inherits into a file picker. The base constructor runs first and
 * enables folder selection, then this constructor also enables file selection and open-file mode
 * and replaces the title. FolderMask and FileMask both write the view model's single FileMask, and
 * a non-empty FolderMask wins, so the result depends on the order in which they are set.
 * IsDisplayArchive is kept locally and mirrored to the view model. The IPopupWindow members and
 * the last region only forward to extension helpers and to these properties.
 */
using System.Windows;
using Common.UI;
using GarsaVik.Client.LayoutControls;
using GarsaVik.ClientAddIns.SmartVersion.Helper;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Models;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Загружает окно для выбора файла (показывает файлы и директории).
    /// </summary>
    internal sealed class OpenFileDialog : OpenFolderDialog, IDialogFileOpen
    {
        private string _fileMask;
        private string _folderMask;
        private bool _isDisplayArchive;
        /// <summary>
        /// Initializes a new instance of the OpenFileDialog class.
        /// Конструктор обоих объектов(файл и папка).
        /// </summary>
        public OpenFileDialog()
        {
            // Both folder and file selection stay enabled, because the base constructor has
            // already set AllowFolderSelect before this line runs.
            ViewModel.AllowFileSelect = true;
            ViewModel.IsOpenFile = true;
            Title = ResourcesLocalization.Resources.Dialogs_OpenFile_Title;
        }

        /// <summary>
        /// Фильтр файла.
        /// </summary>
        public string FolderMask
        {
            get
            {
                return _folderMask;
            }
            set
            {
                _folderMask = value;
                // An empty or null FolderMask is stored but leaves the view model's mask as it
                // was, so clearing it does not bring back a mask built from FileMask.
                if (!string.IsNullOrEmpty(_folderMask))
                {
                    ViewModel.FileMask = _folderMask;
                }
            }
        }

        /// <summary>
        /// Маска файла, применяемая, если фильтр не задан.
        /// </summary>
        public string FileMask
        {
            get
            {
                return _fileMask;
            }
            set
            {
                _fileMask = value;
                // This only applies while FolderMask is empty. If FolderMask is already "a",
                // assigning FileMask stores the value for the getter but does not touch the view
                // model.
                if (string.IsNullOrEmpty(_folderMask))
                {
                    ViewModel.FileMask =
                        MenuItemResolverClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(25480),
                            _fileMask, ControlOptionsClientScope.FreeDatabase(25493));
                }
            }
        }

        /// <summary>
        /// Отображать архивы.
        /// </summary>
        public bool IsDisplayArchive
        {
            get
            {
                return _isDisplayArchive;
            }
            set
            {
                _isDisplayArchive = value;
                ViewModel.IsDisplayArchives = value;
            }
        }

        Window IPopupWindow.Owner
        {
            get { return this.GetOwner(); }
            set { this.SetOwner(value); }
        }
        object IPopupWindow.Content
        {
            get { return this.GetContent(); }
            set { this.SetContent(value); }
        }
        #region Реализация событий и методов интерфейса IPopupWindow
        event System.EventHandler IPopupWindow.Closed
        {
            add { this.AttachClosedHandler(value); }
            remove { this.DetachClosedHandler(value); }
        }
        #endregion

        #region ControlAttributeClientScope: the names its callers use
        /// <summary>
        /// These explicit members reuse the public properties, so writes through the interface get
        /// the same FolderMask precedence and archive mirroring.
        /// </summary>
        string global::Common.UI.ControlAttributeClientScope.GeneratePciture { get { return FolderMask; } set { FolderMask = value; } }
        string global::Common.UI.ControlAttributeClientScope.ClearCommand { get { return FileMask; } set { FileMask = value; } }
        bool global::Common.UI.ControlAttributeClientScope.UnregisterOutline { get { return IsDisplayArchive; } set { IsDisplayArchive = value; } }
        #endregion
    }
}

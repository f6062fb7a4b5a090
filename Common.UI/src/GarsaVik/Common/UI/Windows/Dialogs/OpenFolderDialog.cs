/*
 * Folder picker built on BaseDialog with a SelectFolderViewModel and SelectFolderView. It holds no
 * state of its own, and its selected folder lives only in the view model's SelectedPath.
 * OpenFileDialog derives from it, so this constructor runs before the file-mode settings are
 * applied.
 */
using System;
using System.Windows;
using Common.UI;
using GarsaVik.Client.LayoutControls;
using GarsaVik.ClientAddIns.SmartVersion.Helper;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Загружает окно для выбора директории (не показывает файлы).
    /// </summary>
    internal class OpenFolderDialog : BaseDialog<SelectFolderViewModel, SelectFolderView>, IDialogFolderSelect
    {
        /// <summary>
        /// Initializes a new instance of the OpenFolderDialog class.
        /// Конструктор папки для отображения.
        /// </summary>
        public OpenFolderDialog()
        {
            ViewModel.AllowFolderSelect = true;
            Title = ResourcesLocalization.Resources.Dialogs_SelectFolder_Title;
        }

        /// <summary>
        /// Получает / задает выбранную папку.
        /// </summary>
        public string SelectedFolder
        {
            get
            {
                // Reads straight from the view model, so a path the user picks in the view shows
                // up here.
                return ViewModel.SelectedPath;
            }
            set
            {
                ViewModel.SelectedPath = value;
            }
        }

        /// <summary>
        /// Owner, Content and Closed are forwarded to extension helpers on the dialog rather than
        /// implemented in this class.
        /// </summary>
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

        #region AssemblyHelperClientScope: the names its callers use
        /// <summary>
        /// Another name for SelectedFolder; it reads and writes the same view model path.
        /// </summary>
        public string GenerateBitmap { get { return SelectedFolder; } set { SelectedFolder = value; } }
        #endregion
    }
}

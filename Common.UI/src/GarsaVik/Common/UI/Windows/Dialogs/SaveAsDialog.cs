using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Common.UI;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.ClientAddIns.SmartVersion.Helper;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалоговое окно с выбором папки, ввода имени файла и выпадающим списком для выбора типа файла.
    /// </summary>
    internal sealed class SaveAsDialog : BaseDialog<SaveAsViewModel, SaveAsView>, IDialogFileSave
    {
        /// <summary>
        /// Initializes a new instance of the SaveAsDialog class.
        /// Конструктор.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="fileTypes">Типы файлов.</param>
        /// <param name="fileType">Выбранный тип файла.</param>
        /// <param name="folderSettings">Настройки папки.</param>
        public SaveAsDialog(
            string fileName, List<FileType> fileTypes, FileType fileType, FolderSettings folderSettings)
            : base(fileName, fileTypes, fileType, folderSettings)
        {
            WindowSerializerClientScope.ClearSymbol(this, 537d);

            Title = ResourcesLocalization.Resources.Dialogs_SaveAs_Title;
            // This runs after the base constructor, so this Documents subfolder replaces any
            // folder the base set from folderSettings. To use another folder, set CurrentFolder
            // after construction.
            CurrentFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), GarsaVikParameters.Documents.BaseFolder);
        }

        /// <summary>
        /// Имя файла.
        /// </summary>
        public string FileName
        {
            get
            {
                return ViewModel.FileName;
            }
            set
            {
                ViewModel.FileName = value;
            }
        }


        /// <summary>
        /// Выбранный тип файлов.
        /// </summary>
        public FileType SelectedFileType
        {
            get
            {
                return ViewModel.SelectedFileType;
            }
            set
            {
                ViewModel.SelectedFileType = value;
            }
        }

        /// <summary>
        /// Показывает/скрывает CheckBox.
        /// </summary>
        public bool ShowCheckBox
        {
            get
            {
                return ViewModel.CheckBoxIsVisible;
            }
            set
            {
                ViewModel.CheckBoxIsVisible = value;
            }
        }

        /// <summary>
        /// Показывает/скрывает CheckBoxByCanceledAndExpiredPositions.
        /// </summary>
        public bool ShowCheckBoxByCanceledAndExpiredPositions
        {
            get
            {
                return ViewModel.CanceledAndExpiredPositionsCheckBoxIsVisible;
            }
            set
            {
                ViewModel.CanceledAndExpiredPositionsCheckBoxIsVisible = value;
            }
        }

        /// <summary>
        /// Текущая папка.
        /// </summary>
        public string CurrentFolder
        {
            get
            {
                return ViewModel.Folder;
            }
            set
            {
                ViewModel.Folder = value;
            }
        }

        /// <summary>
        /// Указывает включен ли checkBox.
        /// </summary>
        public bool IsCheckBoxChecked
        {
            get
            {
                return ViewModel.CheckBoxIsChecked;
            }
            set
            {
                ViewModel.CheckBoxIsChecked = value;
            }
        }

        /// <summary>
        /// Включить CheckBox по отменённым и удалённым заявкам.
        /// </summary>
        public bool IsCanceledAndExpiredPositionsCheckBoxChecked
        {
            get
            {
                return ViewModel.CanceledAndExpiredPositionsCheckBoxIsChecked;
            }
            set
            {
                ViewModel.CanceledAndExpiredPositionsCheckBoxIsChecked = value;
            }
        }

        /// <summary>
        /// Путь к файлу, с учетом папки и имени.
        /// </summary>
        public string FullPath
        {
            // Read-only. The view model derives it from the folder and the file name.
            get
            {
                return ViewModel.FullPath;
            }
        }

        /// <summary>
        /// Получает / задает верхнее содержимое.
        /// </summary>
        public object UpperContent
        {
            get { return ViewModel.TopContent; }
            set { ViewModel.TopContent = value; }
        }

        /// <summary>
        /// Получает / устанавливает верхнее сообщение об ошибки.
        /// </summary>
        public string ErrorMessageOnTop
        {
            get { return ViewModel.ErrorMessage; }
            set { ViewModel.ErrorMessage = value; }
        }

        protected override bool PrepareToShow()
        {
            // A missing target folder is created before the dialog is shown, so a default folder that does not exist
            // yet is not an error.
            if (!Directory.Exists(CurrentFolder))
            {
                try
                {
                    // CreateDirectory also creates any missing parent folders.
                    var info = Directory.CreateDirectory(CurrentFolder);
                }
                catch
                {
                    ((IPopupWindow)DialogFactory.CreateMessage(CommonMessage.DirectoryCreateError)).ShowDialog();
                    // Any failure to create the folder shows an error and returns false, so
                    // the dialog is not shown for a folder that does not exist.
                    return false;
                }
            }
            // Reached only when the folder exists or was just created.
            return base.PrepareToShow();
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

        #region EmulatorListClientScope: the names its callers use
        string EmulatorListClientScope.ExitAssembly { get { return FileName; } set { FileName = value; } }
        FileType EmulatorListClientScope.HideAssembly { get { return SelectedFileType; } set { SelectedFileType = value; } }
        bool EmulatorListClientScope.SplitWindow { get { return ShowCheckBox; } set { ShowCheckBox = value; } }
        bool EmulatorListClientScope.ClearAssembly { get { return ShowCheckBoxByCanceledAndExpiredPositions; } set { ShowCheckBoxByCanceledAndExpiredPositions = value; } }
        string EmulatorListClientScope.SelectContext { get { return CurrentFolder; } set { CurrentFolder = value; } }
        bool EmulatorListClientScope.CheckEmulator { get { return IsCheckBoxChecked; } set { IsCheckBoxChecked = value; } }
        bool EmulatorListClientScope.UpdateNode { get { return IsCanceledAndExpiredPositionsCheckBoxChecked; } set { IsCanceledAndExpiredPositionsCheckBoxChecked = value; } }
        string EmulatorListClientScope.NavigateEditor { get { return FullPath; } }
        object EmulatorListClientScope.SplitReference { get { return UpperContent; } set { UpperContent = value; } }
        string EmulatorListClientScope.UpdateClient { get { return ErrorMessageOnTop; } set { ErrorMessageOnTop = value; } }
        #endregion
    }
}

/*
 * Backs a save-as dialog. The FileName and Folder setters validate their values, record or clear
 * an error for that property in a NotifyDataErrorInfoHelper, and report it through ErrorsChanged
 * and a CanApply notice. FullPath joins the folder with the name, the default extension text and
 * the selected file type. ConfirmSave offers an existing target file for overwrite and deletes it
 * on consent; otherwise, when ErrorMessage is set, it tests the folder for write access. The
 * derived SaveAsWhileEditingViewModel skips both checks and lets the save go ahead.
 */
namespace Common.UI
{
    #region Usings

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using DataErrorsChangedEventArgs = System.ComponentModel.DataErrorsChangedEventArgs;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;

    using GarsaVik.Client.LayoutControls;
    using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
    using GarsaVik.Client.LayoutControls.Tools;
    using ResourcesLocalization = GarsaVik.Common.UI.ResourcesLocalization;
    using GarsaVik.Common.UI.Windows.Dialogs;
    using GarsaVik.Common.UI.Windows.Models;
    using GarsaVik.Common.UI.Windows.Views;
    #endregion

    /// <summary>
    /// Save-file dialog model. It validates the name and folder through INotifyDataErrorInfo, and
    /// ConfirmSave decides whether saving may go ahead.
    /// </summary>
    internal class SaveAsViewModel : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        #region Private fields

        private string fileName;
        private string folder;
        private IEnumerable<FileType> fileTypes;
        private bool checkBoxIsVisible;
        private bool checkBoxIsChecked;
        private bool canceledAndExpiredPositionsCheckBoxIsVisible;
        private bool canceledAndExpiredPositionsCheckBoxIsChecked;
        private object topContent;
        /// <summary>
        /// Optional. When present, it supplies the size and write time of the content about to be
        /// saved, for the overwrite dialog.
        /// </summary>
        private ActivityLayoutClientScope fileInfoProvider;
        /// <summary>
        /// Holds the validation errors; GetErrors and HasErrors read from it.
        /// </summary>
        private readonly NotifyDataErrorInfoHelper errorsHelper = new NotifyDataErrorInfoHelper();
        #endregion

        #region The public properties
        /// <summary>
        /// FileName is set through its setter, so a bad initial name is already an error when the
        /// dialog opens. ErrorsChanged has no subscriber yet, so no event is raised. Folder stays
        /// null until it is set.
        /// </summary>
        public SaveAsViewModel(string fileName, IEnumerable<FileType> fileTypes, FileType selectedFileType, ActivityLayoutClientScope fileInfoProvider = null)
        {
            FileName = fileName;
            FileTypes = fileTypes;
            SelectedFileType = selectedFileType;

            this.fileInfoProvider = fileInfoProvider;
        }
        public bool CheckBoxIsChecked
        {
            get { return checkBoxIsChecked; }
            set
            {
                checkBoxIsChecked = value;
                OnPropertyChanged();
            }
        }

        public bool CanceledAndExpiredPositionsCheckBoxIsChecked
        {
            get { return canceledAndExpiredPositionsCheckBoxIsChecked; }
            set
            {
                canceledAndExpiredPositionsCheckBoxIsChecked = value;
                OnPropertyChanged();
            }
        }

        public bool CheckBoxIsVisible
        {
            get { return checkBoxIsVisible; }
            set
            {
                checkBoxIsVisible = value;
                OnPropertyChanged();
            }
        }

        public bool CanceledAndExpiredPositionsCheckBoxIsVisible
        {
            get { return canceledAndExpiredPositionsCheckBoxIsVisible; }
            set
            {
                canceledAndExpiredPositionsCheckBoxIsVisible = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<FileType> FileTypes
        {
            get { return fileTypes; }
            set
            {
                fileTypes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain auto-property: changing it raises no notice, even though FullName and FullPath
        /// depend on it.
        /// </summary>
        public FileType SelectedFileType { get; set; }

        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
                // The value is stored even when it is invalid; validity only decides whether an
                // error is recorded or cleared.
                if (!Validation.IsValidFileName(fileName))
                {
                    errorsHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName(),
                        ResourcesLocalization.Resources.Popups_ValidationError_InvalidName);
                }
                else
                {
                    errorsHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName());
                }
                // OpenQueue gets this property's name from CallerMemberName, so ErrorsChanged
                // names FileName.
                OpenQueue();
                OnPropertyChanged();
            }
        }

        public string Folder
        {
            get { return folder; }
            set
            {
                folder = value;

                if (!Validation.IsValidPath(folder))
                {
                    // Unlike the file-name error, this message is literal key text rather than a
                    // localized resource string.
                    errorsHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName(),
                        "_UI_IncorrectPath");
                }
                else
                {
                    errorsHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName());
                }
                OpenQueue();
                OnPropertyChanged();
            }
        }

        public string ErrorMessage { get; set; }

        public ICommand SelectFolderCommand
        {
            // A new command object is created on each read.
            get { return new DelegateCommand(SelectFolder, null); }
        }

        public string FullPath
        {
            // Path.Combine throws when Folder is null, so FullPath needs a folder. For example,
            // Folder "C:\Out" and FullName "r.xlsx" give "C:\Out\r.xlsx".
            get { return Path.Combine(Folder, FullName); }
        }

        public object TopContent
        {
            get { return topContent; }
            set
            {
                // Reference comparison: setting the same object again raises no notice.
                if (value == topContent) return;
                topContent = value;
                OnPropertyChanged();
            }
        }
        private string FullName
        {
            // The name, the default extension resource text and the selected type's string form
            // are joined as they are, with nothing added between them.
            get { return FileName + ResourcesLocalization.Resources.Dialogs_Common_DefaultExtension + SelectedFileType; }
        }
        #endregion

        private void SelectFolder()
        {
            // The dialog starts at the current folder. Folder is updated, and so revalidated, only
            // when the dialog returns true; null or false leaves it unchanged.
            var dlg = new OpenFolderDialog { GenerateBitmap = Folder };
            var result = dlg.OpenQueue();
            if (result != null && (bool)result)
            {
                Folder = dlg.GenerateBitmap;
            }
        }

        internal virtual bool ConfirmSave()
        {
            // When the target exists, only the overwrite path runs and the folder access test
            // below is skipped.
            if (File.Exists(FullPath))
            {
                var fileInfo = new FileInfo(FullPath);
                ActivityResolverClientScope dialog;
                // With a provider, the dialog can compare the existing file with the new content;
                // without one, it shows only the existing file's name, size and creation time.
                if (fileInfoProvider != null)
                {
                    long length;
                    DateTime lastWriteTimeUtc;
                    // The provider fills in the length and the UTC write time for
                    // SelectedFileType. The dialog shows them next to the existing file's name,
                    // size and date.
                    fileInfoProvider(SelectedFileType, out length, out lastWriteTimeUtc);
                    dialog = new OverwriteConfirmationDialog(fileInfo.Name, FullName, fileInfo.Length, length, fileInfo.CreationTimeUtc, lastWriteTimeUtc);
                }
                else
                {
                    dialog = new OverwriteConfirmationDialog(fileInfo.Name, fileInfo.Length, fileInfo.CreationTimeUtc);
                }
                var overwrite = dialog.OpenQueue();
                if (overwrite != null && (bool)overwrite)
                {
                    try
                    {
                        // Consent counts only once the old file is gone; a failed delete shows an
                        // error message and cancels the save.
                        File.Delete(FullPath);
                    }
                    catch
                    {
                        var message = DialogFactory.CreateMessage(string.Format(ResourcesLocalization.Resources.Dialogs_Common_Messages_DeleteFileError, ResourcesLocalization.Resources.Dialogs_Common_Attention,
                            FullPath), GarsaVik.Model.Client.Login.Enums.MessageType.Error, false);
                        ((ActivityResolverClientScope)message).OpenQueue();
                        return false;
                    }
                    return true;
                }
                return false;
            }
            // The access test runs only when ErrorMessage is set. Its text is also the format for
            // the warning, with the attention caption as argument 0 and the folder as argument 1.
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                try
                {
                    // The folder is created if needed, then a test file is opened with
                    // DeleteOnClose so it is removed on disposal. A failure in either step shows
                    // the warning and cancels the save.
                    if (!Directory.Exists(Folder))
                        Directory.CreateDirectory(Folder);
                    using (File.Create(Path.Combine(Folder, ".iprodocFolderTestAccess"), 1, FileOptions.DeleteOnClose))
                    {
                    }
                }
                catch
                {
                    var message = DialogFactory.CreateMessage(string.Format(ErrorMessage, ResourcesLocalization.Resources.Dialogs_Common_Attention, Folder), GarsaVik.Model.Client.Login.Enums.MessageType.Warning, false);
                    ((ActivityResolverClientScope)message).OpenQueue();
                    return false;
                }
            }
            // Reached when no file was in the way and the access test passed or was not requested.
            return true;
        }

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        
        [NotifyPropertyChangedInvocator]
        void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion


        #region INotifyDataErrorInfo based properties

        public IEnumerable GetErrors(string propertyName)
        {
            return errorsHelper.GetErrors(propertyName);
        }

        public bool HasErrors
        {
            get { return errorsHelper.HasErrors; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        /// <summary>
        /// Raises ErrorsChanged for the calling property and then a notice named CanApply; with no
        /// ErrorsChanged subscriber, neither is raised.
        /// </summary>
        public void OpenQueue([CallerMemberName] string propertyName = null)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
                OnPropertyChanged("CanApply");
            }
        }
        #endregion
    }

    /// <summary>
    /// Модель для диалога сохранения файла (при редактировании, без вопроса о перезаписи)
    /// </summary>
    internal sealed class SaveAsWhileEditingViewModel : SaveAsViewModel
    {
        /// <summary>
        /// Passes null as the provider. The base constructor has already set the three properties,
        /// and assigning them again reruns the file-name validation and notices.
        /// </summary>
        public SaveAsWhileEditingViewModel(string fileName, IEnumerable<FileType> fileTypes, FileType selectedFileType)
            : base(fileName, fileTypes, selectedFileType, null)
        {
            FileName = fileName;
            FileTypes = fileTypes;
            SelectedFileType = selectedFileType;
        }

        /// <summary>
        /// No overwrite prompt and no folder access test: saving always goes ahead.
        /// </summary>
        internal override bool ConfirmSave()
        {
            return true;
        }
    }
}

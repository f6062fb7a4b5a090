using System;
using System.Windows;
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалоговое окно с информацией о сравнении двух файлов.
    /// </summary>
    internal sealed class OverwriteConfirmationDialog : BaseDialog<BaseInfoViewModel, BaseInfoView>
    {
        /// <summary>
        /// Shared setup for both public constructors: warning type, a Replace OK button, and an
        /// enabled Cancel so the user can decline the overwrite.
        /// </summary>
        private OverwriteConfirmationDialog()
        {
            Title = ResourcesLocalization.Resources.Dialogs_Common_Title_Warning;
            ViewModel.Type = MessageType.Warning;
            ViewModel.OkBtnText = ResourcesLocalization.Resources.Dialogs_Common_Btn_Replace;
            ViewModel.CancelBtnIsEnabled = true;
        }

        /// <summary>
        /// Initializes a new instance of the OverwriteConfirmationDialog class.
        /// Конструктор с информацией по обоим файлам.
        /// </summary>
        /// <param name="oldFileName">Имя старого файла.</param>
        /// <param name="newFileName">Имя нового файла.</param>
        /// <param name="oldFileSize">Размер старого файла.</param>
        /// <param name="newFileSize">Размер нового файла.</param>
        /// <param name="oldFileDate">Дата создания старого файла.</param>
        /// <param name="newFileDate">Дата создания нового файла.</param>
        public OverwriteConfirmationDialog(string oldFileName, string newFileName, long oldFileSize, long newFileSize, DateTime oldFileDate, DateTime newFileDate)
            : this()
        {
            // Both flags are true, so the view shows the new file's name and details. The details
            // still hide when newFileSize is 0.
            ViewModel.Content = new OverwriteConfirmationView(
                new FileComparisonInfo(
                    oldFileName, newFileName, oldFileSize, newFileSize, oldFileDate, newFileDate, true, true));
        }

        /// <summary>
        /// Initializes a new instance of the OverwriteConfirmationDialog class.
        /// Конструктор с минимальной информацией по старому файлу.
        /// </summary>
        /// <param name="oldFileName">Информация о старом файле. </param>
        /// <param name="oldFileSize">Размер старого файла.</param>
        /// <param name="oldFileDate">Дата создания.</param>
        public OverwriteConfirmationDialog(string oldFileName, long oldFileSize, DateTime oldFileDate)
            : this()
        {
            // Only the old file is known. There is no new name, the size is 0, the date is
            // default, and both flags are false, so the new-file part stays hidden.
            ViewModel.Content = new OverwriteConfirmationView(
                new FileComparisonInfo(oldFileName, null, oldFileSize, 0, oldFileDate, default(DateTime), false, false));
        }
    }
}

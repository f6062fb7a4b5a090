using System;
using System.Drawing.Text;
using GarsaVik.Common.UI.Windows.Dialogs;

namespace Common.UI
{
    /// <summary>
    /// Builds file-system dialogs. Each method returns a new instance that is not yet shown, and
    /// the caller shows it.
    /// </summary>
    public static class FileDialogFactory
    {
        /// <summary>
        /// Диалоговое окно выбора папки.
        /// </summary>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogFolderSelect CreateOpenFolder()
        {
            return new OpenFolderDialog();
        }

        /// <summary>
        /// Диалоговое окно выбора файла.
        /// </summary>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogFileOpen CreateOpenFile()
        {
            return new OpenFileDialog();
        }

        /// <summary>
        /// Метод строит диалоговое окно подтверждения перезаписи файла.
        /// </summary>
        /// <param name="oldFileName">Имя старого файла.</param>
        /// <param name="newFileName">Имя нового файла.</param>
        /// <param name="oldFileSize">Размер старого файла.</param>
        /// <param name="newFileSize">Размер нового файла.</param>
        /// <param name="oldFileDate">Дата создания старого файла.</param>
        /// <param name="newFileDate">Дата создания нового файла.</param>
        /// <returns>OverwriteConfirmationDialog с информацией о сравнении двух файлов.</returns>
        public static IPopupWindow CreateOverwriteConfirmation(
            string oldFileName, string newFileName, long oldFileSize, long newFileSize, DateTime oldFileDate, DateTime newFileDate)
        {
            // Full comparison. The new file's name and details are shown, except that details hide
            // when newFileSize is 0.
            return new OverwriteConfirmationDialog(oldFileName, newFileName, oldFileSize, newFileSize, oldFileDate, newFileDate);
        }

        /// <summary>
        /// Метод строит диалоговое окно подтверждения перезаписи файла.
        /// </summary>
        /// <param name="oldFileName">Имя старого файла.</param>
        /// <param name="fileSize">Размер старого файла.</param>
        /// <param name="fileDate">Дата создания старого файла.</param>
        /// <returns>OverwriteConfirmationDialog с информацией о старом файле.</returns>
        public static IPopupWindow CreateOverwriteConfirmation(
            string oldFileName, long fileSize, DateTime fileDate)
        {
            // Old-file-only variant. The dialog hides the new file's name and details.
            return new OverwriteConfirmationDialog(oldFileName, fileSize, fileDate);
        }
    }
}

using System;
using GarsaVik.Common.UI.Windows.Models;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Получение размера и даты создания файла
    /// </summary>
    public delegate void FileInfoProvider(FileType fileType, out long fileSize, out DateTime fileCreationDate);
}

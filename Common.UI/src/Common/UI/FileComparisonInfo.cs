using System;

namespace Common.UI
{
    /// <summary>
    /// Файлы при сравнении.
    /// </summary>
    internal sealed class FileComparisonInfo
    {
        /// <summary>
        /// All values are fixed at construction, and the setters are private.
        /// </summary>
        public FileComparisonInfo(string oldFileName, string newFileName, long oldFileSize, long newFileSize, DateTime oldFileDate, DateTime newFileDate, bool isNewFileNameInfoEnabled, bool isNewFileDetailsVisible)
        {
            NewFileDate = newFileDate;
            OldFileDate = oldFileDate;
            NewFileSize = newFileSize;
            OldFileSize = oldFileSize;
            OldFileName = oldFileName;
            NewFileName = newFileName;
            IsNewFileNameInfoEnabled = isNewFileNameInfoEnabled;
            // Details show only if the caller asks for them and newFileSize is nonzero. For
            // example, (true, 0) gives false and (true, 1024) gives true, so an empty new file
            // shows no details.
            IsNewFileDetailsVisible = isNewFileDetailsVisible && !(newFileSize == 0);
        }

        /// <summary>
        /// Get/set the name of the old file.
        /// </summary>
        public string OldFileName { get; private set; }

        /// <summary>
        /// Get/set the name of the new file.
        /// </summary>
        public string NewFileName { get; private set; }

        /// <summary>
        /// Get/set the size of the old file.
        /// </summary>
        public long OldFileSize { get; private set; }

        /// <summary>
        /// Get/set the size of the new file.
        /// </summary>
        public long NewFileSize { get; private set; }

        /// <summary>
        /// Get/set the date of the old file.
        /// </summary>
        public DateTime OldFileDate { get; private set; }

        /// <summary>
        /// Get/set the date of the new file.
        /// </summary>
        public DateTime NewFileDate { get; private set; }

        /// <summary>
        /// Get/set the IsNewFileNameInfoEnabled.
        /// </summary>
        public bool IsNewFileNameInfoEnabled { get; private set; }

        /// <summary>
        /// Get/set the IsNewFileDetailsVisible.
        /// </summary>
        public bool IsNewFileDetailsVisible { get; private set; }
    }
}  

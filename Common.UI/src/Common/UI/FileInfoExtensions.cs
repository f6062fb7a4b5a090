using System;
using System.IO;

namespace Common.UI
{
    /// <summary>
    /// What the overwrite confirmation shows of a file.
    /// </summary>
    internal static class FileInfoExtensions
    {
        public static string GetFileName(this FileInfo file)
        {
            return file.Name;
        }

        public static long GetFileSize(this FileInfo file)
        {
            return file.Length;
        }

        public static DateTime GetFileCreateDateTime(this FileInfo file)
        {
            return file.CreationTimeUtc;
        }
    }
}

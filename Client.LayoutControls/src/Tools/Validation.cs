using System;
using System.IO;

namespace GarsaVik.Client.LayoutControls.Tools
{
    /// <summary>
    /// Checks on names and paths that the folder browser edits.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// A folder name is valid when it is not blank, has no invalid file-name character and does
        /// not end with a dot or a space.
        /// </summary>
        public static bool IsValidDirectoryName(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                   && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                   && !name.EndsWith(".") && !name.EndsWith(" ");
        }

        /// <summary>
        /// A file name is valid when it is not blank and has no invalid file-name character.
        /// </summary>
        public static bool IsValidFileName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// A path is valid when it is not blank, has no invalid path character and is rooted.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.IsPathRooted(path);
        }

        /// <summary>
        /// Compares two paths as the file system does: full paths, case-insensitively, without
        /// trailing separators.
        /// </summary>
        public static bool IsPathEquals(string path1, string path2)
        {
            if (path1 == null || path2 == null)
                return path1 == path2;
            return string.Equals(Normalize(path1), Normalize(path2), StringComparison.OrdinalIgnoreCase);
        }

        private static string Normalize(string path)
        {
            var full = Path.GetFullPath(path);
            return full.Length > Path.GetPathRoot(full).Length ? full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : full;
        }
    }
}

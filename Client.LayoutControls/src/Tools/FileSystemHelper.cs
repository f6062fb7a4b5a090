using System;
using System.IO;
using System.Linq;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class FileSystemHelper
    {
        #region public member

        /// <summary>
        /// Copy files from one folder to another recursively (not Async)
        /// </summary>
        /// <param name="sourceDirName">path to source folder</param>
        /// <param name="destDirName">path to destination folder</param>
        /// <param name="copySubDirs">if True: copy with sub folders; if False: only Files (are not recursive)</param>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Existing destination files are never overwritten: CopyTo with false throws
            // IOException on the first name clash, leaving the files already copied in place.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: "+ sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                // CreateDirectory also creates missing parent folders, so a nested destination
                // path works.
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // Deeper levels always get copySubDirs true, so the flag only matters for the
                    // top call.
                    DirectoryCopy(subdir.FullName, temppath, true);
                }
            }
        }

        /// <summary>
        /// Get a free foldername
        /// </summary>
        /// <param name="sourceDirName">the path to the folder to check</param>
        /// <returns>foldername (maybe the original one if name is unused or a renamed one)</returns>
        public static string GetFreeFolderName(this string sourceDirName)
        {
            // "Report" becomes "Report(1)", or "Report(2)" if that is also taken. The name is only
            // checked and is not reserved.
            if (Directory.Exists(sourceDirName) == true)
                return NextFreeFolderName(sourceDirName, 1);

            return sourceDirName;
        }

        public static string GetFreeFileName(this string sourceFileName)
        {
            // "data.txt" becomes "data(1).txt"; the counter goes before the extension.
            if (File.Exists(sourceFileName))
                return NextFreeFileName(sourceFileName, 1);
            
            return sourceFileName;
        }

        /// <summary>
        /// Calculates the size of a directory.
        /// </summary>
        /// <param name="dInfo">The d info.</param>
        /// <param name="includeSubDir">if set to <c>true</c> [include sub dir].</param>
        /// <returns></returns>
        public static long DirectorySize(this DirectoryInfo dInfo, bool includeSubDir = true)
        {
            // Enumerate all the files
            long totalSize = (from fi in dInfo.EnumerateFiles()
                              select fi.Length).Sum();

            // If they are enumerating subdirectories
            //  Loop through them
            if (includeSubDir)
            {
                // Sizes are file lengths in bytes, and an empty tree gives 0. Subfolders are
                // always summed in full, so includeSubDir only limits the top level.
                totalSize += (from di in dInfo.EnumerateDirectories()
                              select DirectorySize(di, true)).Sum();
            }

            return totalSize;
        }

        /// <summary>
        /// Directory have child
        /// </summary>
        /// <param name="sourceDirName">directory path</param>
        /// <param name="type">what type of file system entity should be candidates for the check</param>
        /// <param name="allowHidden">whether hidden file system entities should be count as child</param>
        /// <returns>True if 1 file system entity is existing</returns>
        public static bool DirectoryHasChild(this string sourceDirName, Entity type = Entity.Both, bool allowHidden = false)
        {
            // Only entries of the given type count, and hidden entries count only when allowHidden
            // is true. Files are wrapped in DirectoryInfo too, since only Attributes is read. A
            // missing folder throws from GetFileSystemEntries.
            return
                (type == Entity.File ? Directory.GetFiles(sourceDirName)
                 : type == Entity.Folder ? Directory.GetDirectories(sourceDirName)
                 : Directory.GetFileSystemEntries(sourceDirName))
                         .Select(itemPath => new DirectoryInfo(itemPath))
                         .Any(d => (allowHidden || ((d.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)));
        }

        #endregion public member


        #region private member

        /// <summary>
        /// The type param for DirectoryHasChild Extension method
        /// </summary>
        public enum Entity
        {
            File,
            Folder,
            Both
        }

        /// <summary>
        /// Recursive method to get a free foldername
        /// Helper to GetFreeFolderName
        /// </summary>
        /// <param name="folderName">the path to the folder to check</param>
        /// <param name="count">should be 1 when called the first time</param>
        /// <returns>renamed foldername that is unused</returns>
        private static string NextFreeFolderName(string folderName, int count)
        {
            // The counter is appended to the full path without a space, e.g. "Backup(3)".
            string modFolderName = (folderName + "(" + count + ")");
            // One recursion level per name already taken.
            if (Directory.Exists(modFolderName))
                return NextFreeFolderName(folderName, count+1);

            return modFolderName;
        }

        /// <summary>
        /// Recursive method to get a free filename
        /// Helper to GetFreeFileName
        /// </summary>
        /// <param name="fileName">the path to the file to check</param>
        /// <param name="count">should be 1 when called the first time</param>
        /// <returns>renamed filename that is unused</returns>
        private static string NextFreeFileName(string fileName, int count)
        {
            string dir = Path.GetDirectoryName(fileName);
            string modDir = (Path.GetFileNameWithoutExtension(fileName) + "(" + count + ")");
            string ext = Path.GetExtension(fileName);

            // Path.GetDirectoryName gives null for a root path; then the bare name is used.
            if (dir != null)
                modDir = Path.Combine(dir, modDir);
            // GetExtension gives an empty string for a name without extension, so nothing is
            // appended.
            if (ext != null)
                modDir = modDir + ext;

            if (File.Exists(modDir))
                return NextFreeFileName(fileName, count+1);

            return modDir;
        }
        #endregion
    }

}

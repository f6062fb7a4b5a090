/*
 * Provides file-system and process helpers for the setup code, used for instance by the archive
 * builders. Copy, move and delete operations clear the read-only attribute first, because the
 * framework calls fail on read-only targets. Attribute changes can cover a whole folder tree.
 * RunProcess starts an external tool without a window and captures one of its output streams.
 * BinaryCompare checks two files byte by byte, loading small files into memory and streaming large
 * ones.
 */
using System;
using System.Resources;
using System.IO;
using System.Diagnostics;

namespace GarsaVik.Setup.Core
{
    public class FileHelper
    {
        /// <summary>
        /// Bound to FileHelper, so keys such as ProcessError resolve under this type's full name.
        /// </summary>
        private static readonly ResManager _res = new ResManager(typeof(FileHelper));

        /// <summary>
        /// A size in bytes. Files shorter than this are compared in memory; files of this size or
        /// more are streamed.
        /// </summary>
        private const int _thresholdSize = 1000000;

        /// <summary>
        /// Read-only is cleared only when an existing target is to be overwritten, since File.Copy
        /// cannot overwrite a read-only file. A missing target folder is created first. With
        /// overwrite false and an existing target, File.Copy throws.
        /// </summary>
        public static void CopyFile(string sourceFile, string destFile, bool overwrite)
        {
            if (File.Exists(destFile))
            {
                if (overwrite)
                    SetReadOnlyFile(destFile, false);
            }
            else
            {
                if (!Directory.Exists(Path.GetDirectoryName(destFile)))
                    Directory.CreateDirectory(Path.GetDirectoryName(destFile));
            }
            File.Copy(sourceFile, destFile, overwrite);
        }

        /// <summary>
        /// The target is deleted first because File.Move throws when the destination already
        /// exists. Clearing read-only on the source keeps the moved file writable and deletable
        /// later.
        /// </summary>
        public static void MoveFile(string sourceFile, string destFile)
        {
            SetReadOnlyFile(sourceFile, false);
            DeleteFile(destFile);
            File.Move(sourceFile, destFile);
        }

        /// <summary>
        /// Удаление файла, с возможностью очистки полей атрибутов файла.
        /// </summary>
        /// <param name="sourceFile">Путь к файлу.</param>
        public static void DeleteFile(string sourceFile)
        {
            if (!File.Exists(sourceFile))
                return;
            FileInfo fileInfo = new FileInfo(sourceFile);
            // Resetting attributes to Normal removes read-only, which File.Delete would otherwise
            // refuse.
            fileInfo.Attributes = FileAttributes.Normal;
            File.Delete(sourceFile);
        }

        /// <summary>
        /// A missing file is ignored silently rather than raising an error.
        /// </summary>
        public static void SetReadOnlyFile(string filePath, bool isReadOnly)
        {
            if (!File.Exists(filePath))
                return;

            FileInfo fileInfo = new FileInfo(filePath);
            SetReadOnlyFile(fileInfo, isReadOnly);
        }

        /// <summary>
        /// Only the ReadOnly bit changes; other flags stay as they are. For example,
        /// Hidden|ReadOnly cleared becomes Hidden.
        /// </summary>
        public static void SetReadOnlyFile(FileInfo fileInfo, bool isReadOnly)
        {
            if (isReadOnly)
                fileInfo.Attributes |= FileAttributes.ReadOnly;
            else
                fileInfo.Attributes &= ~FileAttributes.ReadOnly;
        }

        public static void SetReadOnlyFolder(string dirPath, bool isReadOnly, bool recursive = true)
        {
            if (!Directory.Exists(dirPath))
                return;
            DirectoryInfo directoryInfo = new DirectoryInfo(dirPath);
            SetReadOnlyFolder(directoryInfo, isReadOnly, recursive);
        }

        /// <summary>
        /// Applies the flag to the folder itself and its direct files, then, when recursive, to
        /// each subfolder at every depth. A null argument does nothing.
        /// </summary>
        public static void SetReadOnlyFolder(DirectoryInfo directoryInfo, bool isReadOnly, bool recursive = true)
        {
            if (directoryInfo != null)
            {
                if (isReadOnly)
                {
                    directoryInfo.Attributes |= FileAttributes.ReadOnly;
                }
                else
                {
                    directoryInfo.Attributes &= ~FileAttributes.ReadOnly;
                }
                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    SetReadOnlyFile(fileInfo, isReadOnly);
                }
                if (recursive)
                {
                    foreach (DirectoryInfo dInfo in directoryInfo.GetDirectories())
                    {
                        SetReadOnlyFolder(dInfo, isReadOnly, true);
                    }
                }
            }
        }

        /// <summary>
        /// Создание временной директории с уникальным именем, вида: BaseName + Timestamp
        /// </summary>
        /// <param name="baseName">База имени создаваемой директории</param>
        /// <returns>Полный путь созданной директории</returns>
        public static string CreateTempFolder(string baseName)
        {
            // The name has one-second resolution, e.g. Pkg_yyyyMMdd_HHmmss in UTC. Two calls
            // within the same second yield the same path, and CreateDirectory does not fail on an
            // existing folder.
            string retVal = Path.Combine(System.IO.Path.GetTempPath(), baseName + "_" + DateTime.UtcNow.ToString("yyyyMMdd_HHmmss"));

            Directory.CreateDirectory(retVal);
            return retVal;
        }

        /// <summary>
        /// Удаление директории, с возможностью очистки полей атрибутов файла внутри директории.
        /// </summary>
        /// <param name="folderPath">Путь к директории.</param>
        public static void DeleteFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
                return;
            // The whole tree is made writable first, because a recursive Directory.Delete stops at
            // read-only files.
            SetReadOnlyFolder(folderPath, false);
            Directory.Delete(folderPath, true);
        }

        /// <summary>
        /// Turns a nonzero exit code into an exception. The message uses the captured
        /// standard-error text, or the bare exit code when that text is empty.
        /// </summary>
        public static void RunProcess(string execFilePath, string cmdArgs)
        {
            string errorDetails;

            int exitCode = RunProcess(execFilePath, cmdArgs, false, out errorDetails);

            if (exitCode != 0)
                throw new Exception(_res.GetString("ProcessError", execFilePath,
                    string.IsNullOrEmpty(errorDetails) ? exitCode.ToString() : errorDetails));
        }

        public static int RunProcess(string execFilePath, string cmdArgs, out string errorDetails)
        {
            return RunProcess(execFilePath, cmdArgs, false, out errorDetails);
        }

        public static int RunProcess(string execFilePath, string cmdArgs, bool readOutput, out string processDetails)
        {
            ProcessStartInfo psi = new ProcessStartInfo(execFilePath, cmdArgs);
            // Only one stream is redirected: standard output when readOutput is set, standard
            // error otherwise. The result holds that stream's text.
            if (readOutput)
                psi.RedirectStandardOutput = true;
            else
                psi.RedirectStandardError = true;

            // UseShellExecute must be false for stream redirection to work.
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;

            Process proc = Process.Start(psi);
            // The stream is read to its end before WaitForExit. A child that fills the pipe buffer
            // would otherwise block, and both processes would wait forever.
            if (readOutput)
                processDetails = proc.StandardOutput.ReadToEnd();
            else
                processDetails = proc.StandardError.ReadToEnd();

            proc.WaitForExit();

            // The exit code is read before Close, which releases the process handle it depends on.
            int exitCode = proc.ExitCode;

            proc.Close();

            return exitCode;
        }

        /// <summary>
        /// Missing files make FileInfo.Length throw. Files of unequal length return false at once.
        /// For example, two files of 500,000 bytes each take the in-memory path.
        /// </summary>
        public static bool BinaryCompare(string file1, string file2)
        {
            FileInfo fileInfo1 = new FileInfo(file1);
            FileInfo fileInfo2 = new FileInfo(file2);

            if (fileInfo1.Length != fileInfo2.Length)
                return false;

            if (fileInfo1.Length < _thresholdSize)
            {
                byte[] bytes1 = File.ReadAllBytes(file1);
                byte[] bytes2 = File.ReadAllBytes(file2);

                for (int i = 0; i < bytes1.Length; i++)
                {
                    if (bytes1[i] != bytes2[i])
                        return false;
                }
                return true;
            }

            FileStream fs1 = null;
            FileStream fs2 = null;
            try
            {
                fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read);
                fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read);

                // The lengths are already equal, so the end of the first file also marks the end
                // of the second. Only the first file's -1 needs checking.
                for (;;)
                {
                    // Read one byte from each file.
                    int byteFile1 = fs1.ReadByte();
                    if (byteFile1 == -1)
                        break;

                    int byteFile2 = fs2.ReadByte();
                    if (byteFile1 != byteFile2)
                        return false;
                }

                return true;
            }
            finally
            {
                // Both streams are closed on every exit path, including an early mismatch return.
                if (fs1 != null)
                    fs1.Close();
                if (fs2 != null)
                    fs2.Close();
            }
        }
    }
}

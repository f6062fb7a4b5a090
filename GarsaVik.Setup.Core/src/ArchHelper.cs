/*
 * Builds a self-extracting RAR archive of a folder by running the RAR command-line archiver as a
 * child process. The archiver is looked up in the given folder, while the SFX module file is
 * looked up next to the running executable. A temporary text file carries the SFX comment (title
 * and program to launch after extraction) and is passed to RAR, then deleted once the process
 * returns.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace GarsaVik.Setup.Core
{
    public class ArchHelper
    {
        #region Constants
        private const string RarFileName = "Rar.exe";
        #endregion

        /// <summary>
        /// Throws when either Rar.exe or the SFX module is missing, or when RAR exits with a
        /// nonzero code; the message then carries RAR's standard-error text.
        /// </summary>
        public static void CreateArchive(string rarFolder, string sourceFolder, string archFile, string archCaption, string startupProgram, bool isCompress, string pluginFileName)
        {
            string rarFile = Path.Combine(rarFolder, RarFileName);
            if (!File.Exists(rarFile))
                throw new Exception(string.Format("Can't locate RAR archiver at '{0}' location!", rarFile));

            // The plugin path is resolved against the host executable's folder, not against
            // rarFolder or the working directory.
            FileInfo currentProcessInfo = new FileInfo(Process.GetCurrentProcess().MainModule.FileName);
            string appPath = currentProcessInfo.Directory.FullName;
            Console.WriteLine("Current process directory: {0}", appPath);

            string pluginFilePath = Path.Combine(appPath, pluginFileName);
            Console.WriteLine("Plugin file name: {0}", pluginFilePath);
            if (!File.Exists(pluginFilePath))
                throw new Exception(string.Format("For creating SFX archive special file must present at '{0}'!", pluginFilePath));


            string zipArgsFilePath = Path.GetTempFileName();
            // These lines use RAR's SFX comment commands: TempMode extracts to a temporary folder,
            // Title sets the window caption, and Setup names the program run after extraction.
            File.WriteAllText(zipArgsFilePath, string.Format("TempMode\r\nTitle={0}\r\nSetup={1}", archCaption, startupProgram));

            // Any archive left from an earlier run is removed first, so RAR's add command creates
            // a new file rather than adding to an old one.
            FileHelper.DeleteFile(archFile);

            // Switches: -r recurses, -ep1 drops the source folder itself from stored paths, -m0
            // stores without compression, -sfx uses the module, -z loads the comment file. For
            // example, with isCompress false the arguments are: a -r -ep1 -m0 -sfx"<plugin>"
            // -z"<tmp>" "<archFile>" "<sourceFolder>\*".
            string cmdArgs = string.Format("a -r -ep1 {4}-sfx\"{0}\" -z\"{1}\" \"{2}\" \"{3}\\*\"", pluginFilePath, zipArgsFilePath, archFile, sourceFolder, isCompress ? "" : "-m0 ");
            Console.WriteLine("cmdArgs: {0}", cmdArgs);
            string errorDetails;
            int exitCode = FileHelper.RunProcess(rarFile, cmdArgs, out errorDetails);

            // The comment file is deleted before the exit code is checked, so it is removed on
            // failure as well as on success.
            FileHelper.DeleteFile(zipArgsFilePath);

            if (exitCode != 0)
            {
                throw new Exception(string.Format("RAR archiver reported error (code = {0}): {1}", exitCode, errorDetails));
            }
        }
    }
}

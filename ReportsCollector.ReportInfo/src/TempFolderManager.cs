/*
 * Keeps a working folder under the user's temp path: Zipper calls CreateTempFolder when its source
 * folder is missing, and Serializer builds the same path on its own to write files there. Both
 * methods log failures instead of throwing, so callers cannot tell from the call whether the
 * folder exists afterwards.
 */
using System;
using System.IO;
using NLog;

using Directory = System.IO.Directory;

namespace ReportsCollector.ReportInfo
{
    public class TempFolderManager
    {
        static readonly Logger Log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Path to temp directory
        /// </summary>
        internal static readonly string Path = System.IO.Path.GetTempPath() + string.Format("\\{0}", "melvaViaTemp");

        /// <summary>
        /// Creates temp directory
        /// </summary>
        public static void CreateTempFolder()
        {

            try
            {
                // Acts only when the folder is absent, so an existing folder and its contents are
                // kept.
                if (!Directory.Exists(Path))
                {
                    RemoveTempFolder(); // remove if the same folder was earlier created 
                    Directory.CreateDirectory(Path);
                    Log.Info("Temple folder created");
                }

            }
            catch (Exception e)
            {
                Log.ErrorException("TempFolderManager CreateTempFolder()" + e.Message,  e);

            }
        }
        /// <summary>
        /// Removes temp directory
        /// </summary>
         public static void RemoveTempFolder()
         {
             try
             {
                if (Directory.Exists(Path))
                {
                    // The delete is recursive and removes every file written there.
                    Directory.Delete(Path,true);
                    Log.Info("Temple folder removed");
                }
             }
            catch (Exception e)
            {
                Log.ErrorException("TempFolderManager RemoveTempFolder()" + e.Message, e);
            }
        }
    }
}

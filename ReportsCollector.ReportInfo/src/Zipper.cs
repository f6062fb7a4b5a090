using System;
using System.IO;
using Ionic.Zip;
using NLog;

namespace ReportsCollector.ReportInfo
{
    public class Zipper:IZipper
    {
        static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Create zip with data about computer ( metadata + folder with data)
        /// </summary>
        /// <param name="folderToZip">Folder with data to zip</param>
        /// <param name="output">Path to save the zip</param>
        public void CreateZip(string folderToZip, string output)
        {
            // Every file under folderToZip goes into the archive; existing files at output are
            // replaced by Save.
            var zip = new ZipFile();

            //check directory
            if (!Directory.Exists(folderToZip))
            {
                // Creates the shared temp folder, which is not necessarily folderToZip; a
                // different missing path still leads to the DirectoryNotFoundException branch.
                TempFolderManager.CreateTempFolder();
            }


            try
            {
                //Add directory to zip
                zip.AddDirectory(folderToZip);
                //Save zip to output path
                zip.Save(output);
            }
            catch (DirectoryNotFoundException)
            {

                Log.Error("Directory not found to path  " + folderToZip);
            }
            catch (Exception)
            {
                // Failures are only logged, so callers cannot tell whether the archive at output
                // exists.
                Log.Error("Some one error in with the archival  ");              
            }
        }
    }
}

/*
 * Uses DotNetZip (Ionic.Zip) to pack a folder into a zip archive whose comment records a product
 * version, to read that version back, and to extract an archive. The archive is built in a
 * temporary folder and copied to the output folder, which replaces any earlier copy. The comment
 * format "ProductVersion:<version>" is shared by writer and reader through one constant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace GarsaVik.Setup.Core
{
    public class ZipHelper
    {
        private const string VersionInfoKey = "ProductVersion:";
        
        /// <summary>
        /// Create archive with all files and directories from folder.
        /// </summary>
        /// <param name="path">Input path folder</param>
        /// <param name="arhName">Output arch name</param>
        /// <param name="pathTmp">Temp path files</param>
        /// <param name="pathOutput">Output path archive</param>
        /// <param name="versionInfo">Product version information</param>
        public static void ZipAllPath(string path, string arhName, string pathTmp, string pathOutput, string versionInfo)
        {
			string tmpZipFile = Path.Combine(pathTmp, arhName);
            string outputZipFile = Path.Combine(pathOutput, arhName);

            FileHelper.DeleteFile(tmpZipFile);
            FileHelper.DeleteFile(outputZipFile);

            // In DotNetZip, -1 turns off parallel deflate, so entries are compressed on one
            // thread.
            ZipFile zip = new ZipFile(tmpZipFile)
            {
                ParallelDeflateThreshold = -1
            };
            zip.AddDirectory(path);
            // For example, versionInfo "1.2.3" is stored as the comment "ProductVersion:1.2.3".
            zip.Comment = string.Format("{0}{1}", VersionInfoKey, versionInfo);

            zip.Save();
            FileHelper.DeleteFile(Path.Combine(pathOutput, arhName));
            File.Copy(tmpZipFile, Path.Combine(pathOutput, arhName));
            FileHelper.DeleteFile(tmpZipFile);
        }

        /// <summary>
        /// Returns an empty string when the comment is empty, lacks the key, or when opening the
        /// archive throws for any reason.
        /// </summary>
        public static string GetZipVersionInfoFromComment(string zipFileName)
        {
            try
            {
                string retVal = string.Empty;
                using (ZipFile zip = new ZipFile(zipFileName))
                {
                    string comment = zip.Comment;
                    if (!string.IsNullOrEmpty(comment) && comment.IndexOf(VersionInfoKey) >= 0)
                    {
                        // Only the key itself is removed, and any text around it is kept.
                        // "ProductVersion:1.2.3" gives "1.2.3", while "x ProductVersion:1.2" gives
                        // "x 1.2".
                        retVal = zip.Comment.Remove(comment.IndexOf(VersionInfoKey), VersionInfoKey.Length);
                    }
                    return retVal;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Extract all contain from zip file to destination path
        /// </summary>
        /// <param name="pathZip">Path to zip archive</param>
        /// <param name="destinationPath">Destination unzip path</param>
        /// <return>Result operation</return>
        public static bool UnZipAll(string pathZip, string destinationPath)
        {
            try
            {
                if (File.Exists(pathZip))
                {
                    using (ZipFile zip = new ZipFile(pathZip))
                    {
                        zip.ExtractAll(destinationPath);
                        return true;
                    }
                }
            }
            catch (ZipException)
            {
                return false;
            }

            return false;
        }
    }
}

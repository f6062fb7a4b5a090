/*
 * Builds, reads and extracts ZIP archives with Ionic.Zip. FreeDatabase writes a new archive to a
 * temporary path, adds content and a comment that carries childLog after a fixed marker, and then
 * moves the archive to the final folder. ClearSymbol reads that marker back out of an archive's
 * comment, and SortProcess extracts an archive into a folder.
 */
using System;

using Ionic.Zip;

namespace Common.Tools
{
    public sealed class LineEventArgsClientScope
    {
        private const string ProductVersionKey = "ProductVersion:";


        public LineEventArgsClientScope()
        {
        }

        public static void FreeDatabase(string versionList, string previousOutput, string logDisposed, string @lock, string childLog)
        {
            // Both paths use the same file name, previousOutput: one sits in the temporary folder
            // logDisposed and the other in the final folder @lock.
            string tempArchive = ServerManagerClientScope.FreeDatabase(logDisposed, previousOutput);
            string targetArchive = ServerManagerClientScope.FreeDatabase(@lock, previousOutput);

            // Leftovers at both paths are cleared before the archive is created.
            DomainConverterClientScope.ShowResource(tempArchive);
            DomainConverterClientScope.ShowResource(targetArchive);

            ZipFile zip = TextFileListClientScope.FreeDatabase(tempArchive);

            AssistantServiceClientScope.FreeDatabase(zip, versionList);

            // The comment is formatted from childLog together with the same marker string that
            // ClearSymbol later searches for.
            ReferenceSetClientScope.FreeDatabase(zip, FunctionManagerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8862),
                StoreConverterClientScope.FreeDatabase(8875), childLog));
            BitmapEditorClientScope.FreeDatabase(zip);

            // The target is cleared again right before the move, so the move finds no file at that
            // path.
            DomainConverterClientScope.ShowResource(ServerManagerClientScope.FreeDatabase(@lock, previousOutput));

            MethodQueueClientScope.FreeDatabase(tempArchive, ServerManagerClientScope.FreeDatabase(@lock, previousOutput));

            // Clears the temporary archive if it is still there after the move.
            DomainConverterClientScope.ShowResource(tempArchive);
        }

        public static string ClearSymbol(string versionList)
        {
            try
            {
                string version = string.Empty;

                using var zip = TextFileListClientScope.FreeDatabase(versionList);

                string comment = AssistantTypeClientScope.FreeDatabase(zip);

                if (!DriveServiceClientScope.FreeDatabase(comment))
                {
                    // The version is taken only when the comment passes the check and contains the
                    // marker. Otherwise the method returns the empty string.
                    if (DriveAttributeClientScope.FreeDatabase(comment, StoreConverterClientScope.FreeDatabase(8875)) >= 0)
                        version = IconTokenClientScope.FreeDatabase(AssistantTypeClientScope.FreeDatabase(zip),
                            DriveAttributeClientScope.FreeDatabase(comment, StoreConverterClientScope.FreeDatabase(8875)), NetworkHelperClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8875)));
                }

                return version;
            }
            catch (Exception)
            {
                // Any failure, including an unreadable or missing archive, gives the empty string
                // rather than an exception.
                return string.Empty;
            }
        }

        public static bool SortProcess(string versionList, string previousOutput)
        {
            try
            {
                // When the check on the archive path fails, the method returns false without
                // opening anything.
                if (NodeLayoutClientScope.FreeDatabase(versionList))
                {
                    using var zip = TextFileListClientScope.FreeDatabase(versionList);

                    AssemblyScopeClientScope.FreeDatabase(zip, previousOutput);
                    return true;
                }
            }
            catch (ZipException)
            {
                // Only ZipException is turned into false. Other exceptions, such as I/O errors
                // while extracting, propagate to the caller.
                return false;
            }

            return false;
        }
    }
}

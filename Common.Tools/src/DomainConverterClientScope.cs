/*
 * Provides static helpers for files, directories and external processes: copying and moving files
 * while handling the read-only attribute, deleting files and folders, creating timestamped
 * folders, running a tool and capturing its output, and comparing two files byte by byte.
 * ClearSymbol, SortProcess and ShowPane call ShowResource and SplitAddin to prepare paths before
 * their final call. The ResolveAddin overloads all end in the four-argument version, which starts
 * the process and returns its exit code. The void overload turns a non-zero exit code into an
 * exception.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Common.Tools
{
    public sealed class DomainConverterClientScope
    {
        /// <summary>
        /// Files shorter than this many bytes are compared fully in memory. Longer files are
        /// streamed one byte at a time.
        /// </summary>
        private const int SmallFileLimit = 1000000;

        private static readonly MemoryTableClientScope Resources =
            new MemoryTableClientScope(ActionDictionaryClientScope.FreeDatabase(BookmarkLoaderClientScope.FreeComponent()));

        public static void ClearSymbol(string versionList, string previousOutput, bool logDisposed)
        {
            // When the target already exists and logDisposed is true, its read-only bit is cleared
            // first so the final call can replace it. When it does not exist, the directory
            // derived from the target path is created if the check on it fails.
            bool targetExists = NodeLayoutClientScope.FreeDatabase(previousOutput);
            if (targetExists)
            {
                if (logDisposed)
                {
                    SplitAddin(previousOutput, false);
                }
            }
            else
            {
                if (!ProcessDictionaryClientScope.FreeDatabase(EditorLoaderClientScope.FreeDatabase(previousOutput)))
                {
                    ActionStreamClientScope.FreeDatabase(EditorLoaderClientScope.FreeDatabase(previousOutput));
                }
            }

            // Runs in both branches with the same three arguments, so logDisposed also reaches the
            // final call.
            ResourceStackClientScope.FreeDatabase(versionList, previousOutput, logDisposed);
        }

        public static void SortProcess(string versionList, string previousOutput)
        {
            // The source's read-only bit is cleared, and anything at the destination is reset and
            // handled by ShowResource before the final call, so that call does not run into an
            // existing read-only file.
            SplitAddin(versionList, false);

            ShowResource(previousOutput);

            ActivityTableClientScope.FreeDatabase(versionList, previousOutput);
        }

        public static void ShowResource(string versionList)
        {
            // Returns quietly when the check on the path fails, so callers can use this on paths
            // that may not be there.
            if (!NodeLayoutClientScope.FreeDatabase(versionList))
                return;

            FileInfo file = SelectionTableClientScope.FreeDatabase(versionList);
            // Attributes are reset to Normal before the final call, so a read-only file is not
            // blocked by its attribute.
            BitmapSettingsClientScope.ClearSymbol(file, FileAttributes.Normal);

            TreeNodeStreamClientScope.FreeDatabase(versionList);
        }

        public static void SplitAddin(string versionList, bool previousOutput)
        {
            if (!NodeLayoutClientScope.FreeDatabase(versionList))
                return;

            FileInfo file = SelectionTableClientScope.FreeDatabase(versionList);

            // Only the ReadOnly bit changes and the other attributes are kept. For example,
            // ReadOnly|Archive with false becomes Archive, and Archive with true becomes
            // ReadOnly|Archive.
            if (previousOutput)
            {
                BitmapSettingsClientScope.SortProcess(file, PaneTokenClientScope.FreeDatabase(file) | FileAttributes.ReadOnly);
            }
            else
            {
                BitmapSettingsClientScope.SortProcess(file, PaneTokenClientScope.FreeDatabase(file) & ~FileAttributes.ReadOnly);
            }
        }

        public static string ConnectBookmark(string versionList)
        {
            string basePath =
                SelectionTypeClientScope.FreeDatabase();

            string prefix = versionList;
            string separator = StoreConverterClientScope.FreeDatabase(8722);

            DateTime now = ActivatorScopeClientScope.FreeDatabase();
            // The path is the base folder joined with prefix, then the separator, then the current
            // time formatted with a fixed format string.
            string path = ServerManagerClientScope.FreeDatabase(basePath,
                TemplateManagerClientScope.FreeDatabase(prefix, separator, IconCollectionClientScope.FreeDatabase(ref now, StoreConverterClientScope.FreeDatabase(8725))));

            // The folder is created before the path is returned, so callers receive a location
            // that already exists.
            ActionStreamClientScope.FreeDatabase(path);

            return path;
        }

        public static void ShowPane(string versionList)
        {
            if (!ProcessDictionaryClientScope.FreeDatabase(versionList))
                return;

            // First tries to remove the folder with recursion enabled. If that throws, every
            // matching file in all subfolders that has ReadOnly set is reset to Normal, and the
            // removal is tried once more. A second failure propagates to the caller.
            try
            {
                BitmapDictionaryClientScope.FreeDatabase(versionList, true);
            }
            catch
            {
                string[] filePaths = ContextLayoutClientScope.FreeDatabase(versionList, StoreConverterClientScope.FreeDatabase(8756), SearchOption.AllDirectories);
                foreach (string filePath in filePaths)
                {
                    FileInfo file = SelectionTableClientScope.FreeDatabase(filePath);
                    if ((PaneTokenClientScope.FreeDatabase(file) & FileAttributes.ReadOnly) != 0)
                        BitmapSettingsClientScope.SortProcess(file, FileAttributes.Normal);
                }

                BitmapDictionaryClientScope.FreeDatabase(versionList, true);
            }
        }

        public static void ResolveAddin(
            string versionList, string previousOutput )
        {
            int exitCode =
                ResolveAddin(versionList, previousOutput, false,
                    out string output);

            // Any non-zero exit code throws. The message includes the tool path and the captured
            // output, or, when the output check holds, text derived from exitCode instead.
            if (exitCode != 0)
            {
                throw ToolboxConverterClientScope.FreeDatabase(
                    Resources.SplitAddin(
                        StoreConverterClientScope.FreeDatabase(8759),
                        versionList,
                        DriveServiceClientScope.FreeDatabase(output) ? QueueSetClientScope.FreeDatabase(ref exitCode) : output));
            }
        }

        public static int ResolveAddin(string versionList, string previousOutput, out string logDisposed)
        {
            // Uses false for logDisposed, so the other of the two output streams is captured.
            return ResolveAddin(versionList, previousOutput, false, out logDisposed);
        }

        public static int ResolveAddin(
            string versionList, string previousOutput,
            bool logDisposed, out string @lock )
        {
            ProcessStartInfo startInfo = ViewStackClientScope.FreeDatabase(versionList, previousOutput);

            // logDisposed picks which of two flags on the start info is set. The same flag then
            // decides which process stream is read into @lock below.
            if (logDisposed)
                PackageTreeClientScope.FreeDatabase(startInfo,
                    true);
            else
                ToolbarResolverClientScope.FreeDatabase(startInfo,
                    true);
            NetworkCollectionClientScope.FreeDatabase(startInfo,
                false);
            AspectResolverClientScope.FreeDatabase(startInfo,
                true);
            Process process = BuilderLoaderClientScope.FreeDatabase(startInfo);

            // The chosen stream is read into @lock before the exit code is taken, and the process
            // object is released last.
            @lock = logDisposed
                ? DiskServiceClientScope.FreeDatabase(NetworkQueueClientScope.FreeDatabase(process))
                : DiskServiceClientScope.FreeDatabase(OptionsResolverClientScope.FreeDatabase(process));
            AssemblySerializerClientScope.FreeDatabase(process);

            int exitCode = WindowConverterClientScope.FreeDatabase(process);

            SymbolConverterClientScope.FreeDatabase(process);

            return exitCode;
        }

        public static bool SearchStream(string versionList, string previousOutput)
        {
            long firstLength = PageOptionsClientScope.FreeDatabase(SelectionTableClientScope.FreeDatabase(versionList));
            long secondLength = PageOptionsClientScope.FreeDatabase(SelectionTableClientScope.FreeDatabase(previousOutput));
            // Files with different lengths are rejected without reading any content.
            if (firstLength != secondLength)
                return false;

            if (firstLength < SmallFileLimit)
            {
                byte[] file1Data = PartitionTableClientScope.FreeDatabase(versionList);
                byte[] file2Data = PartitionTableClientScope.FreeDatabase(previousOutput);

                // The loop runs over file1Data only, which is valid because the lengths were
                // checked to be equal above.
                for (int i = 0; i < PartitionLoaderClientScope.FreeComponent(file1Data); i++)
                    if (file1Data[i] != file2Data[i])
                        return false;
                return true;
            }

            FileStream file1 = ReferenceHelperClientScope.versionList;
            FileStream file2 = ReferenceHelperClientScope.versionList;
            try
            {
                file1 = ImageConverterClientScope.FreeDatabase(versionList, FileMode.Open, FileAccess.Read);
                file2 = ImageConverterClientScope.FreeDatabase(previousOutput, FileMode.Open, FileAccess.Read);

                int fileByte1, fileByte2;

                // Because both files have the same length, file2 reaches its end at the same step
                // as file1. The loop stops on file1's -1 or returns false on the first byte that
                // differs.
                do
                {
                    fileByte1 = DatabaseClientScope.FreeDatabase(file1);

                    if (fileByte1 is -1)
                        break;

                    fileByte2 = DatabaseClientScope.FreeDatabase(file2);

                    if (fileByte1 != fileByte2)
                        return false;
                }
                while (fileByte1 == fileByte2);
            }
            finally
            {
                // Each stream is closed only if it was opened, so a failure while opening file2
                // still closes file1.
                if (file1 != null)
                    DeploymentLoaderClientScope.FreeDatabase(file1);
                if (file2 != null)
                    DeploymentLoaderClientScope.FreeDatabase(file2);
            }

            return true;
        }
    }
}

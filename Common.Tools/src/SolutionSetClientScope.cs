/*
 * Runs an external archiver found in a given folder to pack content into an archive. The method
 * checks that the tool and a settings file exist, writes a temporary file built from @lock and
 * childLog, removes any old output archive, builds the command line, and runs the tool through
 * DomainConverterClientScope.ResolveAddin. The temporary file is removed after the run, and a
 * non-zero exit code is thrown as an error that includes the tool's output.
 */
using Ionic.Zip;

using NLog;

namespace Common.Tools
{
    public sealed class SolutionSetClientScope
    {
        private const string RarExecutable =
            "Rar.exe";

        public static void FreeDatabase(
            string versionList,
            string previousOutput,
            string logDisposed,
            string @lock,
            string childLog,
            bool rootCaption,
            string messageToken )
        {
            // The tool is expected inside the folder given as versionList. If it is missing, the
            // method throws before anything is written.
            string toolPath =
                ServerManagerClientScope.FreeDatabase(versionList, StoreConverterClientScope.FreeDatabase(8163));

            if (!NodeLayoutClientScope.FreeDatabase(toolPath))
                throw ToolboxConverterClientScope.FreeDatabase(DockingPaneDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8178), toolPath));

            // The working directory comes from a chain of calls that ends in a FileInfo lookup,
            // and it is logged before the settings file is looked up inside it.
            string workDirectory = NetworkProviderClientScope.FreeDatabase(ProjectServiceClientScope.FreeDatabase(SelectionTableClientScope.FreeDatabase(MenuProviderClientScope.FreeDatabase(ViewSetClientScope.FreeDatabase(ViewConverterClientScope.FreeDatabase())))));
            EmulatorCollectionClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8267), workDirectory);
            string settingsPath =
                ServerManagerClientScope.FreeDatabase(workDirectory, messageToken);

            if (!NodeLayoutClientScope.FreeDatabase(settingsPath))
                throw ToolboxConverterClientScope.FreeDatabase(DockingPaneDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8328), settingsPath));

            string tempFile = StubQueueClientScope.FreeDatabase();
            // The temporary file's content is formatted from @lock and childLog, and its path
            // becomes one of the tool arguments.
            ControlListClientScope.FreeDatabase(tempFile, FunctionManagerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8449), @lock, childLog));

            // Any earlier archive at the output path logDisposed is cleared so the tool starts
            // from an empty target.
            DomainConverterClientScope.ShowResource(logDisposed);

            // When rootCaption is true, the last argument is the empty string. When it is false,
            // an extra fixed option is added to the command line.
            string arguments = ActivatorLayoutClientScope.FreeDatabase(
                StoreConverterClientScope.FreeDatabase(8510), settingsPath, tempFile,
                logDisposed,
                previousOutput,
                rootCaption ? string.Empty : StoreConverterClientScope.FreeDatabase(8597));
            EmulatorCollectionClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8606), arguments);

            int exitCode = DomainConverterClientScope.ResolveAddin(toolPath, arguments, out string output);

            // The temporary file is removed before the exit code is checked, so it is cleared on a
            // failed run as well.
            DomainConverterClientScope.ShowResource(tempFile);

            if (exitCode != 0)
            {
                throw ToolboxConverterClientScope.FreeDatabase(
                    FunctionManagerClientScope.FreeDatabase(
                        StoreConverterClientScope.FreeDatabase(8631),
                        exitCode,
                        output));
            }
        }
    }
}

/*
 * Holds a shared instance plus a helper that returns true when two Guids differ, so equal Guids
 * give false.
 */
namespace Common.Tools
{
    internal sealed class PaneLoaderClientScope
    {
        // FIELDS //

        internal static readonly PaneLoaderClientScope versionList = new PaneLoaderClientScope();

        internal static bool FreeDatabase(System.Guid versionList, System.Guid previousOutput)
        {
            return versionList != previousOutput;
        }
    }
}

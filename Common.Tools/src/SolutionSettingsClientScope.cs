/*
 * Holds a shared instance plus a helper that takes a MemoryStream and an int; every call raises
 * NotSupportedException and leaves the stream untouched.
 */
namespace Common.Tools
{
    internal sealed class SolutionSettingsClientScope
    {
        // FIELDS //

        protected internal static readonly SolutionSettingsClientScope versionList = new SolutionSettingsClientScope();

        internal static void FreeDatabase(System.IO.MemoryStream versionList, int previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}

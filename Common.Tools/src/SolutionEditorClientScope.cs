/*
 * Holds a shared instance plus a helper that writes a plain message at NLog Debug level through
 * the given logger.
 */
namespace Common.Tools
{
    internal sealed class SolutionEditorClientScope
    {
        // FIELDS //

        protected internal static readonly SolutionEditorClientScope versionList = new SolutionEditorClientScope();

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Debug(previousOutput);
        }
    }
}

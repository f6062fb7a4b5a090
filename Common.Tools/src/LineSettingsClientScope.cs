/*
 * Holds a shared instance plus a helper that takes a Stream and returns a long; any call raises
 * NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class LineSettingsClientScope
    {
        // FIELDS //

        protected internal static readonly LineSettingsClientScope versionList = new LineSettingsClientScope();

        internal static long FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}

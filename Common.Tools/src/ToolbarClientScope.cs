/*
 * Holds a shared instance plus a helper that atomically stores a new int and returns the previous
 * one, e.g. a slot holding 4 given 7 returns 4.
 */
namespace Common.Tools
{
    internal sealed class ToolbarClientScope
    {
        // FIELDS //
        internal static readonly ToolbarClientScope versionList = new ToolbarClientScope();

        internal static int FreeDatabase(ref int versionList, int previousOutput)
        {
            return System.Threading.Interlocked.Exchange(ref versionList, previousOutput);
        }
    }
}

/*
 * Holds a shared instance plus a helper that returns the Thread object of whichever thread makes
 * the call.
 */
namespace Common.Tools
{
    internal sealed class MenuInfoClientScope
    {
        // FIELDS //

        internal static readonly MenuInfoClientScope versionList = new MenuInfoClientScope();

        internal static System.Threading.Thread FreeDatabase()
        {
            return System.Threading.Thread.CurrentThread;
        }
    }
}

/*
 * Holds a shared instance plus a helper that disposes a System.Timers.Timer, which releases it and
 * stops further Elapsed events.
 */
namespace Common.Tools
{
    internal sealed class PathDesignerClientScope
    {
        // FIELDS //

        protected internal static readonly PathDesignerClientScope versionList = new PathDesignerClientScope();

        internal static void FreeDatabase(System.Timers.Timer versionList)
        {
            versionList.Dispose();
        }
    }
}

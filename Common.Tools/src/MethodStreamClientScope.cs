/*
 * Holds a shared instance plus a helper that tells the garbage collector not to run the given
 * object's finalizer.
 */
namespace Common.Tools
{
    internal sealed class MethodStreamClientScope
    {
        // FIELDS //
        internal static readonly MethodStreamClientScope versionList = new MethodStreamClientScope();

        internal static void FreeDatabase(object versionList)
        {
            System.GC.SuppressFinalize(versionList);
        }
    }
}

/*
 * Holds a shared instance plus a helper that enters a SpinLock; the lock is passed by ref because
 * SpinLock is a struct and a copy would be a different lock, and the flag must be false beforehand
 * and turns true once acquired.
 */
namespace Common.Tools
{
    internal sealed class VectorScopeClientScope
    {
        // FIELDS //

        internal static readonly VectorScopeClientScope versionList = new VectorScopeClientScope();

        internal static void FreeDatabase(ref System.Threading.SpinLock versionList, ref bool previousOutput)
        {
            versionList.Enter(ref previousOutput);
        }
    }
}

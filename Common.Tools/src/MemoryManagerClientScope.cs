/*
 * Holds a shared instance plus a helper that maps ResolveEventArgs to a string; every call raises
 * NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class MemoryManagerClientScope
    {
        // FIELDS //

        protected internal static readonly MemoryManagerClientScope versionList = new MemoryManagerClientScope();

        internal static string FreeDatabase(System.ResolveEventArgs versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}

/*
 * Takes a Monitor lock on the object; the ref flag must be false on entry and becomes true once
 * the lock is held.
 */
namespace Common.Tools
{
    internal sealed class ClientManagerClientScope
    {
        internal static readonly ClientManagerClientScope versionList;

        internal static void FreeDatabase(object versionList, ref bool previousOutput)
        {
            System.Threading.Monitor.Enter(versionList, ref previousOutput);
        }
    }
}

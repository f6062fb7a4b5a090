/*
 * Decrements a COM reference count through Marshal.Release; each call must match one earlier
 * AddRef on the same pointer.
 */
namespace Common.Tools
{
    internal sealed class ClientInvokerClientScope
    {
        internal static readonly ClientInvokerClientScope versionList;

        internal static void FreeDatabase(System.IntPtr versionList)
        {
            System.Runtime.InteropServices.Marshal.Release(versionList);
        }
    }
}

/*
 * Frees unmanaged memory through Marshal.FreeHGlobal; the pointer must come from AllocHGlobal and
 * must be freed only once.
 */
namespace Common.Tools
{
	internal sealed class AddinHelperClientScope
	{
        internal static readonly AddinHelperClientScope versionList;

        internal static void FreeDatabase(System.IntPtr versionList)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(versionList);
        }
    }
}

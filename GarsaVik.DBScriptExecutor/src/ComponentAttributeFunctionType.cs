/*
 * FreeDatabase never allocates a MemoryStream of the requested capacity; every call throws
 * NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentAttributeFunctionType
    {  
        #region Private
        internal static readonly ComponentAttributeFunctionType? versionList;
        #endregion

        internal static System.IO.MemoryStream FreeDatabase(int versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}

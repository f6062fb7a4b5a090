/*
 * FreeDatabase never copies the memory stream's contents into a byte array; every call throws
 * NotSupportedException, leaving versionList null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DiskDictionaryFunctionType
    {  
        #region Private
        internal protected static readonly DiskDictionaryFunctionType? versionList;
        #endregion

        internal static byte[] FreeDatabase(System.IO.MemoryStream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}

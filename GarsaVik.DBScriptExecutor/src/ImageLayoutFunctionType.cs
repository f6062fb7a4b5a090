/*
 * FreeDatabase leaves the memory stream and the int untouched; every call throws
 * NotSupportedException, and the static versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageLayoutFunctionType
    {  
        #region Private
        internal protected static readonly ImageLayoutFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.IO.MemoryStream versionList, int previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}

/*
 * FreeDatabase flushes a StreamWriter, so text buffered by DomainLoaderFunctionType reaches the
 * underlying stream before it is read.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class RegistryTreeFunctionType
    {  
        #region Private
        internal protected static readonly RegistryTreeFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.IO.StreamWriter versionList)
        {
            versionList.Flush();
        }
    }
}

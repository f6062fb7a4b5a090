/*
 * FreeDatabase opens an IDbConnection, and PathDictionaryFunctionType closes it, so commands have
 * to run between those two calls.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class MemoryStreamFunctionType
    {  
        #region Private
        internal protected static readonly MemoryStreamFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.Data.IDbConnection versionList)
        {
            versionList.Open();
        }
    }
}

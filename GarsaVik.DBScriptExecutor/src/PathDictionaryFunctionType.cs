/*
 * FreeDatabase closes an IDbConnection, ending the session that MemoryStreamFunctionType opened; a
 * null connection throws NullReferenceException.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PathDictionaryFunctionType
    {  
        #region Private
        internal protected static readonly PathDictionaryFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.Data.IDbConnection versionList)
        {
            versionList.Close();
        }
    }
}

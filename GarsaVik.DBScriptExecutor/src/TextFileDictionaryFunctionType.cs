/*
 * FreeDatabase executes an IDbCommand whose text DatabaseServiceFunctionType set and returns the
 * number of affected rows, or -1 for statements such as DDL.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TextFileDictionaryFunctionType
    {  
        #region Private
        internal protected static readonly TextFileDictionaryFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(System.Data.IDbCommand versionList)
        {
            return versionList.ExecuteNonQuery();
        }
    }
}

/*
 * FreeDatabase runs an IDbCommand and returns the first column of the first row, or null when the
 * query returns no rows.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PathTypeFunctionType
    {  
        #region Private
        internal protected static readonly PathTypeFunctionType? versionList;
        #endregion

        internal static object FreeDatabase(System.Data.IDbCommand versionList)
        {
            return versionList.ExecuteScalar();
        }
    }
}

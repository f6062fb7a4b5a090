/*
 * FreeDatabase asks an IDbConnection for a new command bound to it; DatabaseServiceFunctionType
 * then sets that command's text before it runs.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveTokenFunctionType
    {  
        #region Private
        internal protected static readonly DriveTokenFunctionType? versionList;
        #endregion

        internal static System.Data.IDbCommand FreeDatabase(System.Data.IDbConnection versionList)
        {
            return versionList.CreateCommand();
        }
    }
}

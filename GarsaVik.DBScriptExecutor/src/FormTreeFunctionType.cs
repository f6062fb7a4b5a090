/*
 * FreeDatabase tells a SqlCeEngine to create its database file, which fails if the file already
 * exists; PaneFunctionType's File.Exists can check for it first.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormTreeFunctionType
    {  
        #region Private
        internal protected static readonly FormTreeFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.Data.SqlServerCe.SqlCeEngine versionList)
        {
            versionList.CreateDatabase();
        }
    }
}

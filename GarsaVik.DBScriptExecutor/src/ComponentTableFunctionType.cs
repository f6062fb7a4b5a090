/*
 * FreeDatabase wraps a connection string in a new, unopened SqlClient SqlConnection, which the
 * caller then owns and must open and dispose.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentTableFunctionType
    {  
        #region Private
        internal static readonly ComponentTableFunctionType? versionList;
        #endregion

        internal static Microsoft.Data.SqlClient.SqlConnection FreeDatabase(string versionList)
        {
            return new Microsoft.Data.SqlClient.SqlConnection(versionList);
        }
    }
}

/*
 * Clears every SqlClient connection pool in the process through a static method, which also has a
 * static field of its own type.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ToolbarInfoFunctionType
    {

		internal static readonly ToolbarInfoFunctionType versionList;

		

        internal static void FreeDatabase()
        {
            Microsoft.Data.SqlClient.SqlConnection.ClearAllPools();
        }
    }
}

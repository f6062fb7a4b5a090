/*
 * FreeDatabase runs a SQL batch through SMO ServerConnection.ExecuteNonQuery and returns the
 * number of affected rows, and that method also accepts GO batch separators.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageEditorFunctionType
    {  
        #region Private
        internal protected static readonly ImageEditorFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(Microsoft.SqlServer.Management.Common.ServerConnection versionList, string previousOutput)
        {
            return versionList.ExecuteNonQuery(previousOutput);
        }
    }
}

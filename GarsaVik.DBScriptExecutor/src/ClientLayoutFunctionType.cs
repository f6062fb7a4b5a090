/*
 * FreeDatabase starts a transaction on an SMO ServerConnection, and later statements on it stay
 * uncommitted until FormEventArgsFunctionType commits or PageQueueFunctionType rolls back.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ClientLayoutFunctionType
    {  
        #region Private
        internal protected static readonly ClientLayoutFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(Microsoft.SqlServer.Management.Common.ServerConnection versionList)
        {
            versionList.BeginTransaction();
        }
    }
}

/*
 * FreeDatabase rolls back the open transaction on an SMO ServerConnection, undoing the work done
 * since the BeginTransaction in ClientLayoutFunctionType.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PageQueueFunctionType
    {  
        #region Private
        internal protected static readonly PageQueueFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(Microsoft.SqlServer.Management.Common.ServerConnection versionList)
        {
            versionList.RollBackTransaction();
        }
    }
}

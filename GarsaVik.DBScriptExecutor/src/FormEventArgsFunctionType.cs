/*
 * FreeDatabase commits the open transaction on an SMO ServerConnection, so it needs an earlier
 * BeginTransaction such as the one ClientLayoutFunctionType issues.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormEventArgsFunctionType
    {  
        #region Private
        internal protected static readonly FormEventArgsFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(Microsoft.SqlServer.Management.Common.ServerConnection versionList)
        {
            versionList.CommitTransaction();
        }
    }
}

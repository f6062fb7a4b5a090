/*
 * FreeDatabase disposes a SqlCeEngine made by PcitureTypeFunctionType, so that engine must not be
 * used after this call.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class SolutionSiteFunctionType
    {  
        #region Private
        internal protected static readonly SolutionSiteFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.Data.SqlServerCe.SqlCeEngine versionList)
        {
            versionList.Dispose();
        }
    }
}

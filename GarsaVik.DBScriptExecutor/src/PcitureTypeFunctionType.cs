/*
 * FreeDatabase creates a SqlCeEngine for a SQL Server Compact connection string;
 * FormTreeFunctionType creates the database file and SolutionSiteFunctionType disposes the engine.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PcitureTypeFunctionType
    {  
        #region Private
        internal static readonly PcitureTypeFunctionType? versionList;
        #endregion

        internal static System.Data.SqlServerCe.SqlCeEngine FreeDatabase(string versionList)
        {
            return new System.Data.SqlServerCe.SqlCeEngine(versionList);
        }
    }
}

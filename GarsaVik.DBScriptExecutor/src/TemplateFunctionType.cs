/*
 * FreeDatabase sets InitialCatalog on a SqlClient connection string builder, so the
 * ConnectionString it produces afterwards targets that database, for example instead of master.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateFunctionType
    {  
        #region Private
        internal protected static readonly TemplateFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(Microsoft.Data.SqlClient.SqlConnectionStringBuilder versionList, string previousOutput)
        {
            versionList.InitialCatalog = previousOutput;
        }
    }
}

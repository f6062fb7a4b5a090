/*
 * FreeDatabase parses a connection string into a SqlClient SqlConnectionStringBuilder, and
 * malformed keys throw; ImageSetFunctionType reads its InitialCatalog and TemplateFunctionType
 * changes it.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DeviceSiteFunctionType
    {  
        #region Private
        internal static readonly DeviceSiteFunctionType? versionList;
        #endregion

        internal static Microsoft.Data.SqlClient.SqlConnectionStringBuilder FreeDatabase(string versionList)
        {
            return new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(versionList);
        }
    }
}

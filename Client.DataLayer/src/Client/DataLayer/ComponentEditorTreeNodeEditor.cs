/*
 * Builds a SQL Server Compact parameter from a name and a SQL type.
 */
namespace Client.DataLayer
{
    using System.Data;
    using System.Data.SqlServerCe;

    internal sealed class ComponentEditorTreeNodeEditor
    {
        internal static SqlCeParameter FreeDatabase(string versionList, SqlDbType previousOutput)
        {
            // versionList becomes the parameter name and previousOutput its type; no value is
            // assigned here.
            return new SqlCeParameter(versionList, previousOutput);
        }
    }
}

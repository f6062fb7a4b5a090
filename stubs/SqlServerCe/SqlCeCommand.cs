// Stand-in for SQL Server Compact (System.Data.SqlServerCe): a command run by Microsoft.Data.Sqlite;
// its reader gives the values in the types that SQL Server Compact gives for the declared columns.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : SqliteCommand
    {
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(ExecuteReader(behavior));
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }
    }
}

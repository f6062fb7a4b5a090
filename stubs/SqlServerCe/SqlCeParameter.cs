// Stand-in for SQL Server Compact (System.Data.SqlServerCe): a parameter with a SQL Server type,
// bound by Microsoft.Data.Sqlite in the SQLite storage class that holds that type (uniqueidentifier
// as text, the way Microsoft.Data.Sqlite binds a Guid given without a type).
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter : SqliteParameter
    {
        public SqlCeParameter()
        {
        }

        public SqlCeParameter(string parameterName, SqlDbType dbType)
            : base(parameterName, ToSqlite(dbType))
        {
        }

        public SqlCeParameter(string parameterName, SqlDbType dbType, int size)
            : base(parameterName, ToSqlite(dbType), size)
        {
        }

        private static SqliteType ToSqlite(SqlDbType dbType)
        {
            switch (dbType)
            {
                case SqlDbType.BigInt:
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                case SqlDbType.Bit:
                    return SqliteType.Integer;
                case SqlDbType.Float:
                case SqlDbType.Real:
                    return SqliteType.Real;
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                    return SqliteType.Blob;
                default:
                    return SqliteType.Text;
            }
        }
    }
}

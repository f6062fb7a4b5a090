// Stand-in for SQL Server Compact (System.Data.SqlServerCe): a connection to the database file,
// handed on to Microsoft.Data.Sqlite. Like SQL Server Compact, opening it does not create a missing
// file (SqlCeEngine.CreateDatabase does); the size limits become SQLite's page limit and cache size.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : SqliteConnection
    {
        private string connectionString;

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                base.ConnectionString = ToSqlite(value, SqliteOpenMode.ReadWrite);
            }
        }

        internal static string ToSqlite(string connectionString, SqliteOpenMode mode)
        {
            var builder = new SqlCeConnectionStringBuilder(connectionString ?? string.Empty);
            return new SqliteConnectionStringBuilder { DataSource = builder.DataSource, Mode = mode }.ToString();
        }

        public override void Open()
        {
            base.Open();
            var builder = new SqlCeConnectionStringBuilder(connectionString);
            using (var command = base.CreateCommand())
            {
                // page_size is read first: max_page_count counts pages, the limit is in MB.
                command.CommandText = "PRAGMA page_size";
                var pageSize = Convert.ToInt64(command.ExecuteScalar());
                command.CommandText = "PRAGMA max_page_count = " + builder.MaxDatabaseSize * 1024L * 1024L / pageSize
                    + "; PRAGMA cache_size = -" + builder.MaxBufferSize;
                command.ExecuteNonQuery();
            }
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this, CommandTimeout = DefaultTimeout, Transaction = Transaction };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }
    }
}

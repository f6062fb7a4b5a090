// Stand-in for SQL Server Compact (System.Data.SqlServerCe): creates the database file named by
// the connection string, as an empty SQLite database that SqlCeConnection then opens.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            using (var connection = new SqliteConnection(SqlCeConnection.ToSqlite(connectionString, SqliteOpenMode.ReadWriteCreate)))
            {
                connection.Open();
            }
        }

        public void Dispose()
        {
        }
    }
}

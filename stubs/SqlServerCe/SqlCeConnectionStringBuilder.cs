// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the connection string keys that the
// callers set; SqlCeConnection hands the data source on to Microsoft.Data.Sqlite.
using System;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlCeConnectionStringBuilder()
        {
        }

        public SqlCeConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get { return TryGetValue("Data Source", out var value) ? Convert.ToString(value) : string.Empty; }
            set { this["Data Source"] = value; }
        }

        /// <summary>Size limit of the database file in MB.</summary>
        public int MaxDatabaseSize
        {
            get { return TryGetValue("Max Database Size", out var value) ? Convert.ToInt32(value) : 256; }
            set { this["Max Database Size"] = value; }
        }

        /// <summary>Buffer size in KB.</summary>
        public int MaxBufferSize
        {
            get { return TryGetValue("Max Buffer Size", out var value) ? Convert.ToInt32(value) : 640; }
            set { this["Max Buffer Size"] = value; }
        }
    }
}

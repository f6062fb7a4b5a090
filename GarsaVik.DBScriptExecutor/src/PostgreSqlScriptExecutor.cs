/*
 * Runs scripts against PostgreSQL through Npgsql on top of ScriptExecutorBase. The constructor
 * keeps the connection string and its NpgsqlConnection. CreateTargetDatabase creates the database
 * over a separate connection, while DropDatabase always throws.
 */
using System.Data;
using Npgsql;

namespace GarsaVik.DBScriptExecutor
{
    sealed class PostgreSqlScriptExecutor : ScriptExecutorBase
    {
        private IDbTransaction transaction;

        public PostgreSqlScriptExecutor(string connectionString)
        {
            this.reasonLength = connectionString;
            this.previousAddress = new NpgsqlConnection(this.reasonLength);
        }

        protected override void CreateTargetDatabase()
        {
            NpgsqlConnectionStringBuilder builder;
            NpgsqlConnectionStringBuilder serverBuilder =
                new NpgsqlConnectionStringBuilder(this.reasonLength);
            // A copy of the stored connection string is adjusted with string-table entry 2899. The
            // create statement then runs over this new connection rather than previousAddress.
            ComponentEventArgsFunctionType.FreeDatabase(serverBuilder, DialogSerializerFunctionType.FreeDatabase(2899));
            builder = serverBuilder;
            NpgsqlConnection connection = new NpgsqlConnection(builder.ConnectionString);
            // The statement text comes from entry 2916 combined with rootCaption.
            NpgsqlCommand command = new NpgsqlCommand(
                DatabaseContextFunctionType.FreeDatabase(DialogSerializerFunctionType.FreeDatabase(2916), this.rootCaption));
            connection.Open();
            command.Connection = connection;
            int affected = command.ExecuteNonQuery();
            connection.Close();
        }

        protected override void DropDatabase()
        {
            throw NetworkFunctionType.FreeDatabase();
        }

        protected override string OpenQueue()
        {
            return DialogSerializerFunctionType.FreeDatabase(2959);
        }
    }
}

/*
 * Runs scripts against SQL Server using both ADO.NET and SMO. The constructor builds one SMO
 * Server over a SqlConnection and shares that connection with the base class as previousAddress.
 * Creating, checking and dropping the database go through ExecuteScript and ExecuteScalar on
 * connections made per call. ExecuteEntry and the transaction methods go through the Server's
 * ConnectionContext instead. ExecuteScript splits a script into batches and stops at the first
 * failing one, which ExecuteBatch logs and rethrows as ExecutorExeption.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Security;

namespace GarsaVik.DBScriptExecutor
{
    /// <summary>
    /// Script executor for SQL Server databases
    /// </summary>
    sealed class SqlServerScriptExecutor : ScriptExecutorBase
    {
        private readonly Server server;
        private readonly SqlConnectionStringBuilder connectionBuilder;

        internal SqlServerScriptExecutor(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);

            // With pooling off, closing a connection ends its server session instead of returning
            // it to a pool, so no idle session stays attached to a database.
            builder.Pooling = false;

            this.connectionBuilder = builder;

            // The string rebuilt by the builder, now with pooling disabled, is what later
            // connections start from.
            this.reasonLength = this.connectionBuilder.ConnectionString;

            this.server = new Server(new ServerConnection(new SqlConnection(this.reasonLength)));
            // StatementTimeout is in seconds, so 18000 gives each SMO statement up to five hours.
            this.server.ConnectionContext.StatementTimeout = 18000;

            // previousAddress is the same SqlConnection that SMO uses, not a second connection.
            this.previousAddress = this.server.ConnectionContext.SqlConnectionObject;
                
        }

        /// <summary>
        /// Builds the connection string used for server-level commands.
        /// </summary>
        private string CreateServerConnectionString()
        {
            SqlConnectionStringBuilder result;
            {
                // Starts from the stored connection string and changes it with string-table entry
                // 3830. Server-level commands use this changed string instead of the stored one.
                SqlConnectionStringBuilder builder = DeviceSiteFunctionType.FreeDatabase(this.reasonLength);

                TemplateFunctionType.FreeDatabase(builder, DialogSerializerFunctionType.FreeDatabase(3830));

                result = builder;
            }
            return result.ConnectionString;
        }

        protected override void CreateTargetDatabase()
        {
            VectorTypeFunctionType.FreeDatabase(ScriptExecutorBase.messagePosition, DialogSerializerFunctionType.FreeDatabase(3843));
            // Data and log file paths are built from DatabaseFolder and the value
            // ImageSetFunctionType reads from the builder. Each path gets its own suffix entry,
            // 3862 and 3871.
            string dataFilePath = DomainResolverFunctionType.FreeDatabase(
                ActionResolverFunctionType.FreeDatabase(DatabaseFolder, ImageSetFunctionType.FreeDatabase(this.connectionBuilder)),
                DialogSerializerFunctionType.FreeDatabase(3862));
            string logFilePath = DomainResolverFunctionType.FreeDatabase(
                ActionResolverFunctionType.FreeDatabase(DatabaseFolder, ImageSetFunctionType.FreeDatabase(this.connectionBuilder)),
                DialogSerializerFunctionType.FreeDatabase(3871));

            // The statement from entry 3880 is filled with four values: the builder-derived value,
            // both file paths, and that value joined to entry 4320.
            string createQuery = CommandDictionaryFunctionType.FreeDatabase(
                DialogSerializerFunctionType.FreeDatabase(3880),
                new object[]
                {
                    ImageSetFunctionType.FreeDatabase(this.connectionBuilder),
                    dataFilePath,
                    logFilePath,
                    DomainResolverFunctionType.FreeDatabase(ImageSetFunctionType.FreeDatabase(this.connectionBuilder), DialogSerializerFunctionType.FreeDatabase(4320))
                });
            // Runs on a new connection from CreateServerConnectionString, not on previousAddress.
            this.ExecuteScript(createQuery, ComponentTableFunctionType.FreeDatabase(CreateServerConnectionString()));
            VectorTypeFunctionType.FreeDatabase(ScriptExecutorBase.messagePosition, DialogSerializerFunctionType.FreeDatabase(4327));
        }

        protected override void DropDatabase()
        {
            VectorTypeFunctionType.FreeDatabase(ScriptExecutorBase.messagePosition, DialogSerializerFunctionType.FreeDatabase(4372));

            string checkQuery = DatabaseContextFunctionType.FreeDatabase(
                    DialogSerializerFunctionType.FreeDatabase(4389),
                    this.rootCaption);

            // The scalar result is turned into a string. If it is null or equals the text of entry
            // 4500, nothing is dropped and the method returns.
            string checkResult = RegistryHelperFunctionType.FreeComponent(
                ExecuteScalar(checkQuery, ComponentTableFunctionType.FreeDatabase(CreateServerConnectionString())));

            if (checkResult == null || checkResult == DialogSerializerFunctionType.FreeDatabase(4500))
                return;

            string actionQuery
                = DatabaseContextFunctionType.FreeDatabase(
                    DialogSerializerFunctionType.FreeDatabase(4503),
                    this.rootCaption);

            // The drop statement runs on a connection from the stored connection string, unlike
            // the check, which used the server-level one.
            this.ExecuteScript(actionQuery, ComponentTableFunctionType.FreeDatabase(this.reasonLength));
        }

        protected override void InsertDatabase()
        {
            // Nothing happens unless the messageToken flag is set.
            if (!messageToken) return;
            
            // PathDictionaryFunctionType is the same call ExecuteScript makes in its finally. Here
            // it is applied to the shared previousAddress before the statement from entry 4685
            // runs on a server-level connection.
            PathDictionaryFunctionType.FreeDatabase(this.previousAddress);

            ToolbarInfoFunctionType.FreeDatabase();

            SqlConnection connection = ComponentTableFunctionType.FreeDatabase(CreateServerConnectionString());

            this.ExecuteScript(
                DatabaseContextFunctionType.FreeDatabase(
                DialogSerializerFunctionType.FreeDatabase(4685),
            this.rootCaption),
                connection);
        }

        /// <summary>
        /// Executes a single batch with the given command.
        /// </summary>
        /// <param name="query">Batch text</param>
        /// <param name="command">Command used for execution</param>
        private static void ExecuteBatch(string query, IDbCommand command)
        {
            try
            {
                // The batch text replaces the command's previous text, so one command serves every
                // batch of a script.
                DatabaseServiceFunctionType.FreeDatabase(command, query);
                int affected = TextFileDictionaryFunctionType.FreeDatabase(command);

                VectorTypeFunctionType.FreeDatabase(
                    ScriptExecutorBase.messagePosition,
                     DomainResolverFunctionType.FreeDatabase(DialogSerializerFunctionType.FreeDatabase(4722), query));
            }
            catch (Exception ex)
            {
                // On failure the batch text is logged with entry 4783. The exception is then
                // rethrown as ExecutorExeption, built from the text PcitureAttributeFunctionType
                // produces for it.
                PageSerializerFunctionType.FreeDatabase(
                     ScriptExecutorBase.messagePosition,
                      DomainResolverFunctionType.FreeDatabase(DialogSerializerFunctionType.FreeDatabase(4783), query));


                throw new global::DBScriptExecutor.ExecutorExeption(PcitureAttributeFunctionType.FreeDatabase(ex));
            }

        }

        private void ExecuteScript(string script, IDbConnection connection)
        {
            // This call before the try is paired with PathDictionaryFunctionType in the finally,
            // which runs whether the batches succeed or throw.
            MemoryStreamFunctionType.FreeDatabase(connection);
            try
            {
				IDbCommand command = DriveTokenFunctionType.FreeDatabase(connection);
                // RemoveEmptyEntries drops empty pieces, so a script that splits into "A", "" and
                // "B" runs two batches. A failing batch throws before any later batch runs.
                String[] batches = PartitionHelperFunctionType.FreeDatabase(script, optionsInstance, StringSplitOptions.RemoveEmptyEntries);
                foreach(String batch in batches)
                    ExecuteBatch( batch, command);
            }
            finally
            {
                
                PathDictionaryFunctionType.FreeDatabase(connection);
            }
        }

        /// <summary>
        /// Executes a query and returns its single value.
        /// </summary>
        /// <param name="query">Query text</param>
        /// <param name="connection">Connection used for execution</param>
        private static object ExecuteScalar(string query, IDbConnection connection)
        {
            object result;

            // Command creation and text assignment happen before the try. A failure there is
            // neither logged nor wrapped, and it skips the finally.
            IDbCommand command = DriveTokenFunctionType.FreeDatabase(connection);

            DatabaseServiceFunctionType.FreeDatabase(command, query);

            try
            {
                MemoryStreamFunctionType.FreeDatabase(connection);

                // On success the query is logged with entry 4834 before the value is returned.
                result = PathTypeFunctionType.FreeDatabase(command);

                VectorTypeFunctionType.FreeDatabase(
                    ScriptExecutorBase.messagePosition
                     , DomainResolverFunctionType.FreeDatabase(DialogSerializerFunctionType.FreeDatabase(4834), query));
            }
            catch (Exception ex)
            {
                PageSerializerFunctionType.FreeDatabase(
                    ScriptExecutorBase.messagePosition
                     ,
                    DomainResolverFunctionType.FreeDatabase(DialogSerializerFunctionType.FreeDatabase(4909), query));


                throw new global::DBScriptExecutor.ExecutorExeption(PcitureAttributeFunctionType.FreeDatabase(ex));
            }
            finally
            {
                PathDictionaryFunctionType.FreeDatabase(connection);
            }

            return result;
        }

        protected override void ExecuteEntry(ScriptEntry entry, IDbConnection connection)
        {
            // Runs entry.childLog through the SMO ServerConnection rather than the connection
            // argument. This places it inside transactions begun on the same ConnectionContext.
            int affected = ImageEditorFunctionType.FreeDatabase(this.server.ConnectionContext, entry.childLog);

        }


        /// <summary>
        /// The three transaction methods act on the same ConnectionContext that ExecuteEntry uses,
        /// so begin, commit and rollback cover the statements it runs.
        /// </summary>
        protected override void BeginScriptTransaction()
        {
            ClientLayoutFunctionType.FreeDatabase(this.server.ConnectionContext);
        }

        protected override void CommitScriptTransaction()
        {
            FormEventArgsFunctionType.FreeDatabase(this.server.ConnectionContext);
        }

        protected override void RollbackScriptTransaction()
        {
            PageQueueFunctionType.FreeDatabase(this.server.ConnectionContext);
        }


    }
}

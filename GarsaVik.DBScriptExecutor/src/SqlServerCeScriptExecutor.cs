/*
 * Runs scripts against a SQL Server Compact database file. The constructor keeps the connection
 * string and creates its SqlCeConnection, logging and rethrowing any failure. CreateTargetDatabase
 * first removes an existing file through DropDatabase, then has the engine build a new one.
 */
using System;
using System.Data.SqlServerCe;

namespace GarsaVik.DBScriptExecutor
{
    sealed class SqlServerCeScriptExecutor : ScriptExecutorBase
    {

        internal SqlServerCeScriptExecutor(string connectionString)
        {
            try
            {
                this.reasonLength = connectionString;
                this.previousAddress = new SqlCeConnection(this.reasonLength);
            }
            catch (Exception ex)
            {

                // The failure is logged with string-table entry 3779, then "throw;" rethrows it
                // with its original stack trace.
                ViewSiteFunctionType.FreeDatabase(ScriptExecutorBase.messagePosition, DialogSerializerFunctionType.FreeDatabase(3779), ex);
                throw;
            }
        }

        protected override void CreateTargetDatabase()
        {
            // The existing file at the target path is handled before the engine is created.
            DropDatabase();
            // The engine is built from the stored connection string, then passed to
            // FormTreeFunctionType and SolutionSiteFunctionType in that order.
            SqlCeEngine engine = PcitureTypeFunctionType.FreeDatabase(this.reasonLength);

            FormTreeFunctionType.FreeDatabase(engine);

            SolutionSiteFunctionType.FreeDatabase(engine);
        }

        protected override void DropDatabase()
        {
            // The file path is built from DatabaseFolder, rootCaption and two fixed texts from
            // the string table.
            string filePath = QueueLayoutFunctionType.FreeDatabase(
                    DatabaseFolder,
                      DialogSerializerFunctionType.FreeDatabase(3677),
                    this.rootCaption,
                     DialogSerializerFunctionType.FreeDatabase(3680));

            // Only when PaneFunctionType reports true for the path are the two messages logged and
            // ActivatorStreamFunctionType called with it. Otherwise the method does nothing.
            if (PaneFunctionType.FreeDatabase(filePath))
            {
                DriveSetFunctionType.FreeDatabase(ScriptExecutorBase.messagePosition, DialogSerializerFunctionType.FreeDatabase(3689), filePath);

                DriveDesignerFunctionType.FreeDatabase(ScriptExecutorBase.messagePosition, DialogSerializerFunctionType.FreeDatabase(3732));

                ActivatorStreamFunctionType.FreeDatabase(filePath);
            }
        }

    }

}

/*
 * Loads script files from one or more folders, reads a version pair and a name from each file
 * name, and runs the scripts that the history table does not yet list against a database
 * connection. ReduceAssistant drives the flow. It picks a mode, reads history through
 * ReadExecutedScripts, filters with SelectNotExecuted, nests what remains by version in
 * GroupByVersion, and hands each top-level group to ExecuteVersion. Each group runs in one
 * transaction, and only after its commit are history rows written through the parameters that
 * AddHistoryParameters creates. previousAddress is never assigned in this class, so it must hold a
 * connection by the time history is read or scripts run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DBScriptExecutor;
using NLog;

namespace GarsaVik.DBScriptExecutor
{
    /// <summary>
    /// Subclasses must implement CreateTargetDatabase and DropDatabase. All queries here run
    /// against the IDbConnection held in previousAddress.
    /// </summary>
    public abstract class ScriptExecutorBase :
        IScriptExecutor
    {
        /// <summary>
        /// Called by ReduceAssistant only in the Create and CreateClear modes, after the database
        /// folder exists and before any script is selected.
        /// </summary>
        protected abstract void CreateTargetDatabase();
        /// <summary>
        /// Called only for Del mode. ReduceAssistant returns right after it, without reading
        /// history or running scripts.
        /// </summary>
        protected abstract void DropDatabase();

        /// <summary>
        /// Backing field for DatabaseFolder. The setter always stores it as an absolute path.
        /// </summary>
        private string databasePath;
        /// <summary>
        /// Set by BeginScriptTransaction and read by ExecuteEntry, which enlists each command in
        /// it. It holds the transaction of the version that is currently running.
        /// </summary>
        private System.Data.IDbTransaction transaction;
        /// <summary>
        /// Each ReduceAssistant call stores its target argument here. This class reads target
        /// directly for its own log line.
        /// </summary>
        protected string rootCaption;
        /// <summary>
        /// Receives the option flag of each ReduceAssistant call. This class stores it but never
        /// reads it.
        /// </summary>
        protected bool messageToken;
        protected string reasonLength;
        /// <summary>
        /// The connection that every query here runs on. ReduceAssistant passes it to
        /// ReadExecutedScripts, CreateDatabase and ExecuteVersion, and BeginScriptTransaction
        /// starts its transactions on it.
        /// </summary>
        protected System.Data.IDbConnection previousAddress;
        /// <summary>
        /// Separators that ExecuteEntry splits script text on.
        /// </summary>
        public readonly string[] optionsInstance;

        protected ScriptExecutorBase()
        {
            // Ten separators. The last two are the same strings that SplitBatches uses as its
            // in-text separator and its trailing marker.
            optionsInstance = new[] { DialogSerializerFunctionType.FreeDatabase(2837), DialogSerializerFunctionType.FreeDatabase(2846), DialogSerializerFunctionType.FreeDatabase(2853), DialogSerializerFunctionType.FreeDatabase(2860), DialogSerializerFunctionType.FreeDatabase(2869),
                DialogSerializerFunctionType.FreeDatabase(2876), DialogSerializerFunctionType.FreeDatabase(2885), DialogSerializerFunctionType.FreeDatabase(2892), DialogSerializerFunctionType.FreeDatabase(534), DialogSerializerFunctionType.FreeDatabase(527) };
        }

        /// <summary>
        /// Static logger shared by all instances and by the static loaders.
        /// </summary>
        protected static readonly Logger messagePosition = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stays null until a ReduceAssistant call passes a non-empty folder. Later calls with an
        /// empty folder keep the earlier value.
        /// </summary>
        protected string DatabaseFolder
        {
            get
            {
                return databasePath;
            }
            private set
            {
                // Relative paths are resolved against the process's current directory. For
                // example, "db" with working directory C:\run becomes C:\run\db.
                databasePath = Path.IsPathRooted(value) ? value :
                    Path.GetFullPath(value);
            }
        }

        /// <summary>
        /// Reads every file in the folder itself that matches the fixed pattern, without
        /// subfolders, and turns each file into a ScriptEntry. Files come in file-system order;
        /// ordering is left to GroupByVersion.
        /// </summary>
        public static IEnumerable<ScriptEntry> LoadScripts(string scriptsPath)
        {
            // A missing folder is logged and raised as ExecutorExeption before any file is read.
            if (!Directory.Exists(scriptsPath))
            {
                var ex = new ExecutorExeption(scriptsPath + DialogSerializerFunctionType.FreeDatabase(317));
                messagePosition.Error(DialogSerializerFunctionType.FreeDatabase(340) + scriptsPath + DialogSerializerFunctionType.FreeDatabase(317));
               throw ex;
            }

            var dir = new DirectoryInfo(scriptsPath);
            var files = dir.GetFiles(DialogSerializerFunctionType.FreeDatabase(355));
            var dictionary = new List<ScriptEntry>(files.Length);
            foreach (var file in files)
            {
                string script;
                // Encoding.Default depends on the runtime and the machine, so non-ASCII script
                // text reads the same only where that encoding matches the file.
                using (var fileStream = new StreamReader(file.FullName, Encoding.Default))
                {
                    script = fileStream.ReadToEnd();
                }

                int first;
                int second;
                string third;
                string fourth;
                // A name that does not parse throws, which aborts the whole load; one badly named
                // file stops all scripts.
                ParseFileName(file.Name, out first, out second, out third, out fourth);
                if (file.Directory != null)
                {
                    dictionary.Add(new ScriptEntry(first, second, third, fourth, script, file.Directory.FullName, file.Name));
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Checks that every folder exists before reading any of them, then gathers all matching
        /// files into one list. Files from different folders that end up with the same three keys
        /// are not rejected here but later, in GroupByVersion.
        /// </summary>
        public static IEnumerable<ScriptEntry> LoadScripts(IList<string> scriptsPaths)
        {
            foreach (var scriptsPath in scriptsPaths)
            {
                if (!Directory.Exists(scriptsPath))
                {
                    var ex = new ExecutorExeption(scriptsPath + DialogSerializerFunctionType.FreeDatabase(317));
                    messagePosition.Error(DialogSerializerFunctionType.FreeDatabase(340) + scriptsPath + DialogSerializerFunctionType.FreeDatabase(317));
                    throw ex;
                }
            }

            var files = new List<FileInfo>();
            foreach (var versionHistory in scriptsPaths)
            {
                var dirMask = versionHistory;
                var dirs = new DirectoryInfo(dirMask);
                files.AddRange(dirs.GetFiles(DialogSerializerFunctionType.FreeDatabase(355)));
            }

            var dictionary = new List<ScriptEntry>(files.Count);
            foreach (var file in files)
            {
                string script;
                using (var fileStream = new StreamReader(file.FullName, Encoding.Default))
                {
                    script = fileStream.ReadToEnd();
                }

                int first;
                int second;
                string third;
                string fourth;
                ParseFileName(file.Name, out first, out second, out third, out fourth);
                if (file.Directory != null)
                {
                    dictionary.Add(new ScriptEntry(first, second, third, fourth, script, file.Directory.FullName, file.Name));
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Runs one fixed command, then writes a history row for each package without running the
        /// package's script, so those packages count as executed later. The connection is used as
        /// given, so it must already be open.
        /// </summary>
        public void UnregisterWindow(System.Data.IDbConnection connection, IEnumerable<ScriptEntry> packages)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = DialogSerializerFunctionType.FreeDatabase(366);
                command.ExecuteNonQuery();
                // The parameters must exist before InsertHistoryRow assigns their values. Their
                // timestamp is fixed at this moment, so every row written through this command
                // shares one UTC time.
                AddHistoryParameters(command);
                // Rows are inserted one by one, and no transaction is set on this command.
                foreach (var package in packages)
                {
                    InsertHistoryRow(command, package);
                }
            }
        }

        /// <summary>
        /// Loads scripts from one folder and delegates to the main overload. A missing folder or a
        /// bad file name throws before any database work.
        /// </summary>
        public void ReduceAssistant(string scriptsPath, string target, string databaseFolder,
            ScriptMode mode, bool option)
        {
            var x = LoadScripts(scriptsPath);
            ReduceAssistant(x, target, databaseFolder, mode, option);
        }

        /// <summary>
        /// Loads scripts from several folders and delegates to the main overload. Every folder is
        /// checked before any file is read.
        /// </summary>
        public void ReduceAssistant(IList<string> scriptsPaths, string target, string databaseFolder,
            ScriptMode mode, bool option)
        {
            var x = LoadScripts(scriptsPaths);
            ReduceAssistant(x, target, databaseFolder, mode, option);
        }

        /// <summary>
        /// Main entry point. Create modes build the target and skip reading history. Del only calls
        /// DropDatabase and returns. Every other mode reads the history table and runs only the
        /// scripts not yet recorded.
        /// </summary>
        public void ReduceAssistant(IEnumerable<ScriptEntry> scripts, string target, string databaseFolder,
            ScriptMode mode, bool option)
        {
            messagePosition.Info(DialogSerializerFunctionType.FreeDatabase(407));

            // These assignments happen before the mode check, so even Del updates them.
            rootCaption = target;
            if (!string.IsNullOrEmpty(databaseFolder))
            {
                DatabaseFolder = databaseFolder;
            }

            messageToken = option;

            // In the Create modes, this default list is what SelectNotExecuted compares against in
            // place of the database history.
            var packages = QueueAttributeFunctionType.versionList;
            switch (mode)
            {
                case ScriptMode.Create:
                case ScriptMode.CreateClear:
                    if (!string.IsNullOrEmpty(DatabaseFolder))
                    {
                        EnsureDatabaseDirectory();
                    }

                    // Runs before script selection, so a failure here leaves history untouched.
                    CreateTargetDatabase();
                    break;
                case ScriptMode.Del:
                    // Returns before the try below is entered, so InsertDatabase does not run for
                    // Del.
                    DropDatabase();
                    return;
                default:
                    // Every other mode value reads history from the live database.
                    packages = ReadExecutedScripts(previousAddress);
                    break;
            }

            // Produces a major→minor→name nesting whose Values enumerate in ascending order.
            var execList = SelectNotExecuted(scripts, packages);
            var executeCont = GroupByVersion(execList);

            if (mode == ScriptMode.Create || mode == ScriptMode.CreateClear)
            {
                // Takes the lowest-sorted selected script (smallest major, then minor, then name),
                // so at least one script must be selected here.
                var first = executeCont.Values[0].Values[0].Values[0];
                // The history schema is created unless this first script has both version parts at
                // 0 and a lower-cased name equal to the one string compared here.
                if (first.versionList != 0 || first.previousOutput != 0 || !first.logDisposed.ToLower()
                    .Equals(DialogSerializerFunctionType.FreeDatabase(436)))
                {
                    CreateDatabase(previousAddress);
                }
            }

            try
            {
                // Each major version runs and commits on its own. If one throws, later versions do
                // not run, while earlier ones stay committed.
                foreach (var minorVersions in executeCont.Values)
                {
                    ExecuteVersion(minorVersions, previousAddress);
                }

                messagePosition.Info(DialogSerializerFunctionType.FreeDatabase(463) + target);
            }
            finally
            {
                // Runs after both success and failure, before any exception leaves this method.
                InsertDatabase();
            }
        }

        /// <summary>
        /// Hook for derived classes, empty here. It is called once at the end of every non-Del run,
        /// even when a version failed.
        /// </summary>
        protected virtual void InsertDatabase()
        {
        }

        /// <summary>
        /// Trims the text, drops one leading marker and one trailing marker, then cuts the rest on
        /// the in-text separator; all matches ignore case. This class never calls it, and
        /// ExecuteEntry splits text its own way.
        /// </summary>
        protected static IEnumerable<string> SplitBatches(string text)
        {
            text = text.Trim();
            // Only a marker at position 0 of the trimmed text counts.
            if (text.IndexOf(DialogSerializerFunctionType.FreeDatabase(520),
                    StringComparison.InvariantCultureIgnoreCase) ==
                0)
            {
                text = text.Remove(0, DialogSerializerFunctionType.FreeDatabase(520).Length);
            }

            // The strict comparison keeps a text that is exactly the trailing marker. For a marker
            // of length 2 and a text of length 10, the search starts at index 8, so only a match
            // that ends the text is removed.
            if (text.Length >
                DialogSerializerFunctionType.FreeDatabase(527).Length)
            {
                var goIndex = text.IndexOf(DialogSerializerFunctionType.FreeDatabase(527),
                    text.Length - DialogSerializerFunctionType.FreeDatabase(527).Length,
                    StringComparison.InvariantCultureIgnoreCase);
                if (goIndex == text.Length - DialogSerializerFunctionType.FreeDatabase(527).Length)
                {
                    text = text.Remove(text.Length - DialogSerializerFunctionType.FreeDatabase(527).Length,
                        DialogSerializerFunctionType.FreeDatabase(527).Length);
                }
            }

            text = text.Trim();
            var query = new List<string>();
            var i = 0;
            while (i < text.Length)
            {
                // The separator is matched anywhere, including inside words. Empty pieces, from a
                // separator at the start or two separators in a row, are skipped, and pieces are
                // not trimmed. For example, "A<sep><sep>B" yields "A" and "B". An empty text
                // yields an empty list.
                var goIndex = text.IndexOf(DialogSerializerFunctionType.FreeDatabase(534), i, StringComparison.InvariantCultureIgnoreCase);
                if (goIndex == -1)
                {
                    query.Add(text.Substring(i));
                    break;
                }

                if (i < goIndex)
                {
                    query.Add(text.Substring(i, goIndex - i));
                }

                i = goIndex + DialogSerializerFunctionType.FreeDatabase(534).Length;
            }

            return query;
        }

        private void EnsureDatabaseDirectory()
        {
            if (!Directory.Exists(DatabaseFolder))
            {
                Directory.CreateDirectory(DatabaseFolder);
            }
        }

        /// <summary>
        /// Supplies the command text that CreateDatabase runs in the Create modes; overriding it
        /// changes that setup step.
        /// </summary>
        protected virtual string OpenQueue()
        {
            return DialogSerializerFunctionType.FreeDatabase(543);
        }

        /// <summary>
        /// Opens the connection itself around a single command, so it expects the connection to be
        /// closed on entry.
        /// </summary>
        private void CreateDatabase(System.Data.IDbConnection connection)
        {
            var query = OpenQueue();
            using (var querySchema = connection.CreateCommand())
            {
                querySchema.CommandText = query;
                connection.Open();
                querySchema.ExecuteNonQuery();
                connection.Close();
                messagePosition.Debug(DialogSerializerFunctionType.FreeDatabase(1279));
            }
        }

        /// <summary>
        /// Returns one ScriptEntry per history row. Each entry holds only the four key values, with
        /// script text, folder and file name empty. SelectNotExecuted matches these entries against
        /// loaded scripts through CompareTo.
        /// </summary>
        private static IEnumerable<ScriptEntry> ReadExecutedScripts(System.Data.IDbConnection connection)
        {
            var dictionary = new List<ScriptEntry>();

            var command = connection.CreateCommand();
            command.CommandText =
                DialogSerializerFunctionType.FreeDatabase(1360);
            connection.Open();

            try
            {
                // CloseConnection closes the connection when the reader closes. The finally closes
                // it again on the error path.
                var reader = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // The first two columns are cast straight to int, so any other stored type
                        // throws and is reported through the catch below. A database null in a
                        // string column becomes null.
                        dictionary.Add(new ScriptEntry((int)reader[DialogSerializerFunctionType.FreeDatabase(1415)],
                            (int)reader[DialogSerializerFunctionType.FreeDatabase(1426)],
                            reader[DialogSerializerFunctionType.FreeDatabase(1437)] as string,
                            reader[DialogSerializerFunctionType.FreeDatabase(1458)] as string, "", "", ""));
                    }

                    reader.Close();
                }

                messagePosition.Info(DialogSerializerFunctionType.FreeDatabase(1477));
                return dictionary;
            }
            catch (Exception ex)
            {
                // Any read failure is logged and rethrown as ExecutorExeption that carries only
                // the message.
                messagePosition.Error(DialogSerializerFunctionType.FreeDatabase(1516) +
                    ex.Message);
                throw new ExecutorExeption(ex.Message);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Adds seven typed parameters. Six of them receive values in InsertHistoryRow, while the
        /// time stamp is fixed here. Because ExecuteVersion calls this on a new command for each
        /// major version, each version's rows get their own time.
        /// </summary>
        protected static void AddHistoryParameters(System.Data.IDbCommand command)
        {
            var appVersionMaj = command.CreateParameter();
            appVersionMaj.DbType = System.Data.DbType.Int32;
            appVersionMaj.ParameterName = DialogSerializerFunctionType.FreeDatabase(1559);
            command.Parameters.Add(appVersionMaj);

            var appVersionMin = command.CreateParameter();
            appVersionMin.DbType = System.Data.DbType.Int32;
            appVersionMin.ParameterName = DialogSerializerFunctionType.FreeDatabase(1572);
            command.Parameters.Add(appVersionMin);

            var applicationName = command.CreateParameter();
            applicationName.DbType = System.Data.DbType.String;
            applicationName.ParameterName = DialogSerializerFunctionType.FreeDatabase(1585);
            command.Parameters.Add(applicationName);

            var hostName = command.CreateParameter();
            hostName.DbType = System.Data.DbType.String;
            hostName.ParameterName = DialogSerializerFunctionType.FreeDatabase(1596);
            command.Parameters.Add(hostName);

            var loginName = command.CreateParameter();
            loginName.DbType = System.Data.DbType.String;
            loginName.ParameterName = DialogSerializerFunctionType.FreeDatabase(1605);
            command.Parameters.Add(loginName);

            var utcDate = command.CreateParameter();
            utcDate.DbType = System.Data.DbType.DateTime;
            // Local time converted to UTC, the same instant DateTime.UtcNow would give.
            DateTime now = DateTime.Now;
            utcDate.Value = now.ToUniversalTime();
            utcDate.ParameterName = DialogSerializerFunctionType.FreeDatabase(1616);
            command.Parameters.Add(utcDate);

            var scriptName = command.CreateParameter();
            scriptName.DbType = System.Data.DbType.String;
            scriptName.ParameterName = DialogSerializerFunctionType.FreeDatabase(1641);
            command.Parameters.Add(scriptName);
        }

        /// <summary>
        /// Assigns one package's values to the parameters made by AddHistoryParameters and inserts the row.
        /// AddHistoryParameters must already have run on the same command, or the parameter lookups fail.
        /// </summary>
        protected static void InsertHistoryRow(System.Data.IDbCommand command, ScriptEntry package)
        {
            // The command text is reset on each call. Parameters are looked up by the same name
            // strings that AddHistoryParameters used, and the time-stamp parameter keeps its
            // earlier value.
            command.CommandText = DialogSerializerFunctionType.FreeDatabase(1652);
            ((System.Data.IDataParameter)command.Parameters[DialogSerializerFunctionType.FreeDatabase(1559)]).Value = package.versionList;
            ((System.Data.IDataParameter)command.Parameters[DialogSerializerFunctionType.FreeDatabase(1572)]).Value = package.previousOutput;
            ((System.Data.IDataParameter)command.Parameters[DialogSerializerFunctionType.FreeDatabase(1585)]).Value = package.logDisposed;
            ((System.Data.IDataParameter)command.Parameters[DialogSerializerFunctionType.FreeDatabase(1596)]).Value = package.@lock;
            ((System.Data.IDataParameter)command.Parameters[DialogSerializerFunctionType.FreeDatabase(1605)]).Value = package.childLog;
            ((System.Data.IDataParameter)command.Parameters[DialogSerializerFunctionType.FreeDatabase(1641)]).Value = package.rootCaption;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Splits the script on the optionsInstance separators, skipping empty pieces, and runs
        /// each piece inside the current transaction. This split matches the separators exactly,
        /// including their case, unlike SplitBatches.
        /// </summary>
        protected virtual void ExecuteEntry(ScriptEntry package,
            System.Data.IDbConnection connection)
        {
            // Creates a new command for each entry, separate from ExecuteVersion's history
            // command.
            using (var command = connection.CreateCommand())
            {
                // This stays null unless BeginScriptTransaction ran first.
                command.Transaction = transaction;
                // For example, "A<sep>B<sep>" runs A, then B, and a text without any separator
                // runs as a single command. The first failing piece throws and stops the rest.
                var action = package.childLog.Split(optionsInstance, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in action)
                {
                    command.CommandText = item;
                    command.ExecuteNonQuery();
                }
            }
        }

        protected virtual void BeginScriptTransaction()
        {
            // Uses previousAddress rather than ExecuteVersion's connection argument.
            // ReduceAssistant passes that same object, and ExecuteVersion opens it just before
            // this call.
            transaction = previousAddress.BeginTransaction();
        }

        /// <summary>
        /// The transaction is disposed only after a commit. RollbackScriptTransaction rolls back without
        /// disposing it.
        /// </summary>
        protected virtual void CommitScriptTransaction()
        {
            transaction.Commit();
            transaction.Dispose();
        }

        protected virtual void RollbackScriptTransaction()
        {
            // Called from ExecuteVersion's catch, which logs any exception thrown here and does
            // not rethrow it.
            transaction.Rollback();
        }

        /// <summary>
        /// Runs every script of one major version, in minor-then-name order, inside one
        /// transaction, then records them in history with one shared time stamp.
        /// </summary>
        private void ExecuteVersion(SortedList<int, SortedList<string, ScriptEntry>> minorVersions,
            System.Data.IDbConnection connection)
        {
            // Both null checks log before throwing.
            if (minorVersions == null)
            {
                messagePosition.Error(DialogSerializerFunctionType.FreeDatabase(1970));
                throw new ArgumentNullException(DialogSerializerFunctionType.FreeDatabase(2017));
            }

            if (connection == null)
            {
                messagePosition.Error(DialogSerializerFunctionType.FreeDatabase(2040));
                throw new ArgumentNullException(DialogSerializerFunctionType.FreeDatabase(2073));
            }

            using (var command = connection.CreateCommand())
            {
                // Zero means no time limit for common ADO.NET providers. It applies only to this
                // history command, not to the commands that ExecuteEntry creates.
                command.CommandTimeout = 0;
                connection.Open();

                BeginScriptTransaction();

                // Context for the error log. During the run loop these hold the script text and a
                // formatted version label. During the history loop they hold the command text and
                // the entry's messageToken.
                var fileName = "";
                var goText = "";
                try
                {
                    AddHistoryParameters(command);

                    foreach (var node in minorVersions.Values)
                    {
                        foreach (var package in node.Values)
                        {
                            messagePosition.Debug(DialogSerializerFunctionType.FreeDatabase(2094) + package.messageToken);

                            goText = string.Format(DialogSerializerFunctionType.FreeDatabase(2135), package.versionList,
                                package.previousOutput, package.logDisposed);

                            fileName = package.childLog;

                            // When the check on this instance gives a non-null result, any script
                            // with a count above zero aborts the version before that script runs.
                            // The rollback then discards the earlier scripts of the same version.
                            if (DomainFactoryFunctionType.FreeComponent(this) != null)
                            {
                                var rows = UseStatementCounter.FreeComponent(package.childLog);
                                if (rows > 0)
                                {
                                    throw new ExecutorExeption(string.Format(DialogSerializerFunctionType.FreeDatabase(2158),
                                        goText));
                                }
                            }

                            ExecuteEntry(package, connection);

                            messagePosition.Info(DialogSerializerFunctionType.FreeDatabase(2358),
                                           package.messageToken);
                        }
                    }

                    // One commit per major version, so the scripts of a version either all stay or
                    // all roll back together.
                    CommitScriptTransaction();

                    // History rows are written only after the commit. A version that rolled back
                    // leaves no rows, so the next run selects its scripts again.
                    foreach (var node in minorVersions.Values)
                    {
                        foreach (var package in node.Values)
                        {
                            fileName = command.CommandText;
                            goText = package.messageToken;

                            // Reuses the parameters added before the run loop. This command has no
                            // transaction set.
                            InsertHistoryRow(command, package);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Writes the message, the script context and the stack trace as one log entry.
                    messagePosition.Error(
                        string.Format(DialogSerializerFunctionType.FreeDatabase(2423),
                            ex.Message, Environment.NewLine, fileName, goText, ex.StackTrace));
                    // Rollback errors are only logged, so the exception that is rethrown wraps the
                    // original one.
                    try
                    {
                        RollbackScriptTransaction();
                    }
                    catch (Exception exInner)
                    {
                        messagePosition.Error(exInner.Message);
                    }

                    throw new ExecutorExeption(ex.Message, ex);
                }
            }

            connection.Close();
        }

        /// <summary>
        /// Traced example "3-12 AddUsers.sql": the '-' at index 1 gives major 3, the first space at
        /// index 4 gives minor 12, and the first '.' at index 13 gives name "AddUsers" and
        /// extension "sql". Because the first dot is used, "1-2 a.b.sql" gives name "a" and
        /// extension "b.sql".
        /// </summary>
        private static void ParseFileName(string fileName, out int major, out int minor, out string name, out string extension)
        {
            try
            {
                // A missing '-', space or dot, or these characters in another order, makes
                // Substring or int.Parse throw.
                var delimitIndex = fileName.IndexOf('-');
                major = int.Parse(fileName.Substring(0, delimitIndex));
                var dotIndex = fileName.IndexOf(' ');
                minor = int.Parse(fileName.Substring(delimitIndex + 1, dotIndex - delimitIndex - 1));
                var lastDot = fileName.IndexOf('.');
                name = fileName.Substring(dotIndex + 1, lastDot - dotIndex - 1);
                extension = fileName.Substring(lastDot + 1, fileName.Length - lastDot - 1);
            }
            catch (Exception ex)
            {
                // Every parse error becomes an ExecutorExeption that carries the original message;
                // the file name appears only in the log.
                messagePosition.Error(DialogSerializerFunctionType.FreeDatabase(2567) +
                    fileName);
                throw new ExecutorExeption(ex.Message);
            }
        }

        /// <summary>
        /// Keeps input order and drops a script when any history entry's CompareTo returns 0
        /// against it. Null history means every script runs. Each script scans the whole history,
        /// so the cost grows with both counts.
        /// </summary>
        private static IEnumerable<ScriptEntry> SelectNotExecuted(IEnumerable<ScriptEntry> scripts,
            IEnumerable<ScriptEntry> executed)
        {
            if (scripts == null)
            {
                throw new ArgumentNullException(DialogSerializerFunctionType.FreeDatabase(2614));
            }

            var execList = new List<ScriptEntry>();
            foreach (var writing in scripts)
            {
                var exists = false;
                if (executed != null)
                {
                    exists = executed.Any(done => done.CompareTo(writing) == 0);
                }

                if (!exists)
                {
                    execList.Add(writing);
                }
            }

            messagePosition.Info(DialogSerializerFunctionType.FreeDatabase(2631) +
                execList.Count);

            return execList;
        }

        /// <summary>
        /// Nests entries three levels deep, by versionList, previousOutput and logDisposed, each
        /// level sorted ascending, so iterating Values gives execution order. For example,
        /// (2,1,"b"), (1,3,"a") and (2,1,"a") give {1:{3:{a}}, 2:{1:{a,b}}}. Name keys use the
        /// default string comparer.
        /// </summary>
        private static SortedList<int, SortedList<int, SortedList<string, ScriptEntry>>> GroupByVersion(
            IEnumerable<ScriptEntry> scripts)
        {
            var executeCont = new SortedList<int, SortedList<int, SortedList<string, ScriptEntry>>>();
            foreach (var writing in scripts)
            {
                // The first entry of a major version builds both inner levels at once.
                if (!executeCont.ContainsKey(writing.versionList))
                {
                    var minorCont = new SortedList<int, SortedList<string, ScriptEntry>>();
                    var scriptCont = new SortedList<string, ScriptEntry>();
                    scriptCont.Add(writing.logDisposed, writing);
                    minorCont.Add(writing.previousOutput, scriptCont);
                    executeCont.Add(writing.versionList, minorCont);
                }
                else
                {
                    if (executeCont[writing.versionList].ContainsKey(writing.previousOutput))
                    {
                        if (executeCont[writing.versionList][writing.previousOutput]
                            .ContainsKey(writing.logDisposed))
                        {
                            // A repeated key triple throws here, before any script of the run
                            // executes.
                            throw new ExecutorExeption(string.Format(DialogSerializerFunctionType.FreeDatabase(2672),
                                writing.versionList, writing.previousOutput, writing.logDisposed));
                        }

                        executeCont[writing.versionList][writing.previousOutput]
                            .Add(writing.logDisposed, writing);
                    }
                    else
                    {
                        var scriptCont = new SortedList<string, ScriptEntry>();
                        scriptCont.Add(writing.logDisposed, writing);
                        executeCont[writing.versionList].Add(writing.previousOutput, scriptCont);
                    }
                }
            }

            return executeCont;
        }
    }
}

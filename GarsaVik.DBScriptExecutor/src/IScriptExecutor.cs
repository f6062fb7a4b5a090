/*
 * Declares the public executor contract: three ReduceAssistant overloads that differ only in
 * whether the first argument is a ScriptEntry sequence, one string or a string list. The
 * DataProvider and ScriptMode enums sit beside it in another namespace.
 */
using System.Collections.Generic;
using DBScriptExecutor;

namespace GarsaVik.DBScriptExecutor
{
    public interface IScriptExecutor
    {  
        #region Private
        void ReduceAssistant(IEnumerable<ScriptEntry> versionList, string previousOutput, string logDisposed, ScriptMode @lock, bool childLog);
        void ReduceAssistant(string versionList, string previousOutput, string logDisposed, ScriptMode @lock, bool childLog);
        void ReduceAssistant(IList<string> versionList, string previousOutput, string logDisposed, ScriptMode @lock, bool childLog);
        #endregion
    }
}

namespace DBScriptExecutor
{
    public enum DataProvider
    {
        SqlServer,
        SqlServerCe,
        PostgreSql,
    }

    public enum ScriptMode
    {
        /// <summary>
        /// Members number from zero, so default(ScriptMode) is NotDefenition.
        /// </summary>
        NotDefenition,
        Create,
        Alter,
        Del,
        CreateClear,
    }
}

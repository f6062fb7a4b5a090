using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarsaVik.DBScriptExecutor;
using Xunit;

namespace Tests.DBScriptExecutor
{
    // The executors' SQL, file pattern, separators and messages sit in the hidden string table, so
    // these tests reach the rules that need none of it: the script's file name, its run order, the
    // history match and the USE check.
    public class DBScriptExecutorTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;

        private static ScriptEntry Script(string fileName)
        {
            var args = new object[] { fileName, 0, 0, null, null };
            typeof(ScriptExecutorBase).GetMethod("ParseFileName", Private).Invoke(null, args);
            return new ScriptEntry((int)args[1], (int)args[2], (string)args[3], (string)args[4],
                "script of " + fileName, "folder", fileName);
        }

        [Fact]
        public void FileNameGivesMajorMinorNameAndExtension()
        {
            var script = Script("3-12 AddUsers.sql");
            Assert.Equal(3, script.versionList);
            Assert.Equal(12, script.previousOutput);
            Assert.Equal("AddUsers", script.logDisposed);
            Assert.Equal("sql", script.@lock);
        }

        [Fact]
        public void ScriptsRunByMajorThenMinorAsNumbersThenName()
        {
            var scripts = new[] { "2-1 b.sql", "1-10 a.sql", "1-2 c.sql", "1-2 a.sql" }.Select(Script).ToList();
            var grouped = (SortedList<int, SortedList<int, SortedList<string, ScriptEntry>>>)
                typeof(ScriptExecutorBase).GetMethod("GroupByVersion", Private).Invoke(null, new object[] { scripts });

            var order = grouped.Values.SelectMany(minor => minor.Values).SelectMany(names => names.Values)
                .Select(s => s.messageToken);
            Assert.Equal(new[] { "1-2 a.sql", "1-2 c.sql", "1-10 a.sql", "2-1 b.sql" }, order);
            Assert.Equal(new[] { 1, 2 }, grouped.Keys);
        }

        [Fact]
        public void HistoryRowMatchesScriptByVersionNameAndExtensionOnly()
        {
            var script = Script("1-2 a.sql");
            var historyRow = new ScriptEntry(1, 2, "a", "sql", "", "", "");
            Assert.Equal(0, historyRow.CompareTo(script));
            Assert.NotEqual(0, new ScriptEntry(1, 2, "a", "txt", "", "", "").CompareTo(script));
            Assert.Equal(-1, historyRow.CompareTo(Script("1-10 a.sql")));
            Assert.Equal(1, Script("2-0 a.sql").CompareTo(historyRow));
        }

        private static int UseStatements(string script)
        {
            var check = typeof(ExecutorFactory).Assembly.GetType("GarsaVik.DBScriptExecutor.UseStatementCounter");
            return (int)check.GetMethod("FreeComponent").Invoke(null, new object[] { script });
        }

        [Fact]
        public void UseCheckCountsUseStatementsInEveryGoBatch()
        {
            Assert.Equal(0, UseStatements("CREATE TABLE [Users] ([Id] int NOT NULL)\r\nGO\r\nSELECT 'USE master' AS [Text]"));
            Assert.Equal(2, UseStatements("USE [master]\r\nGO\r\nSELECT 1\r\nGO\r\nuse tempdb\r\nGO"));
        }
    }
}

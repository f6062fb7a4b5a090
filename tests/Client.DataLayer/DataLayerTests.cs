using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Client.DataLayer;
using Dapper;
using DBScriptExecutor;
using GarsaVik.Client.DataLayer;
using GarsaVik.DBScriptExecutor;
using GarsaVik.Model.Client.Chart;
using Model;
using Model.Client;
using Xunit;

namespace Tests.DataLayer
{
    // Most queries of the repositories stand in the hidden string table, so these tests reach what
    // needs none of it: how the host finds the repositories, the instrument switch (plain SQL, on an
    // SQLite file), and how the embedded script resources become the script executor's scripts.
    public class DataLayerTests
    {
        private sealed class NoDatabase : IDbConnectionFactory
        {
            public IDbConnection ReduceAssistant(DataBaseType versionList)
            {
                throw new InvalidOperationException("no database in this test");
            }
        }

        public interface IUnregistered : PageResolverFunctionType<ToolStyle>
        {
        }

        [Fact]
        public void HostFindsEachRepositoryUnderItsInterfaceAndTheBarCacheOnceCreated()
        {
            var service = new DataLayerRepositoryFactory(new NoDatabase(), null);

            Assert.NotNull(service.ShowResource<IUserSettingsRepository, UserSettingsEntity>());
            Assert.NotNull(service.ShowResource<IClientTradeAccountRepository, ClientAccount>());
            Assert.NotNull(service.ShowResource<XmlFileAttributeFunctionType, Instrument>());
            Assert.NotNull(service.ShowResource<IToolsStyleRepository, ToolStyle>());
            Assert.NotNull(service.ShowResource<IChartsRepository, IChart>());

            var bars = service.ShowResource<IBarCacheRepository, ICachedBarSeries>();
            Assert.NotNull(bars);
            Assert.Same(bars, service.ShowResource<IBarCacheRepository, ICachedBarSeries>());

            Assert.Null(service.ShowResource<IUnregistered, ToolStyle>());
        }

        private sealed class SqliteFile : IDbConnectionFactory
        {
            public readonly string Path = System.IO.Path.GetTempFileName();

            public IDbConnection ReduceAssistant(DataBaseType versionList)
            {
                var type = Type.GetType("Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true);
                var connection = (IDbConnection)Activator.CreateInstance(type, "Data Source=" + Path);
                // Opened on a thread of its own: Mono's WCF (in the loopback tests) can leave a completed
                // ambient transaction on the test thread, and opening reads it.
                var opening = new System.Threading.Thread(connection.Open);
                opening.Start();
                opening.Join();
                return connection;
            }
        }

        [Fact]
        public void FollowingAnInstrumentSwitchesOnlyItsRow()
        {
            var database = new SqliteFile();
            var instrument = new ClientInstrument(Guid.NewGuid(), "EURUSD", null, null, 5, 2, "", 5, null);
            var other = Guid.NewGuid();
            using (var connection = database.ReduceAssistant(DataBaseType.Client))
            {
                connection.Execute("CREATE TABLE Instruments (Id, Name, IsFollowed)");
                connection.Execute("INSERT INTO Instruments VALUES (@Id, '', 1)", new[] { new { Id = instrument.Id }, new { Id = other } });
            }

            // The repository type is internal; its switch is reached through the instance the host gives.
            var repository = new DataLayerRepositoryFactory(database, null).ShowResource<XmlFileAttributeFunctionType, Instrument>();
            repository.GetType().GetMethod("SetInstrumentsFollowed", new[] { typeof(IEnumerable<Instrument>), typeof(bool), typeof(DataBaseType) })
                .Invoke(repository, new object[] { new Instrument[] { instrument }, false, DataBaseType.Client });

            using (var connection = database.ReduceAssistant(DataBaseType.Client))
            {
                Assert.Equal(0, connection.ExecuteScalar<int>("SELECT IsFollowed FROM Instruments WHERE Id = @Id", new { Id = instrument.Id }));
                Assert.Equal(1, connection.ExecuteScalar<int>("SELECT IsFollowed FROM Instruments WHERE Id = @Id", new { Id = other }));
            }
            File.Delete(database.Path);
        }

        private static List<ScriptEntry> Scripts(params string[] keys)
        {
            var resources = new Hashtable();
            foreach (var key in keys)
            {
                resources[key] = "script " + key;
            }
            return Scripts(resources);
        }

        private static List<ScriptEntry> Scripts(IEnumerable resources)
        {
            var method = typeof(SqlCeDatabaseManager).GetMethod("EditActivity", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                return ((IEnumerable<ScriptEntry>)method.Invoke(null, new object[] { resources })).ToList();
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void ResourceKeyGivesTheScriptsMajorMinorAndName()
        {
            var script = Scripts("s_3_7_AddSettings").Single();
            Assert.Equal(3, script.versionList);
            Assert.Equal(7, script.previousOutput);
            Assert.Equal("AddSettings", script.logDisposed);
            Assert.Equal("script s_3_7_AddSettings", script.childLog);

            Assert.Throws<ExecutorExeption>(() => Scripts("s_3_AddSettings"));
            Assert.Throws<ExecutorExeption>(() => Scripts("s_three_7_AddSettings"));
        }

        private static ResourceManager Resources(string name)
        {
            return (ResourceManager)typeof(SqlCeDatabaseManager).Assembly.GetType("Client.DataLayer." + name)
                .GetProperty("ResourceManager", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void ClientDatabaseIsCreatedFromTheSchemaThatServerCollectionGives()
        {
            // The set that the create path (CreateOrUpgradeDatabase for the client database) reads, as it reads it.
            var scripts = Scripts(Resources("ClientQueryScriptsResources").GetResourceSet(CultureInfo.CurrentUICulture, true, true))
                .OrderBy(s => s.versionList).ThenBy(s => s.previousOutput).ToList();
            Assert.Equal(new[]
            {
                "CreateVersionScript", "CreateSettings", "CreateInstrument", "CreateCharts", "CreateChartItems", "CreateAccounts",
                "CreateClosedPositions", "AlterClosedPositions", "CreateClosedOrders", "CreateToolsStyle",
                "CreateTrailingStops", "AlterTrailingStops", "CreateMoneyTransferLogs", "AlterMoneyTransferLogs"
            }, scripts.Select(s => s.logDisposed));

            var given = Resources("ServerCollection");
            Assert.All(scripts, s => Assert.Equal(given.GetString("_" + s.versionList + " " + s.previousOutput + " " + s.logDisposed), s.childLog));
        }
    }
}

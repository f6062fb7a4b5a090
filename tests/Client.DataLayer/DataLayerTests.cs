using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Client.DataLayer;
using DBScriptExecutor;
using GarsaVik.Client.DataLayer;
using GarsaVik.DBScriptExecutor;
using GarsaVik.Model.Client.Chart;
using Model;
using Model.Client;
using Xunit;

namespace Tests.DataLayer
{
    // The queries of the repositories stand in the hidden string table, so these tests reach what
    // needs none of it: how the host finds the repositories, and how the embedded script resources
    // become the script executor's scripts.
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

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Threading;
using Client.Chart;
using Client.Components;
using Client.Contracts;
using Client.DataLayer;
using Client.ProgramSettings;
using Client.UIX;
using Client.View;
using Common.UI;
using GarsaVik.Client.Infrastructure;
using GarsaVik.Client.Infrastructure.Development.Compilation;
using GarsaVik.Client.UIX.ClientSettings;
using GarsaVik.Client.ViewModel.ContextMenu;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Optimization;
using GarsaVik.Client.ViewModel.Programming;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.Client.Chart;
using Model;
using Model.Client;
using NLog;

namespace Client.Loader
{
    [Export(typeof(IMefHost))]
    internal sealed class TerminalMefHost : IMefHost
    {
        private static readonly Logger Log = DomainEventArgsTreeNodeEditor.FreeDatabase();

        private readonly CompositionContainer container;

        [Import]
        private IUserInterface UI { get; set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        internal TerminalMefHost(IProgramSettings settings)
        {
            container = new CompositionContainer(new TypeCatalog(new[] { StubManagerTreeNodeEditor.FreeDatabase(typeof (ApplicationExitEventExport).TypeHandle) }));

            var dispatcherContext = new DispatcherSynchronizationContext(PackageTokenTreeNodeEditor.FreeDatabase());

            SqlCeConnectionFactory = new SqlCeDatabaseManager(settings);

            var eventManager = new DomainEventService();

            var repositoryFactory = new DataLayerRepositoryFactory(SqlCeConnectionFactory, eventManager);
            var settingsManager = new InstallerSettingsManager(settings, repositoryFactory);
            var programCulture = new ProgramCulture(settingsManager.CultureName);

            var testerRepository = new TesterRepository(settings, eventManager);

            var programManagementRepository = new ProgramManagementRepository(settings, eventManager);

            var toolStylesRepository = repositoryFactory.ShowResource<IToolsStyleRepository, ToolStyle>();
            var chartsRepository = repositoryFactory.ShowResource<IChartsRepository, IChart>();

            var exampleSourceRepository = new ExampleSourceRepository(settings, eventManager);
            var systemLog = new SystemLogService(eventManager, dispatcherContext);
            var operationsDecorator = new OperationsDecorator(eventManager, repositoryFactory, systemLog, dispatcherContext, settings);
            FakeErrorSender.SetLoginService(operationsDecorator);

            var clientTradeProcessor = new ClientTradeService(eventManager, operationsDecorator, systemLog, repositoryFactory);

            var instrumentsProcessor = new LiveInstrumentsProcessor(operationsDecorator, operationsDecorator, eventManager, repositoryFactory, clientTradeProcessor);

            var historyPositionProcessor = new ClientHistoryPositionProcessor(clientTradeProcessor.Current, eventManager, operationsDecorator, repositoryFactory, operationsDecorator, instrumentsProcessor);
            var builderTree = new BuilderTreeFunctionType(eventManager, instrumentsProcessor, dispatcherContext);

            var userManager = new UserManagerService(eventManager, operationsDecorator, instrumentsProcessor);

            var programDataProvider = new ProgramDataProvider(eventManager, clientTradeProcessor, historyPositionProcessor, systemLog, builderTree, userManager, programManagementRepository, settings);

            var programsManager = new ProgramsManager(eventManager, programDataProvider, programManagementRepository, exampleSourceRepository);

            var barSeriesFactory = new LiveBarSeriesFactory(eventManager, instrumentsProcessor, builderTree, programsManager);
            programDataProvider.BarSeriesFactory = barSeriesFactory;
            var chartsManager = new LiveChartsManager(barSeriesFactory,
                chartsRepository, instrumentsProcessor, builderTree, programsManager, eventManager);

            var directoryDesigner = new UserSettingsEntity(eventManager, operationsDecorator, repositoryFactory);
            var signalsProcessor = new SignalsProcessor(eventManager, operationsDecorator);

            var marketVmFactory = new FactoryMarketVm(eventManager);
            var instrumentsVm = new InstrumentsVm(instrumentsProcessor, eventManager, marketVmFactory);

            var programsVmManager = new ProgramsVmManager(programsManager, eventManager);
            var tradeVmFactory = new FactoryTradeVm(eventManager, clientTradeProcessor, instrumentsVm);
            var signalVmFactory = new FactorySignalVm(instrumentsVm);

            var userSettingsProvider = new UserSettingsProvider(settingsManager.GetThemeIndex(), repositoryFactory);
            var clientSettingsProvider = new XmlClientSettingsProvider(settings);
            clientSettingsProvider.SplitAddin();

            var reportsToolBarVm = new ReportsToolBarVm(eventManager, settings, instrumentsProcessor, historyPositionProcessor, clientTradeProcessor);
            var tradeVm = new TradeVm(clientTradeProcessor.Current, eventManager, tradeVmFactory, clientTradeProcessor, reportsToolBarVm);
            var testingContext = new TestingContext();
            var contextMenuCommands = new ContextMenuCommands();
            var testingReportsToolBarVm = new TestingReportsToolBarVm(eventManager, settings, instrumentsProcessor, historyPositionProcessor, clientTradeProcessor, testingContext);
            var reportsContext = new ReportsContext();
            var clientInfo = new TesterReportsContext();
            ((ReportsContext)clientInfo).IsTester = true;
            var analyseContext = new AnalyseContext();

            var optimizationContext = new OptimizationContext();
            var historyOrdersVm = new HistoryOrdersReportsVm(clientTradeProcessor, new FactoryHistoryTradeVm(clientTradeProcessor, instrumentsVm), historyPositionProcessor, reportsToolBarVm, eventManager, tradeVm, reportsContext);
            reportsContext.HistoryOrdersVm = historyOrdersVm;
            ((ReportsContext)clientInfo).HistoryOrdersVm = historyOrdersVm;
            analyseContext.HistoryOrdersVm = historyOrdersVm;

            var typeMap = new Dictionary<Type, object>();
            var programManagementContext = new ProgramManagementContext();

            var activityContext = new ManagementChartViewManager(ResourceTokenClientScope.FreeDatabase(), toolStylesRepository, typeMap, programManagementContext);

            try
            {
                CompositionContainer output = container;
                object[] root = new object[92];
                root[0] = this;

                root[1] = clientSettingsProvider.CurrentSettings;
                root[2] = clientSettingsProvider;

                root[3] = userManager;
                root[4] = userSettingsProvider;
                root[5] = new DialogFactory();

                root[6] = new PluginMain(settings, SqlCeConnectionFactory);

                root[7] = settings;
                root[8] = settingsManager;
                root[9] = new ChartViewManager(ResourceTokenClientScope.FreeDatabase(), toolStylesRepository, typeMap);

                root[10] = new WebPageAddresses();
                root[11] = new ModelMarketWatchFactory();

                root[12] = new ImmediateExecutionModelFactory();

                root[13] = new ModelMainToolBarFactory();

                root[14] = new ModelPositionWatchFactory();

                root[15] = new ModelHistoryOrdersFactory();

                root[16] = new ModelIndicatorsFactory();

                root[17] = new ContractsLocalizableStrings();

                root[18] = new StyleViewModel();

                root[19] = new ModelReportsFactory();

                root[20] = new ModelTesterMainToolBarFactory();

                root[21] = new WindowOrderManagement(eventManager, userSettingsProvider, clientSettingsProvider);

                root[22] = new MenuTabItemFactory();

                root[23] = new WorkspaceManagement(eventManager);

                root[24] = new ModelProgrammingFactory();

                root[25] = new ModelProgrammingErrorsFactory();

                root[26] = new ModelProgrammingExplorerFactory();

                root[27] = new MarketAnalysisLogsModelFactory();

                root[28] = new ProgrammingContext(settings, userManager);

                root[29] = testingContext;
                root[30] = contextMenuCommands;
                root[31] = programManagementContext;

                root[32] = new TesterChartViewManager(ResourceTokenClientScope.FreeDatabase(), toolStylesRepository, testingContext, typeMap);
                root[33] = new TesterProgramsVmManager(new FileConverterFunctionType(eventManager, testerRepository, exampleSourceRepository), eventManager);
                root[34] = marketVmFactory;

                root[35] = signalVmFactory;
                root[36] = new TestingChartsModelFactory();

                root[37] = new TestingExplorerModelFactory();

                root[38] = new TestingBalanceChartModelFactory();

                root[39] = new TestingTradeModelFactory();

                root[40] = new TestingHistoryModelFactory();

                root[41] = new TestingParametersModelFactory();

                root[42] = new TestingLogsModelFactory();

                root[43] = new DialogMessageJournal();

                root[44] = new ModelManagementMarketWatchFactory();

                root[45] = new ManagementChartsModelFactory();

                root[46] = new ManagementParametersModelFactory();

                root[47] = new ManagementExplorerModelFactory();

                root[48] = new ManagementIndicatorsModelFactory();

                root[49] = activityContext;
                root[50] = new ManagementWindowOrderManagement(eventManager, activityContext, userSettingsProvider, clientSettingsProvider);

                root[51] = new TestingReportsModelFactory();

                root[52] = new TestingReportsHistoryModelFactory();

                root[53] = new TestingReportsLogsModelFactory();

                root[54] = new TestingReportsTradeModelFactory();

                root[55] = testingReportsToolBarVm;
                root[56] = new OptimizationModelFactory();

                root[57] = new OptimizationExplorerModelFactory();

                root[58] = new OptimizationLogsModelFactory();

                root[59] = new OptimizationParametersModelFactory();

                root[60] = new OptimizationChartModelFactory();

                root[61] = optimizationContext;
                root[62] = eventManager;
                root[63] = operationsDecorator;
                root[64] = programCulture;
                root[65] = instrumentsProcessor;
                root[66] = clientTradeProcessor;
                root[67] = programsManager;
                root[68] = chartsManager;
                root[69] = systemLog;
                root[70] = directoryDesigner;
                root[71] = signalsProcessor;
                root[72] = new MathReportProcessor();

                root[73] = historyPositionProcessor;
                root[74] = builderTree;
                root[75] = tradeVm;
                root[76] = instrumentsVm;
                root[77] = reportsToolBarVm;
                root[78] = programsVmManager;

                root[79] = new MultiWindowPipeConnection(eventManager, dispatcherContext, "");

                root[80] = repositoryFactory;
                root[81] = programManagementRepository;

                root[82] = ProgramFactory.UserSources = new UserSourceRepository(settings, eventManager);

                root[83] = exampleSourceRepository;
                root[84] = testerRepository;
                root[85] = reportsContext;
                root[86] = new ModelHistoryOrdersReportsFactory();

                root[87] = analyseContext;
                root[88] = clientInfo;
                root[89] = new TesterWindowOrderFactory(userSettingsProvider);
                root[90] = barSeriesFactory;
                root[91] = new TradeToolBarViewModel();

                SolutionCollectionTreeNodeEditor.FreeDatabase(output, root);
            }
            catch (ChangeRejectedException ex)
            {
                BookmarkContextTreeNodeEditor.FreeDatabase(Log, DeploymentManagerTreeNodeEditor.FreeDatabase(1), ex);
                throw;
            }
            ProjectInvokerTreeNodeEditor.FreeDatabase(Log, DeploymentManagerTreeNodeEditor.FreeDatabase(28));
        }

        public SqlCeDatabaseManager SqlCeConnectionFactory { get; private set; }

        public void ShowResource(object part)
        {
            NetworkStackTreeNodeEditor.FreeDatabase(container, part);
        }

        public void SplitAddin(Action action)
        {
            UI.RunApplication(action);
        }
    }
}

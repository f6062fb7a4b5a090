/*
 * Builds the default workspace layouts from view factories that the MEF-imported user interface
 * supplies, reconciles them with workspaces saved earlier, and turns workspace names into
 * WorkspaceTab selections. CreateDefaultWorkspaces asks GetWorkspaceViewFactories for a
 * per-workspace subset of UserInterface.ViewFactories and hands it to one Create*Workspace
 * builder. Each builder wraps a single CreateLayout result, whose left, right and bottom tabs
 * AddTabItems fills, in a new ModelWorkspace. MergeSavedWorkspaces rebuilds those defaults and
 * keeps, for each one, the first saved workspace of the same name, replacing it with the default
 * only when GetLayoutVersion and IsNewerVersion mark the saved layout as older. The state shared
 * across calls is the chartContext given to the constructor, the imported UserInterface and the
 * SelectedWorkspace value.
 */
namespace Client.UIX
{
    using System.ComponentModel.Composition;
    using System.Linq;

    /// <summary>
    /// Exported to MEF as a IWorkspaceManagement. It builds the default workspace layouts, merges them
    /// with saved ones, and maps workspace names to WorkspaceTab values.
    /// </summary>
    [Export(typeof(Client.Contracts.IWorkspaceManagement))]
    public sealed class WorkspaceManagement : Client.Contracts.IWorkspaceManagement
    {
        #region Поля

        /// <summary>
        /// One static logger shared by every instance; MergeSavedWorkspaces is the only method here
        /// that writes to it, passing it to DockingPaneSetTreeNodeEditor.FreeDatabase together with
        /// each message.
        /// </summary>
        private static readonly NLog.Logger logger = BookmarkSiteTreeNodeEditor.FreeDatabase();

        /// <summary>
        /// Set once in the constructor and never reassigned. CreateDefaultWorkspaces passes this
        /// same object as the Model.IEventManager argument of CreateDiskWorkspace on both of its
        /// paths, so the charts of every disk workspace built by this instance share it.
        /// </summary>
        private readonly Model.DomainEventService chartContext;

        /// <summary>
        /// These four public names are compile-time constants, so code in other assemblies that
        /// reads them gets the value copied in at its own build time; changing a value here needs
        /// those assemblies rebuilt to see it.
        /// </summary>
        public const string ProgrammingWorkspaceName = "Programming";

        public const string TestingStrategyWorkspaceName = "TestingStrategy";

        public const string TestingReportsWorkspaceName = "TestingReports";

        public const string OptimizationWorkspaceName = "Optimization";

        private const string LayoutVersion1 = "0.0.30.0";

        private const string LayoutVersion2 = "1.2.1.0";

        private const string LayoutVersion3 = "1.2.0.0";

        private const string LayoutVersion4 = "0.45.0.0";

        private const string LayoutVersion5 = "1.3.0.0";

        private const string LayoutVersion6 = "1.3.0.0";

        private const string LayoutVersion7 = "1.3.0.0";

        private const string LayoutVersion8 = "1.3.0.0";

        private const string LayoutVersion9 = "1.3.5.0";

        #region Доступ к слоям и модулям

        /** Аналитика */
        private const string NewsLayer = "News";
        private const string ReportsLayer = "Reports";

        /** Информер */
        private const string InformerLayer = "IPATerminal";

        /** Провайдер котировок */
        private const string AnalyseLayer = "Analyse";

        /** Торговля */
        private const string TradeLayer = "Trade";

        #endregion

        /// <summary>
        /// Backing field for the imported UserInterface property; it is null until something
        /// assigns that property.
        /// </summary>
        private Client.Contracts.IUserInterface userInterface;

        /// <summary>
        /// Starts as default(WorkspaceTab), the member with numeric value 0, until SelectWorkspace
        /// assigns a value.
        /// </summary>
        private GarsaVik.Client.Contracts.WorkspaceTab selectedWorkspace;

        #region Структура рабочей области приложения

        /// <summary>
        /// chartContext is kept for the chart in the disk workspace, which is rebuilt on every
        /// CreateDefaultWorkspaces call.
        /// </summary>
        public WorkspaceManagement(Model.DomainEventService chartContext)
        {
            // No null check: a null chartContext is stored as is and only reaches ModelTabChart
            // when CreateDiskWorkspace runs.
            this.chartContext = chartContext;
        }

        #endregion

        #endregion

        #region Свойства

        /// <summary>
        /// MEF sets this import after construction, so GetWorkspaceViewFactories and everything that calls it
        /// need composition to be finished first.
        /// </summary>
        [Import]
        private Client.Contracts.IUserInterface UserInterface
        {
            get { return this.userInterface; }
            set { this.userInterface = value; }
        }

        /// <summary>
        /// In this class only SelectWorkspace assigns this value.
        /// </summary>
        public GarsaVik.Client.Contracts.WorkspaceTab SelectedWorkspace
        {
            get { return this.selectedWorkspace; }
            private set { this.selectedWorkspace = value; }
        }

        #endregion

        #region Методы

        #region Вспомогательные методы

        /// <summary>
        /// Wraps every view from views in its own ModelTabItem docked at dock and adds those items
        /// to tab in enumeration order, so a panel array of three views becomes three tab items in
        /// the same order. Callers must pass a non-null views; CreateLayout checks for null before
        /// calling. Null entries are not filtered here: they are handed to ModelTabItem.Add like
        /// any other view.
        /// </summary>
        private static void AddTabItems(GarsaVik.Client.Contracts.IViewState tab, System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> views, System.Windows.Controls.Dock dock)
        {
            System.Collections.Generic.IEnumerator<GarsaVik.Client.Contracts.IViewState> enumerator = AssistantContextClientScope.FreeDatabase(views);

            try
            {
                // The loop condition and the current element both come from helper calls on the
                // same enumerator, one view per pass.
                while (XmlFileResolverClientScope.FreeDatabase(enumerator))
                {
                    GarsaVik.Client.Contracts.IViewState view = DialogSerializerClientScope.FreeDatabase(enumerator);

                    // A new ModelTabItem for each view, all with the same dock side, so two views
                    // never share a tab item.
                    GarsaVik.Client.UIX.States.Models.ModelTabItem tabItem = new GarsaVik.Client.UIX.States.Models.ModelTabItem(dock);
                    tabItem.Add(view);
                    tab.Add(tabItem);
                }
            }
            finally
            {
                // Runs even when a ModelTabItem call or tab.Add throws, so once the loop is
                // entered the enumerator is always passed to
                // VectorAttributeTreeNodeEditor.FreeDatabase; the null check covers an enumerator
                // helper that returned null.
                if (enumerator != null) { VectorAttributeTreeNodeEditor.FreeDatabase(enumerator); }
            }
        }

        /// <summary>
        /// Assembles one ModelPluginAndComponentsNew layout. The three side tabs are always
        /// created, each with a caption from MemoryTreeTreeNodeEditor.FreeDatabase, even when their
        /// panel collection is null; a null collection only leaves that tab without items. toolBars
        /// and centralView are passed through unchanged, and centralView is null when the builder's
        /// factory lookup found nothing.
        /// </summary>
        private static GarsaVik.Client.Contracts.IViewState CreateLayout(
            string caption,
            System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> toolBars,
            System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> leftPanels,
            System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> rightPanels,
            System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> bottomPanels,
            GarsaVik.Client.Contracts.IViewState centralView)
        {
            // Левая рабочая область
            GarsaVik.Client.UIX.States.Models.ModelTab modelTabLeft = new
                GarsaVik.Client.UIX.States.Models.ModelTab(System.Windows.Controls.Dock.Left, GarsaVik.Client.Contracts.ViewDockPosition.Left, MemoryTreeTreeNodeEditor.FreeDatabase(29299));
            // Null means the workspace has no views on this side; the reports, programming and
            // testing builders pass null for some sides, and the empty tab still exists in the
            // layout.
            if (leftPanels != null)
            {
                AddTabItems(modelTabLeft, leftPanels, System.Windows.Controls.Dock.Left);
            }

            // Правая рабочая область 
            GarsaVik.Client.UIX.States.Models.ModelTab modelTabRight = new
                GarsaVik.Client.UIX.States.Models.ModelTab(System.Windows.Controls.Dock.Right, GarsaVik.Client.Contracts.ViewDockPosition.Right, MemoryTreeTreeNodeEditor.FreeDatabase(29308));
            if (rightPanels != null)
            {
                AddTabItems(modelTabRight, rightPanels, System.Windows.Controls.Dock.Right);
            }

            // Нижняя рабочая область
            GarsaVik.Client.UIX.States.Models.ModelTab modelTabBottom = new
                GarsaVik.Client.UIX.States.Models.ModelTab(System.Windows.Controls.Dock.Bottom, GarsaVik.Client.Contracts.ViewDockPosition.Bottom, MemoryTreeTreeNodeEditor.FreeDatabase(29319));
            // Bottom views are added in array order, so the first element of a builder's bottom
            // array becomes the first bottom tab item.
            if (bottomPanels != null)
            {
                AddTabItems(modelTabBottom, bottomPanels, System.Windows.Controls.Dock.Bottom);
            }

            // The property names do not follow the sides: LeftViewState takes the left tab,
            // RightViewState the right, BottomViewState the bottom, ToolBarViewStates the toolbars and
            // CentreViewState the central view.
            GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew returnValue = new
                GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew(caption)
            {
                ToolBarViewStates = toolBars,
                LeftViewState = modelTabLeft,
                RightViewState = modelTabRight,
                BottomViewState = modelTabBottom,
                CentreViewState = centralView
            };

            return returnValue;
        }

        #endregion
        #region Информационные публикации контроллеров

        /** Диск */

        private static GarsaVik.Client.Contracts.IViewState CreateDiskWorkspace(System.Collections.Generic.IList<Client.Contracts.IViewFactory> factories, Model.IEventManager chartContext)
        {
            // The workspace and its single layout share one caption key. GetLayoutVersion and
            // MergeSavedWorkspaces match saved workspaces by this name, so if it changes, the saved
            // layout under the old name is dropped on the next merge.
            GarsaVik.Client.UIX.States.Models.ModelWorkspace returnValue = new
                GarsaVik.Client.UIX.States.Models.ModelWorkspace(MemoryTreeTreeNodeEditor.FreeDatabase(29332));

            /** Формирование рабочей области диска */

            // Сервисные модули
            Client.Contracts.IViewFactory informerViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29809)));
            // This lookup and its neighbours run FirstOrDefault over the list that
            // GetWorkspaceViewFactories built for this workspace, so a factory is found only if
            // that list holds it. When several factories have a Description that
            // ActionTokenTreeNodeEditor.FreeDatabase accepts against the key, the first one in the
            // list wins, and a miss gives null rather than an exception.
            Client.Contracts.IViewFactory valueProviderViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29834)));
            Client.Contracts.IViewFactory objectProviderViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29863)));
            Client.Contracts.IViewFactory webViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29884)));
            Client.Contracts.IViewFactory formatEmulatorViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913)));
            Client.Contracts.IViewFactory objectProviderManagerEditor = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29922)));

            // Every view state below starts as null and is created only when its factory was
            // found, so any panel entry can stay null and reaches CreateLayout's arrays as such.
            GarsaVik.Client.Contracts.IViewState informerView = default(GarsaVik.Client.Contracts.IViewState);
            if (informerViewManager != null) { informerView = informerViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState objectProvider = default(GarsaVik.Client.Contracts.IViewState);
            if (objectProviderViewManager != null) { objectProvider = objectProviderViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState valueProviderView = default(GarsaVik.Client.Contracts.IViewState);
            if (valueProviderViewManager != null) { valueProviderView = valueProviderViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState formatEmulator = default(GarsaVik.Client.Contracts.IViewState);
            if (formatEmulatorViewManager != null) { formatEmulator = formatEmulatorViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState webView = default(GarsaVik.Client.Contracts.IViewState);
            if (webViewManager != null) { webView = webViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState objectProviderManager = default(GarsaVik.Client.Contracts.IViewState);
            if (objectProviderManagerEditor != null) { objectProviderManager = objectProviderManagerEditor.CreateViewState(); }

            // Инструментальные панели
            GarsaVik.Client.UIX.States.Models.ModelTabChart chartView = new
                GarsaVik.Client.UIX.States.Models.ModelTabChart(true, chartContext);

            // The chart built just above is the central view: it is constructed with true and the
            // chartContext argument, and it is the only view in these builders that receives that
            // context. The four toolbar models are created directly, not through factories, so
            // they are present whatever factories are available.
            GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelTimeFrameToolBar timeFrameToolBar =
                new GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelTimeFrameToolBar();

            GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelToolsToolBar toolsToolBar =
                new GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelToolsToolBar();

            GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelStyleToolBar styleToolBar =
                new GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelStyleToolBar();

            GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelTradeToolBar tradeToolBar =
                new GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelTradeToolBar();

            // The toolbar list comes from QueueHelperClientScope.FreeDatabase, and each model is
            // then passed with it to MenuSiteClientScope.FreeDatabase in the order trade, market
            // analysis, time frame, tools, style, before the list is handed to CreateLayout as the
            // toolbar collection.
            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> toolBars = QueueHelperClientScope.FreeDatabase();

            MenuSiteClientScope.FreeDatabase(toolBars, tradeToolBar);
            MenuSiteClientScope.FreeDatabase(toolBars, new GarsaVik.Client.Components.Components.MarketAnalysis.ToolBar.Models.MarketAnalysisToolBarModel());
            MenuSiteClientScope.FreeDatabase(toolBars, timeFrameToolBar);
            MenuSiteClientScope.FreeDatabase(toolBars, toolsToolBar);
            MenuSiteClientScope.FreeDatabase(toolBars, styleToolBar);

            // Left gets the informer and then the object-provider manager, right only the object
            // provider, bottom the value provider, web and format emulator views in that order,
            // and the chart is central.
            returnValue.Add(CreateLayout(MemoryTreeTreeNodeEditor.FreeDatabase(29332), toolBars, new GarsaVik.Client.Contracts.IViewState[] { informerView, objectProviderManager }, new GarsaVik.Client.Contracts.IViewState[] { objectProvider }, new GarsaVik.Client.Contracts.IViewState[] { valueProviderView, webView, formatEmulator }, chartView));

            return returnValue;
        }

        /** Аналитика */

        private static GarsaVik.Client.Contracts.IViewState CreateReportsWorkspace(System.Collections.Generic.IList<Client.Contracts.IViewFactory> factories)
        {
            // This caption key is also the key used below to find the central reports view's
            // factory by Description, and the key that GetWorkspaceViewFactories and
            // GetLayoutVersion compare names against for this workspace.
            GarsaVik.Client.UIX.States.Models.ModelWorkspace returnValue = new
                GarsaVik.Client.UIX.States.Models.ModelWorkspace(MemoryTreeTreeNodeEditor.FreeDatabase(29347));

            // The reports toolbar is this workspace's only toolbar.
            GarsaVik.Client.UIX.States.ToolBarPanels.Models.Reports.ModelReportsToolBar reportsToolbar =
                new GarsaVik.Client.UIX.States.ToolBarPanels.Models.Reports.ModelReportsToolBar();

            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> toolBars = QueueHelperClientScope.FreeDatabase();

            MenuSiteClientScope.FreeDatabase(toolBars, reportsToolbar);

            /** Формирование рабочей области блока Аналитика */

            // Сервисные модули
            Client.Contracts.IViewFactory valueProviderViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29834)));
            Client.Contracts.IViewFactory reportsViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29347)));
            // Matched by type with is, which also accepts any subclass of
            // ModelHistoryOrdersReportsFactory; the first such factory in the list wins.
            Client.Contracts.IViewFactory formLoaderViewManager = factories.FirstOrDefault(factory => factory is Client.Components.ModelHistoryOrdersReportsFactory);
            // Uses the same Description key as CreateDiskWorkspace's format emulator lookup, so
            // the same factory, if present in both lists, serves both workspaces.
            Client.Contracts.IViewFactory objectProviderViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913)));

            GarsaVik.Client.Contracts.IViewState valueProviderView = default(GarsaVik.Client.Contracts.IViewState);
            if (valueProviderViewManager != null) { valueProviderView = valueProviderViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState formLoaderView = default(GarsaVik.Client.Contracts.IViewState);
            if (formLoaderViewManager != null) { formLoaderView = formLoaderViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState reportsView = default(GarsaVik.Client.Contracts.IViewState);
            if (reportsViewManager != null) { reportsView = reportsViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState objectProviderView = default(GarsaVik.Client.Contracts.IViewState);
            if (objectProviderViewManager != null) { objectProviderView = objectProviderViewManager.CreateViewState(); }

            // No left or right panels: CreateLayout still builds those two tabs but leaves them
            // empty. Bottom order is value provider, form loader, object provider, and a factory
            // missing from the list leaves a null in that array.
            returnValue.Add(CreateLayout(MemoryTreeTreeNodeEditor.FreeDatabase(29347), toolBars, null, null, new GarsaVik.Client.Contracts.IViewState[] { valueProviderView, formLoaderView, objectProviderView }, reportsView));

            return returnValue;
        }

        /** Программирование */

        private static GarsaVik.Client.Contracts.IViewState CreateProgrammingWorkspace(System.Collections.Generic.IList<Client.Contracts.IViewFactory> factories)
        {
            // One key serves as the workspace caption, the layout caption and the Description
            // match for the central programming view's factory.
            GarsaVik.Client.UIX.States.Models.ModelWorkspace returnValue = new
            GarsaVik.Client.UIX.States.Models.ModelWorkspace(MemoryTreeTreeNodeEditor.FreeDatabase(5991));

            GarsaVik.Client.UIX.States.ToolBarPanels.Models.Programming.ModelProgrammingToolBar designerToolbar =
            new GarsaVik.Client.UIX.States.ToolBarPanels.Models.Programming.ModelProgrammingToolBar();

            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> toolBars = QueueHelperClientScope.FreeDatabase();

            MenuSiteClientScope.FreeDatabase(toolBars, designerToolbar);

            /** Формирование рабочей области блока Программирование */

            // Сервисные модули
            Client.Contracts.IViewFactory programmingViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(5991)));
            // The two keys used here and on the next line appear in no other builder, while the
            // object-provider manager lookup below shares its key with CreateDiskWorkspace's
            // format emulator and CreateReportsWorkspace's object provider.
            Client.Contracts.IViewFactory valueProviderViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29961)));
            Client.Contracts.IViewFactory informerViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29982)));
            Client.Contracts.IViewFactory objectProviderManagerViewManager = factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913)));

            GarsaVik.Client.Contracts.IViewState valueProviderView = default(GarsaVik.Client.Contracts.IViewState);
            if (valueProviderViewManager != null) { valueProviderView = valueProviderViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState informerView = default(GarsaVik.Client.Contracts.IViewState);
            if (informerViewManager != null) { informerView = informerViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState programmingView = default(GarsaVik.Client.Contracts.IViewState);
            if (programmingViewManager != null) { programmingView = programmingViewManager.CreateViewState(); }

            GarsaVik.Client.Contracts.IViewState objectProviderManagerView = default(GarsaVik.Client.Contracts.IViewState);
            if (objectProviderManagerViewManager != null) { objectProviderManagerView = objectProviderManagerViewManager.CreateViewState(); }

            // Left holds only the informer, right is null, bottom has the value provider and then
            // the object-provider manager, and the programming view is central.
            returnValue.Add(CreateLayout(MemoryTreeTreeNodeEditor.FreeDatabase(5991), toolBars, new GarsaVik.Client.Contracts.IViewState[] { informerView }, null, new GarsaVik.Client.Contracts.IViewState[] { valueProviderView, objectProviderManagerView }, programmingView));

            return returnValue;
        }

        /// <summary>
        /// Turns a possibly null factory into a view state. A null factory, which is what
        /// FirstOrDefault returns on a miss, gives a null view instead of a NullReferenceException,
        /// so a missing component leaves a gap in the layout rather than stopping the build.
        /// </summary>
        private static GarsaVik.Client.Contracts.IViewState CreateView(Client.Contracts.IViewFactory factory)
        {
            if (factory == null) { return null; }
            return factory.CreateViewState();
        }

        /** Тестирование стратегий */

        private static GarsaVik.Client.Contracts.IViewState CreateStrategyTestingWorkspace(System.Collections.Generic.IList<Client.Contracts.IViewFactory> factories)
        {
            // From here on the builders match most factories by type with is, which also accepts
            // subclasses, rather than by Description.
            GarsaVik.Client.UIX.States.Models.ModelWorkspace returnValue = new
                GarsaVik.Client.UIX.States.Models.ModelWorkspace(MemoryTreeTreeNodeEditor.FreeDatabase(5960));

            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> toolBars = QueueHelperClientScope.FreeDatabase();

            // Both toolbars are created directly: the testing trade toolbar first, then the
            // strategy testing toolbar.
            MenuSiteClientScope.FreeDatabase(toolBars, new GarsaVik.Client.UIX.States.ToolBarPanels.Models.Testing.ModelTestingTradeToolBar());
            MenuSiteClientScope.FreeDatabase(toolBars, new GarsaVik.Client.Components.Components.TestingStrategies.ToolBar.TestingStrategyToolBarModel());

            // Левая панель
            GarsaVik.Client.Contracts.IViewState driveLoaderView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingExplorerModelFactory));

            // Нижняя панель
            GarsaVik.Client.Contracts.IViewState packageDesignerView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingTradeModelFactory));
            GarsaVik.Client.Contracts.IViewState directoryManagerView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingHistoryModelFactory));

            // Центральная часть
            GarsaVik.Client.Contracts.IViewState centralView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingChartsModelFactory));

            // The balance chart view is not central: it goes first in the bottom array, ahead of
            // the trade, history and logs views.
            GarsaVik.Client.Contracts.IViewState pcitureSerializerView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingBalanceChartModelFactory));

            // Правая панель
            GarsaVik.Client.Contracts.IViewState pluginSetView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingParametersModelFactory));

            GarsaVik.Client.Contracts.IViewState editorAttributeView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingLogsModelFactory));

            // Left takes the explorer view, right the parameters view, and bottom four views in
            // the order balance chart, trade, history, logs; the charts view is central.
            returnValue.Add(CreateLayout(MemoryTreeTreeNodeEditor.FreeDatabase(5960),
                toolBars, new GarsaVik.Client.Contracts.IViewState[] { driveLoaderView },
                new GarsaVik.Client.Contracts.IViewState[] { pluginSetView },
                new GarsaVik.Client.Contracts.IViewState[] { pcitureSerializerView, packageDesignerView, directoryManagerView, editorAttributeView }, centralView));

            return returnValue;
        }

        /** Торговля */
        private static GarsaVik.Client.Contracts.IViewState CreateTradingWorkspace(
           System.Collections.Generic.IList<Client.Contracts.IViewFactory> factories)
        {
            GarsaVik.Client.UIX.States.Models.ModelWorkspace returnValue = new
                GarsaVik.Client.UIX.States.Models.ModelWorkspace(MemoryTreeTreeNodeEditor.FreeDatabase(29362));

            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> toolBars = QueueHelperClientScope.FreeDatabase();

            // Four toolbars in this order. The main chart toolbar is built with a string from
            // MemoryTreeTreeNodeEditor.FreeDatabase and, like the ATS dextral toolbar, is typed to
            // IManagementChartViewManager.
            MenuSiteClientScope.FreeDatabase(toolBars, new GarsaVik.Client.UIX.States.ToolBarPanels.Models.ModelTradeToolBar());
            MenuSiteClientScope.FreeDatabase(toolBars, new GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSMainToolBar.Models.ATSMainToolBarModel());
            MenuSiteClientScope.FreeDatabase(toolBars, new GarsaVik.Client.Chart.UI.ModelMainToolBar<GarsaVik.Client.ViewModel.Chart.IManagementChartViewManager>(MemoryTreeTreeNodeEditor.FreeDatabase(29373)));
            MenuSiteClientScope.FreeDatabase(toolBars, new GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSDextralToolBar.Models.ATSDextralToolBarModel<GarsaVik.Client.ViewModel.Chart.IManagementChartViewManager>());

            /** Инструментальные панели */
            GarsaVik.Client.Contracts.IViewState testingStrategyManagerView = CreateView(factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29834))));
            // These Description-keyed lookups reuse three keys from CreateDiskWorkspace, those of
            // its value provider, web view and format emulator, so the same factories, when both
            // lists contain them, feed both workspaces' bottom panels in the same order.
            GarsaVik.Client.Contracts.IViewState mchartView = CreateView(factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29884))));
            GarsaVik.Client.Contracts.IViewState gridTesterView = CreateView(factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913))));
            // The type-matched lookups pick the first factory that is of, or derives from, each
            // management factory type.
            GarsaVik.Client.Contracts.IViewState textFileContextView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.ManagementIndicatorsModelFactory));
            GarsaVik.Client.Contracts.IViewState centralView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.ManagementChartsModelFactory));
            GarsaVik.Client.Contracts.IViewState resourceProviderView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.ManagementParametersModelFactory));
            GarsaVik.Client.Contracts.IViewState contextConverterView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.ManagementExplorerModelFactory));
            // Found by Description rather than by type, and placed second on the left after the
            // explorer view.
            GarsaVik.Client.Contracts.IViewState gridDetailsView = CreateView(factories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(30017))));

            // Left: explorer, then the view found by Description; right: parameters, then
            // indicators; bottom: the three Description-keyed views; centre: the management charts
            // view.
            returnValue.Add(CreateLayout(MemoryTreeTreeNodeEditor.FreeDatabase(29362), toolBars, new GarsaVik.Client.Contracts.IViewState[] { contextConverterView, gridDetailsView }, new GarsaVik.Client.Contracts.IViewState[] { resourceProviderView, textFileContextView }, new GarsaVik.Client.Contracts.IViewState[] { testingStrategyManagerView, mchartView, gridTesterView }, centralView));

            return returnValue;
        }

        /** Тестирование */

        private static GarsaVik.Client.Contracts.IViewState CreateTestingWorkspace(System.Collections.Generic.IList<Client.Contracts.IViewFactory> factories)
        {
            GarsaVik.Client.UIX.States.Models.ModelWorkspace returnValue = new
                GarsaVik.Client.UIX.States.Models.ModelWorkspace(MemoryTreeTreeNodeEditor.FreeDatabase(5931));

            GarsaVik.Client.Components.Components.TestingReports.ToolBar.TestingReportsToolBarModel reportsToolbar =
                new GarsaVik.Client.Components.Components.TestingReports.ToolBar.TestingReportsToolBarModel();

            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> toolBars = QueueHelperClientScope.FreeDatabase();

            MenuSiteClientScope.FreeDatabase(toolBars, reportsToolbar);

            // Сервисные модули
            GarsaVik.Client.Contracts.IViewState testingReportsView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingReportsTradeModelFactory));
            // The reports model factory supplies the central view, while the trade, history and
            // logs report views go to the bottom in that order.
            GarsaVik.Client.Contracts.IViewState centralView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingReportsModelFactory));
            GarsaVik.Client.Contracts.IViewState projectManagerView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingReportsHistoryModelFactory));
            GarsaVik.Client.Contracts.IViewState editorQueueView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.TestingReportsLogsModelFactory));

            // No left or right panels, as in CreateReportsWorkspace; only the bottom tab gets
            // items.
            returnValue.Add(CreateLayout(MemoryTreeTreeNodeEditor.FreeDatabase(5931), toolBars, null, null,
                new GarsaVik.Client.Contracts.IViewState[] { testingReportsView, projectManagerView, editorQueueView
                }, centralView));

            return returnValue;
        }

        /** Оптимизация */
        private static GarsaVik.Client.Contracts.IViewState CreateOptimizationWorkspace(
           System.Collections.Generic.IList<Client.Contracts.IViewFactory> factories)
        {
            GarsaVik.Client.UIX.States.Models.ModelWorkspace returnValue = new
                GarsaVik.Client.UIX.States.Models.ModelWorkspace(MemoryTreeTreeNodeEditor.FreeDatabase(29420));

            // A single toolbar, the optimization toolbar.
            GarsaVik.Client.Components.Components.Optimization.ToolBar.OptimizationToolBarModel reportsToolbar =
                new GarsaVik.Client.Components.Components.Optimization.ToolBar.OptimizationToolBarModel();

            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> toolBars = QueueHelperClientScope.FreeDatabase();

            MenuSiteClientScope.FreeDatabase(toolBars, reportsToolbar);

            // Сервисные модули
            GarsaVik.Client.Contracts.IViewState gridView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.OptimizationExplorerModelFactory));
            // The central view is the optimization model view, not the explorer: the explorer goes
            // left, parameters right, and logs and then the chart go to the bottom.
            GarsaVik.Client.Contracts.IViewState parameterOptimizationView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.OptimizationModelFactory));
            GarsaVik.Client.Contracts.IViewState detailedResultsView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.OptimizationLogsModelFactory));
            GarsaVik.Client.Contracts.IViewState objectProviderView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.OptimizationParametersModelFactory));
            GarsaVik.Client.Contracts.IViewState webViewManagerView = CreateView(factories.FirstOrDefault(factory => factory is Client.Components.OptimizationChartModelFactory));

            returnValue.Add(CreateLayout(MemoryTreeTreeNodeEditor.FreeDatabase(29420), toolBars, new GarsaVik.Client.Contracts.IViewState[] { gridView },
                new GarsaVik.Client.Contracts.IViewState[] { objectProviderView }, new GarsaVik.Client.Contracts.IViewState[] { detailedResultsView, webViewManagerView
                }, parameterOptimizationView));

            return returnValue;
        }
        #endregion
        #region Поиск рабочих областей

        /// <summary>
        /// Depth-first, pre-order search: each view is tested before its ChildViews, and siblings
        /// are tried in enumeration order, so the first match in that order is returned. Example:
        /// with root children W1 and W2, where W1 holds layout L1 and W2 holds L2, a search for the
        /// layout type returns L1 without visiting W2.
        /// </summary>
        private static GarsaVik.Client.Contracts.IViewState FindView(System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> views, System.Type viewType, string name = null)
        {
            // This also ends the recursion: a view whose ChildViews is null contributes nothing.
            if (views == null) { return null; }
            {
                foreach (GarsaVik.Client.Contracts.IViewState view in views)
                {
                    // viewType is compared with the type FileSiteClientScope.FreeDatabase reports
                    // for view; DockViewInWorkspace and ResetWorkspaceToolMenu pass the
                    // ModelPluginAndComponentsNew type obtained through
                    // ReferenceInvokerTreeNodeEditor.FreeDatabase.
                    if (VectorTypeClientScope.FreeDatabase(FileSiteClientScope.FreeDatabase(view), viewType))
                    {
                        // A type match with the wrong name is not returned, but its children are
                        // still searched below.
                        if (name == null || ActionTokenTreeNodeEditor.FreeDatabase(name, view.Name))
                        {
                            {
                                return view;
                            }
                        }
                    }

                    // Only a non-null result stops the loop; otherwise the next sibling is tried.
                    GarsaVik.Client.Contracts.IViewState childView = FindView(view.ChildViews, viewType, name);
                    if (childView != null)
                        return childView;
                }
            }

            return null;
        }

        #endregion
        #region Замена информационных публикаций контроллеров

        /// <summary>
        /// Maps a workspace name to the layout version text MergeSavedWorkspaces expects for it.
        /// The names given to their workspaces by CreateTradingWorkspace,
        /// CreateProgrammingWorkspace, CreateStrategyTestingWorkspace and CreateTestingWorkspace
        /// share one version value, so changing it affects the merge check for all four together. A
        /// name with no branch is returned unchanged and then reaches IsNewerVersion as if it were
        /// version text.
        /// </summary>
        private static string GetLayoutVersion(string workspaceName)
        {
            // Compared with ==, which for strings is ordinal and case-sensitive, while
            // MergeSavedWorkspaces matches names through ActionTokenTreeNodeEditor.FreeDatabase.
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29445))
            {
                return MemoryTreeTreeNodeEditor.FreeDatabase(29477);
            }

            /** Аналитика */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29347))
            {
                return MemoryTreeTreeNodeEditor.FreeDatabase(29494);
            }

            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29454))
            {
                return MemoryTreeTreeNodeEditor.FreeDatabase(29509);
            }

            /** Диск */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29332))
            {
                return MemoryTreeTreeNodeEditor.FreeDatabase(29524);
            }

            /** Торговля, Программирование, Тестирование стратегий, Тестирование */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29362)
                || workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5991)
                || workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5960)
                || workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5931))
            {
                return MemoryTreeTreeNodeEditor.FreeDatabase(29541);
            }

            /** Оптимизация */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29420))
            {
                return MemoryTreeTreeNodeEditor.FreeDatabase(29556);
            }

            return workspaceName;
        }

        /// <summary>
        /// Both texts go through VectorEditorClientScope.FreeDatabase to become System.Version
        /// values, current first. The result is true only when
        /// ActivityFactoryClientScope.FreeDatabase returns exactly 1 for them; any other result,
        /// such as 0 or -1, returns false and makes MergeSavedWorkspaces keep the saved layout.
        /// </summary>
        private static bool IsNewerVersion(string currentVersionText, string savedVersionText)
        {
            System.Version currentVersion = VectorEditorClientScope.FreeDatabase(currentVersionText);
            System.Version savedVersion = VectorEditorClientScope.FreeDatabase(savedVersionText);

            if (ActivityFactoryClientScope.FreeDatabase(currentVersion, savedVersion) == 1)
            {
                return true;
            }

            return false;
        }


        #endregion
        #endregion
        #region Подготовка состояний контроллера для публикаций из серверов

        /// <summary>
        /// Returns the subset of UserInterface.ViewFactories that one workspace builder searches.
        /// Each branch looks up factories one at a time with FirstOrDefault and passes each result,
        /// null included when nothing matches, to ResourceDictionaryClientScope.FreeDatabase along
        /// with the list from DiskScopeClientScope.FreeDatabase. Branches are tested in order and
        /// the first equal name returns. Each call reads UserInterface afresh, so the result
        /// follows whatever factories it holds at that moment.
        /// </summary>
        public System.Collections.Generic.IList<Client.Contracts.IViewFactory> GetWorkspaceViewFactories(string workspaceName)
        {
            // When CommandListTreeNodeEditor.FreeDatabase accepts the name, every factory is
            // returned in a new List built by ToList, so changes to the returned list do not touch
            // UserInterface.ViewFactories.
            if (CommandListTreeNodeEditor.FreeDatabase(workspaceName))
                return UserInterface.ViewFactories.ToList();

            // This name, like the one checked two branches further down, gets only the
            // DiskScopeClientScope.FreeDatabase result, with no factories added.
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29445))
            {
                return DiskScopeClientScope.FreeDatabase();
            }

            /** Аналитика */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29347))
            {
                // These four lookups mirror those of CreateReportsWorkspace, so that builder finds
                // each of its factories here if UserInterface has it.
                System.Collections.Generic.List<Client.Contracts.IViewFactory> returnReports = DiskScopeClientScope.FreeDatabase();

                ResourceDictionaryClientScope.FreeDatabase(returnReports, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29834))));
                ResourceDictionaryClientScope.FreeDatabase(returnReports, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.ModelHistoryOrdersReportsFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnReports, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29347))));
                ResourceDictionaryClientScope.FreeDatabase(returnReports, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913))));

                return returnReports;
            }

            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29454))
            {
                return DiskScopeClientScope.FreeDatabase();
            }

            /** Диск */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29332))
            {
                // Each lookup searches the whole UserInterface.ViewFactories from its start, so
                // for one matcher only the first matching factory is ever passed on, even when
                // several share a Description or a type.
                System.Collections.Generic.List<Client.Contracts.IViewFactory> returnDisk = DiskScopeClientScope.FreeDatabase();

                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29809))));
                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.ImmediateExecutionModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29834))));
                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29863))));
                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29884))));
                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(30064))));
                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(30089))));
                ResourceDictionaryClientScope.FreeDatabase(returnDisk, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913))));

                return returnDisk;
            }

            /** Торговля */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29362))
            {
                // Holds the type- and Description-matched factories that CreateTradingWorkspace
                // looks for, including the three Description keys that it shares with the disk
                // list.
                System.Collections.Generic.List<Client.Contracts.IViewFactory> returnTrading = DiskScopeClientScope.FreeDatabase();

                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.ManagementExplorerModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(30017))));
                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.ManagementParametersModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.ManagementIndicatorsModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29834))));
                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29884))));
                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913))));
                ResourceDictionaryClientScope.FreeDatabase(returnTrading, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.ManagementChartsModelFactory));

                return returnTrading;
            }

            /** Программирование */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5991))
            {
                // The programming view's factory is matched with the workspace's own name key, as
                // in CreateProgrammingWorkspace.
                System.Collections.Generic.List<Client.Contracts.IViewFactory> returnProgramming = DiskScopeClientScope.FreeDatabase();

                ResourceDictionaryClientScope.FreeDatabase(returnProgramming, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(5991))));
                ResourceDictionaryClientScope.FreeDatabase(returnProgramming, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29961))));
                ResourceDictionaryClientScope.FreeDatabase(returnProgramming, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29982))));
                ResourceDictionaryClientScope.FreeDatabase(returnProgramming, UserInterface.ViewFactories.FirstOrDefault(factory => ActionTokenTreeNodeEditor.FreeDatabase(factory.Description, MemoryTreeTreeNodeEditor.FreeDatabase(29913))));

                return returnProgramming;
            }

            /** Тестирование стратегий */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5960))
            {
                // All eight lookups are by type, so a factory derived from one of these types is
                // picked up here when it comes first in UserInterface.ViewFactories.
                System.Collections.Generic.List<Client.Contracts.IViewFactory> returnStrategyTesting = DiskScopeClientScope.FreeDatabase();

                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Chart.ModelTesterMainToolBarFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingChartsModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingExplorerModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingParametersModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingBalanceChartModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingTradeModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingHistoryModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnStrategyTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingLogsModelFactory));

                return returnStrategyTesting;
            }

            /** Тестирование */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5931))
            {
                // Four report factories matched by type, the same four that CreateTestingWorkspace
                // places.
                System.Collections.Generic.List<Client.Contracts.IViewFactory> returnTesting = DiskScopeClientScope.FreeDatabase();

                ResourceDictionaryClientScope.FreeDatabase(returnTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingReportsTradeModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingReportsHistoryModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingReportsModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnTesting, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.TestingReportsLogsModelFactory));

                return returnTesting;
            }

            /** Оптимизация */
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29420))
            {
                // Five optimization factories matched by type, the same five that
                // CreateOptimizationWorkspace places.
                System.Collections.Generic.List<Client.Contracts.IViewFactory> returnOptimization = DiskScopeClientScope.FreeDatabase();

                ResourceDictionaryClientScope.FreeDatabase(returnOptimization, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.OptimizationExplorerModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnOptimization, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.OptimizationModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnOptimization, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.OptimizationLogsModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnOptimization, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.OptimizationChartModelFactory));
                ResourceDictionaryClientScope.FreeDatabase(returnOptimization, UserInterface.ViewFactories.FirstOrDefault(factory => factory is Client.Components.OptimizationParametersModelFactory));

                return returnOptimization;
            }

            // A name that differs only in letter case from a known one also ends up here, since
            // the comparisons above are ordinal ==, unless the first check already returned every
            // factory.
            return DiskScopeClientScope.FreeDatabase();
        }

        #endregion
        #region Подготовка состояний местоположений для публикаций связных объектов

        /// <summary>
        /// Builds the workspace's factory list again through GetWorkspaceViewFactories and returns
        /// the first factory whose Caption MethodResolverTreeNodeEditor.FreeDatabase accepts
        /// against caption. Enumerable.First throws InvalidOperationException when no factory
        /// matches, so callers get an exception rather than null for an unknown caption or
        /// workspace.
        /// </summary>
        public Client.Contracts.IViewFactory FindWorkspaceViewFactory(
            string workspaceName, string caption)
        {
            return GetWorkspaceViewFactories(workspaceName).First(delegate(Client.Contracts.IViewFactory factory)
            {
                return MethodResolverTreeNodeEditor.FreeDatabase(factory.Caption, caption);
            });
        }

        #endregion
        #region Подготовка состояний рабочих областей для публикаций связных объектов

        /// <summary>
        /// The array handed to CommandHelperClientScope.FreeDatabase lists the six builder names in
        /// the same order as CreateDefaultWorkspaces's fixed path. The result is a string array
        /// seen as IList&lt;string&gt;, so Add or Remove on it throws NotSupportedException, while
        /// replacing an element is allowed.
        /// </summary>
        public System.Collections.Generic.IList<string> GetWorkspaceNames()
        {
            string[] workspaceNames = CommandHelperClientScope.FreeDatabase(new string[]
            {
                /** Диск */
                MemoryTreeTreeNodeEditor.FreeDatabase(29332),

                /** Аналитика */
                MemoryTreeTreeNodeEditor.FreeDatabase(29347),

                /** Торговля */
                MemoryTreeTreeNodeEditor.FreeDatabase(29362),

                /** Программирование */
                MemoryTreeTreeNodeEditor.FreeDatabase(5991),

                /** Тестирование стратегий */
                MemoryTreeTreeNodeEditor.FreeDatabase(5960),

                /** Тестирование */
                MemoryTreeTreeNodeEditor.FreeDatabase(5931)
            });

            return workspaceNames;
        }

        /// <summary>
        /// Builds the default workspaces; the order of this list is the order of MergeSavedWorkspaces's
        /// output. Under the first condition only disk, reports and trading can appear, each only
        /// if GetWorkspaceNames lists it. Otherwise all six listed workspaces are built in a fixed order.
        /// The optimization workspace is built on neither path.
        /// </summary>
        public System.Collections.Generic.IList<GarsaVik.Client.Contracts.IViewState> CreateDefaultWorkspaces()
        {
            if (DeviceOptionsTreeNodeEditor.FreeDatabase(StubAttributeTreeNodeEditor.FreeDatabase()))
            {
                System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> returnViewStateCollection = QueueHelperClientScope.FreeDatabase();
                // Fetched once and reused for the three membership checks below.
                System.Collections.Generic.IList<string> supportedViewTypes = GetWorkspaceNames();

                if (DockingPaneOptionsClientScope.FreeDatabase(supportedViewTypes, MemoryTreeTreeNodeEditor.FreeDatabase(29332)))
                {
                    // The disk builder is the only one given chartContext; the factory list it
                    // searches is built for the same name it was checked under.
                    MenuSiteClientScope.FreeDatabase(returnViewStateCollection, CreateDiskWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(29332)), chartContext));
                }

                if (DockingPaneOptionsClientScope.FreeDatabase(supportedViewTypes, MemoryTreeTreeNodeEditor.FreeDatabase(29347)))
                {
                    MenuSiteClientScope.FreeDatabase(returnViewStateCollection, CreateReportsWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(29347))));
                }

                if (DockingPaneOptionsClientScope.FreeDatabase(supportedViewTypes, MemoryTreeTreeNodeEditor.FreeDatabase(29362)))
                {
                    MenuSiteClientScope.FreeDatabase(returnViewStateCollection, CreateTradingWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(29362))));
                }

                return returnViewStateCollection;
            }

            // Fixed path: all six builders run in turn, each over its own freshly built factory
            // list, so a call makes six GetWorkspaceViewFactories passes and creates six new
            // ModelWorkspace objects.
            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> returnValue = QueueHelperClientScope.FreeDatabase();
            {
                MenuSiteClientScope.FreeDatabase(returnValue, CreateDiskWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(29332)), chartContext));
                MenuSiteClientScope.FreeDatabase(returnValue, CreateReportsWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(29347))));
                MenuSiteClientScope.FreeDatabase(returnValue, CreateTradingWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(29362))));
                MenuSiteClientScope.FreeDatabase(returnValue, CreateProgrammingWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(5991))));
                MenuSiteClientScope.FreeDatabase(returnValue, CreateStrategyTestingWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(5960))));
                MenuSiteClientScope.FreeDatabase(returnValue, CreateTestingWorkspace(GetWorkspaceViewFactories(MemoryTreeTreeNodeEditor.FreeDatabase(5931))));
            }

            return returnValue;
        }

        #endregion
        #region Подготовка состояний контроллеров для публикаций из локальных объектов

        /// <summary>
        /// Merges the saved workspaces under rootView with freshly built defaults. The result
        /// always has exactly one entry per default, in the order CreateDefaultWorkspaces returned them.
        /// A saved workspace whose name matches no default is dropped, and a default with no saved
        /// counterpart is used as built.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> MergeSavedWorkspaces(GarsaVik.Client.Contracts.IViewState rootView)
        {
            // rootView itself must be non-null, since its ChildViews is read first. A null
            // ChildViews throws the exception that FileProviderClientScope.FreeDatabase builds,
            // before any default is created or anything is logged.
            if (rootView.ChildViews == null) { throw FileProviderClientScope.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(29571)); }

            // Copied once into a List so that the repeated Count and ElementAt calls below index a
            // stable list in constant time instead of enumerating ChildViews again.
            System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> savedViews = System.Linq.Enumerable.ToList(rootView.ChildViews);
            DockingPaneSetTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(29620));

            // Defaults are rebuilt on every call, so this method needs everything
            // CreateDefaultWorkspaces needs, the imported UserInterface included.
            System.Collections.Generic.IList<GarsaVik.Client.Contracts.IViewState> defaultViews = CreateDefaultWorkspaces();
            // One slot per default; the loop assigns every slot, either from a saved view or from
            // the default itself.
            GarsaVik.Client.Contracts.IViewState[] result = new GarsaVik.Client.Contracts.IViewState[DatabaseServiceClientScope.FreeDatabase(defaultViews)];

            // Worked example: defaults A, B, C and saved B, X, A give A from the third saved entry
            // (or the default A if the version check replaces it), B from the first saved entry
            // and the default C; X is left out. With two saved entries named A, only the first is
            // ever considered.
            for (int i = 0; i < DatabaseServiceClientScope.FreeDatabase(defaultViews); i++)
            {
                bool viewStateNotExistFlag = true;

                for (int j = 0; j < System.Linq.Enumerable.Count(savedViews); j++)
                {
                    GarsaVik.Client.Contracts.IViewState savedView = System.Linq.Enumerable.ElementAt(savedViews, j);

                    // Names are compared with ActionTokenTreeNodeEditor.FreeDatabase, not with the
                    // == that GetLayoutVersion uses.
                    if (ActionTokenTreeNodeEditor.FreeDatabase(TextFileDictionaryClientScope.FreeDatabase(defaultViews, i).Name, savedView.Name))
                    {
                        viewStateNotExistFlag = false;

                        // A saved view that is not a ModelWorkspace skips the version check
                        // entirely and is kept as saved.
                        GarsaVik.Client.UIX.States.Models.ModelWorkspace remoteViewWorkspace = savedView as GarsaVik.Client.UIX.States.Models.ModelWorkspace;
                        // If the default is not a ModelWorkspace, the saved view is kept even when
                        // its version is older, because the replacement below needs
                        // clientViewWorkspace.
                        GarsaVik.Client.UIX.States.Models.ModelWorkspace clientViewWorkspace = TextFileDictionaryClientScope.FreeDatabase(defaultViews, i) as GarsaVik.Client.UIX.States.Models.ModelWorkspace;

                        if (remoteViewWorkspace != null)
                        {
                            // The expected version comes from the saved workspace's own name, and
                            // LastViewStateModifyVersion holds the version it was saved with. The default
                            // replaces the saved view only when the expected version is newer; an
                            // equal saved version keeps the user's layout.
                            if (IsNewerVersion(GetLayoutVersion(remoteViewWorkspace.Name), remoteViewWorkspace.LastViewStateModifyVersion))
                            {
                                if (clientViewWorkspace != null)
                                {
                                    // The replacing default gets a new stamp in LastViewStateModifyVersion,
                                    // which is the field the check above reads from the saved copy
                                    // on the next merge.
                                    clientViewWorkspace.LastViewStateModifyVersion =
                                        OptionsInvokerTreeNodeEditor.FreeDatabase(
                                        DeviceTreeTreeNodeEditor.FreeDatabase(ConfigLoaderTreeNodeEditor.FreeDatabase(MemoryDictionaryTreeNodeEditor.FreeDatabase())));
                                    // Only the fresh default object gets the new stamp; the saved
                                    // view is left as it was and simply not used.
                                    result[i] = clientViewWorkspace;

                                    // The log message is assembled by
                                    // ProcessManagerClientScope.FreeDatabase from six pieces:
                                    // three fixed texts alternating with the saved name, the
                                    // expected version and the version the saved copy carried.
                                    DockingPaneSetTreeNodeEditor.FreeDatabase(logger, ProcessManagerClientScope.FreeDatabase(new string[]
                                    { MemoryTreeTreeNodeEditor.FreeDatabase(29665), savedView.Name, MemoryTreeTreeNodeEditor.FreeDatabase(29704), GetLayoutVersion(remoteViewWorkspace.Name), MemoryTreeTreeNodeEditor.FreeDatabase(29745), remoteViewWorkspace.LastViewStateModifyVersion }));

                                    // Leaves the saved-view loop without reaching the keep-saved
                                    // assignment below.
                                    break;
                                }
                            }
                        }

                        // Reached when the saved view is kept: it is not a ModelWorkspace, its
                        // version is not older, or the default is not a ModelWorkspace.
                        result[i] = savedView;
                        DockingPaneSetTreeNodeEditor.FreeDatabase(logger, AssistantTableTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(29786), savedView.Name));

                        // Stops at the first name match, which is why later saved entries with the
                        // same name are ignored.
                        break;
                    }
                }

                // No saved view had this name, so the freshly built default is used with whatever
                // LastViewStateModifyVersion it was created with; no stamp is set on this path.
                if (viewStateNotExistFlag) { result[i] = TextFileDictionaryClientScope.FreeDatabase(defaultViews, i); }
            }

            // Returned as an array, so the caller gets a result already computed rather than a
            // deferred query.
            return result;
        }

        #endregion
        #region Адаптация идентификаторов

        /// <summary>
        /// Translates a workspace name into the value SelectWorkspace compares the selection against.
        /// A name with no mapping, optimization included, comes back unchanged.
        /// </summary>
        public string TranslateWorkspaceName(string workspaceName)
        {
            // Each of the six known names maps to a value from its own helper call. The
            // comparisons use ordinal == on the input, so a null or differently cased name falls
            // through and comes back unchanged.
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29332)) { return ClientLayoutClientScope.FreeDatabase(); }
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29347)) { return ImageEditorClientScope.FreeDatabase(); }
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(29362)) { return PathTypeClientScope.FreeDatabase(); }
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5991)) { return ActivityConverterClientScope.FreeDatabase(); }
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5960)) { return AssistantSerializerClientScope.FreeDatabase(); }
            if (workspaceName == MemoryTreeTreeNodeEditor.FreeDatabase(5931)) { return NetworkInfoClientScope.FreeDatabase(); }

            return workspaceName;
        }

        #endregion
        #region Адаптация рабочих областей

        /// <summary>
        /// Docks view at dockPosition in the first ModelPluginAndComponentsNew layout that FindView
        /// reaches depth-first in views, with no name filter. When views holds several workspaces,
        /// that is the layout of the first workspace in enumeration order that has one;
        /// SelectedWorkspace is not consulted.
        /// </summary>
        public void DockViewInWorkspace(System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> views, GarsaVik.Client.Contracts.IViewState view,
        GarsaVik.Client.Contracts.ViewDockPosition dockPosition)
        {
            // The explicit cast lets a null result through, so a missing layout surfaces at the
            // DockToolView call; an object of a different class returned by FindView makes the
            // cast itself throw InvalidCastException.
            GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew workspace = (GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew)FindView(views,
                ReferenceInvokerTreeNodeEditor.FreeDatabase(typeof(GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew).TypeHandle));

            workspace.DockToolView(view, dockPosition);
        }

        /// <summary>
        /// Regroups view inside the first ModelPluginAndComponentsNew layout found in views. It
        /// throws NullReferenceException when no such layout exists, just as DockViewInWorkspace does.
        /// </summary>
        public void ResetWorkspaceToolMenu(System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> views, GarsaVik.Client.Contracts.IViewState view)
        {
            // Uses the same lookup as DockViewInWorkspace, so for the same views both methods act
            // on the same layout.
            GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew workspace = (GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew)FindView(views,
                ReferenceInvokerTreeNodeEditor.FreeDatabase(typeof(GarsaVik.Client.UIX.States.Models.ModelPluginAndComponentsNew).TypeHandle));

            workspace.ResetToolMenu(view);
        }

        #endregion
        #region Адаптация местоположений

        /// <summary>
        /// Maps a workspace name to a WorkspaceTab by comparing it with TranslateWorkspaceName of
        /// each known name in turn, from the disk workspace through testing, and then optimization.
        /// The first match sets SelectedWorkspace and returns. Because TranslateWorkspaceName
        /// leaves the optimization name unchanged, that last check compares against the name
        /// itself.
        /// </summary>
        internal void SelectWorkspace(object workspaceName)
        {
            // Null sets the selection to NoneWorkspace. A non-string argument makes the cast below
            // throw InvalidCastException.
            if (workspaceName == null) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.NoneWorkspace; return; }
            {
                // A string that matches none of the seven checks leaves SelectedWorkspace at its
                // previous value, since nothing here resets it.
                string track = (string)workspaceName;

                /** Адаптация рабочих областей в соответствии с публикациями ссылок связных объектов */

                /** Диск */
                if (ActionTokenTreeNodeEditor.FreeDatabase(track, TranslateWorkspaceName(MemoryTreeTreeNodeEditor.FreeDatabase(29332)))) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.DiskWorkspace; { return; } }

                /** Аналитика */
                if (ActionTokenTreeNodeEditor.FreeDatabase(track, TranslateWorkspaceName(MemoryTreeTreeNodeEditor.FreeDatabase(29347)))) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.ReportsWorkspace; { return; } }

                /** Торговля */
                if (ActionTokenTreeNodeEditor.FreeDatabase(track, TranslateWorkspaceName(MemoryTreeTreeNodeEditor.FreeDatabase(29362)))) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.TradingWorkspace; { return; } }

                /** Программирование */
                if (ActionTokenTreeNodeEditor.FreeDatabase(track, TranslateWorkspaceName(MemoryTreeTreeNodeEditor.FreeDatabase(5991)))) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.ProgrammingWorkspace; { return; } }

                /** Тестирование стратегий */
                if (ActionTokenTreeNodeEditor.FreeDatabase(track, TranslateWorkspaceName(MemoryTreeTreeNodeEditor.FreeDatabase(5960)))) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.AutoTradingWorkspace; { return; } }

                /** Тестирование */
                if (ActionTokenTreeNodeEditor.FreeDatabase(track, TranslateWorkspaceName(MemoryTreeTreeNodeEditor.FreeDatabase(5931)))) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.TestingWorkspace; { return; } }

                /** Оптимизация */
                if (ActionTokenTreeNodeEditor.FreeDatabase(track, TranslateWorkspaceName(MemoryTreeTreeNodeEditor.FreeDatabase(29420)))) { SelectedWorkspace = GarsaVik.Client.Contracts.WorkspaceTab.OptimizationWorkspace; }
            }
        }

        #endregion
    }
}

/*
 * Builds the testing explorer tree from the trade systems and indicators held by the testing
 * context's ProgramsVmManager, under four root folders: custom and standard trade systems, and
 * custom and standard indicators. The TestingContext setter installs the add, remove and
 * double-click commands and listens to the context's PropertyChanged. From then on the tree's
 * selection and the context's SelectedInfo are kept in step in both directions, with
 * _isUpdatingByMe stopping the echo. RefreshItemData redraws secondary icons and headers from the
 * selected environment's state. Connection and instrument events toggle the explorer's enabled
 * state and, once instruments arrive, may pick and launch a default trade system.
 */
namespace GarsaVik.Client.ViewModel.Testing
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using GarsaVik.Model.Client.Development.Compilation.Source;
    using GarsaVik.Client.Contracts;
    using GarsaVik.Client.Contracts.UserSetting.Model;
    using GarsaVik.Client.ViewModel.Common;
    using GarsaVik.Client.ViewModel.Programming;
    using GarsaVik.Client.ViewModel.Programming.Common;
    using GarsaVik.Client.ViewModel.ProgramManagement;
    using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
    using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
    using GarsaVik.Client.ViewModel.Testing.Common;
    using GarsaVik.Model.Client.Login.Enums;
    using GarsaVik.Model.Client.Log;
    using GarsaVik.Model.Client.DataProvider;
    using global::Common.UI;
    using global::Common.UI.PluginLoaderRes;
    using global::Common.UI.TradersSetting;
    using Contracts.UserSetting.Model;
    using Model.Client.Development.Compilation.Source;
    using Model.Client.Development.Indicators;
    using Model.Client.Development.ProgramManagement;
    using Model.Client.Development.TradeSystems;
    using Model.Client.Login.Enums;
    using Model.Client.Log;
    using ResourcesLocalization;
    using GarsaVik.Common.UI.Windows.Models;
    using Model;
    using Model.Client.Logging;
    using Model.Client.CryptoData;
    using Model.Client.CryptoData.Impl;
    using FileType = GarsaVik.Client.ViewModel.Programming.Common.FileType;

    /// <summary>
    /// Представляет модель представления проводника тестирования.
    /// </summary>
    public sealed class TestingExplorerViewModel : FileExplorerViewModelBase
    {
        /// <summary>
        /// Backing field for TestingContext, written only through its setter so that the drag
        /// helper and InitializeContext see every new value.
        /// </summary>
        private ITestingContext _testingContext;
        /// <summary>
        /// Re-entrancy guard shared by OnItemSelected and TestingContextOnPropertyChanged. While
        /// one side is pushing a selection to the other, the flag stops the change that comes back
        /// from being applied again.
        /// </summary>
        private bool _isUpdatingByMe = false;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="TestingExplorerViewModel"/>.
        /// </summary>
        public TestingExplorerViewModel(IDomainEventManager domainEventManager, String selectedItemheader, ISystemLog systemLog, IInstrumentsProcessor instrumentsProcessor)
            : base(domainEventManager, selectedItemheader)
        {
            // Both fields are stored before any handler is passed to DomainEventManager, because
            // AddNode and SetDefaultTradeSystem read them.
            _systemLog = systemLog;
            _instrumentsProcessor = instrumentsProcessor;

            // OnConnectionStatusChanged is later passed to ResolveAddin in OnDispose.
            // OnInstrumentsAdded passes itself to ResolveAddin each time it runs.
            DomainEventManager.ShowPane<ConnectionStatusChanged>(OnConnectionStatusChanged);
            DomainEventManager.ShowPane<global::Model.Client.InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        /// <summary>
        /// Used only by SetDefaultTradeSystem to obtain the user setting repository. Being a MEF
        /// import, it is filled after the constructor has run.
        /// </summary>
        [Import]
        public IRepositoryFactory RepositoryFactory { get; set; }

        /// <summary>
        /// Private MEF import. AddToTestingExecute stores every incoming binary in it before the
        /// program models are updated.
        /// </summary>
        [Import]
        private ITesterRepository TesterRepository { get; set; }

        #region Public properties and methods

        /// <summary>
        /// Получает и задает текущий контекст Тестирования
        /// </summary>
        [Import]
        public ITestingContext TestingContext
        {
            get { return _testingContext; }
            // Private setter, so the value comes from MEF composition. Each assignment also
            // replaces the static context used for dragging and runs InitializeContext again.
            private set
            {
                _testingContext = value;
                DragDtoGetterHelper.TestingContext = value;
                InitializeContext();
            }
        }

        /// <summary>
        /// Определяет, видна ли кнопка удаления.
        /// </summary>
        public override bool IsDeleteButtonVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Определяет, видна ли кнопка копирования.
        /// </summary>
        public override bool IsCopyButtonVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Определяет, может ли пользователь перетаскивать элементы.
        /// </summary>
        public override Boolean IsDragEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Возвращает перетаскиваемые данные.
        /// </summary>
        public override object GetDragData()
        {
            // Hands out a delegate rather than the context itself, so the drop target reads
            // DragDtoGetterHelper.TestingContext at the moment it calls the delegate.
            return new Func<object>(DragDtoGetterHelper.GetContext);
        }

        /// <summary>
        /// Загружает файлы, расположенные по заданному пути.
        /// </summary>
        /// <param name="rootItem">Корневой узел.</param>
        protected override object[] LoadItems(FileTreeViewItem rootItem)
        {
            // Library roots have no children here, so the Library case never reaches the switch
            // below. Any other unlisted type falls to the default branch and throws.
            if (rootItem.ProgramType == ProgramType.Library)
            {
                return null;
            }
            switch (rootItem.ProgramType)
            {
                case ProgramType.TradeSystem:
                    // A root folder's IsExample flag is matched against each program's IsStandard.
                    // For example, the "standard trade systems" folder (IsExample true) lists only
                    // trade systems with IsStandard true.
                    return TestingContext.ProgramsVmManager.TradeSystems
                        .Where(ts => ts.IsStandard == rootItem.IsExample)
                        .Cast<Object>()
                        .ToArray();
                case ProgramType.Indicator:
                    return TestingContext.ProgramsVmManager.Indicators
                        .Where(ts => ts.IsStandard == rootItem.IsExample)
                        .Cast<Object>()
                        .ToArray();
                default:
                    throw new InvalidOperationException("Value " + rootItem.ProgramType + " is not supported");
            }
        }

        /// <summary>
        /// Создает пустой элемент дерева.
        /// </summary>
        /// <returns>Пустой элемент.</returns>
        protected override FileTreeViewItem CreateEmptyItem()
        {
            // Root folders are built through this method too, so every node in the tree, folder or
            // program, is a BinaryTreeViewItem.
            return new BinaryTreeViewItem();
        }

        /// <summary>
        /// Создает элемент дерева с заданными параметрами.
        /// </summary>
        /// <param name="item">Источник.</param>
        /// <returns>Сформированный элемент.</returns>
        protected override FileTreeViewItem CreateItem(object item)
        {
            // Only program view models are accepted. LoadItems supplies them from
            // ProgramsVmManager and AddNode passes IProgramInfoVm, so any other type throws.
            var programInfoVm = item as IProgramInfoVm;
            if (programInfoVm == null)
            {
                throw new NotSupportedException(item.GetType().Name + " is not supported");
            }

            return new BinaryTreeViewItem(programInfoVm);
        }

        /// <summary>
        /// Обработка выбора элемента.
        /// </summary>
        protected override void OnItemSelected()
        {
            // The cast yields null for no selection. Folders pass the cast but are excluded from
            // the strategy flag below.
            var item = SelectedFileTreeView as BinaryTreeViewItem;

            // IsSelectedStrategy is three-valued: true for a trade system, false for an indicator
            // and null for a library. When a folder is selected, the previous value and its
            // notification are left untouched.
            if (item != null && !item.IsFolder)
            {
                switch (item.ProgramInfo.ProgramType)
                {
                    case ProgramType.TradeSystem:
                        IsSelectedStrategy = true;
                        break;
                    case ProgramType.Indicator:
                        IsSelectedStrategy = false;
                        break;
                    case ProgramType.Library:
                        IsSelectedStrategy = null;
                        break;
                }

                OnPropertyChanged("IsSelectedStrategy");
            }

            // If this selection was caused by TestingContextOnPropertyChanged mirroring
            // SelectedInfo, writing it back is skipped. Otherwise the flag is raised so that the
            // SelectedInfo change this write may trigger is ignored by that handler.
            if (!_isUpdatingByMe)
            {
                _isUpdatingByMe = true;
                TestingContext.SelectedInfo = item == null ? null : ((BinaryTreeViewItem)SelectedFileTreeView).ProgramInfo;
                _isUpdatingByMe = false;
            }

            // Runs for every selection change, because the secondary icon also marks the selected
            // program through testedId.
            RefreshItemData();
        }

        /// <summary>
        /// Создает корневые узлы дерева.
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<FileTreeViewItem> BuildRootItems()
        {
            // The four folders differ only in IsExample, ProgramType and header. LoadItems,
            // AddNode and SetFolderVisibility all find folders by that IsExample/ProgramType pair,
            // so each pair must occur exactly once.
            var folderCustomTradeSystems = CreateEmptyItem();
            folderCustomTradeSystems.FileType = FileType.Folder;
            folderCustomTradeSystems.IsExample = false;
            folderCustomTradeSystems.ProgramType = ProgramType.TradeSystem;
            folderCustomTradeSystems.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_CustomTradeSystems;

            var folderStandardTradeSystems = CreateEmptyItem();
            folderStandardTradeSystems.FileType = FileType.Folder;
            folderStandardTradeSystems.IsExample = true;
            folderStandardTradeSystems.ProgramType = ProgramType.TradeSystem;
            folderStandardTradeSystems.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_StandardTradeSystems;

            var folderCustomIndicators = CreateEmptyItem();
            folderCustomIndicators.FileType = FileType.Folder;
            folderCustomIndicators.IsExample = false;
            folderCustomIndicators.ProgramType = ProgramType.Indicator;
            folderCustomIndicators.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_CustomIndicators;

            var folderStandardIndicators = CreateEmptyItem();
            folderStandardIndicators.FileType = FileType.Folder;
            folderStandardIndicators.IsExample = true;
            folderStandardIndicators.ProgramType = ProgramType.Indicator;
            folderStandardIndicators.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_StandardIndicators;

            yield return folderCustomTradeSystems;
            yield return folderStandardTradeSystems;
            yield return folderCustomIndicators;
            yield return folderStandardIndicators;

            // Because this is an iterator, SetFolderVisibility runs only when the caller asks for
            // an item past the fourth folder. It looks the folders up through Items with Single,
            // which throws unless exactly one match exists.
            SetFolderVisibility();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Реализует логику проверки доступности двойного клика
        /// </summary>
        private Boolean DoubleClickCanExecute()
        {
            // Mirrors the choice made in DoubleClickExecute. Nothing can run for an empty
            // selection or a folder.
            var selectedItem = SelectedFileTreeView as BinaryTreeViewItem;
            if (selectedItem == null || selectedItem.FileType == FileType.Folder)
                return false;

            // Adding is offered when there is no environment, when it is stopped, or when it does
            // not yet contain the program. Removing is offered only when a running or paused
            // environment already holds this program's Id. The chosen command's own CanExecute
            // gives the answer.
            return (TestingContext.SelectedEnvironmentVm == null ||
                   TestingContext.SelectedEnvironmentVm.Status == ExecutionStatus.Stopped ||
                   TestingContext.SelectedEnvironmentVm.Infos.All(i => i.Id != selectedItem.ProgramInfo.Id))
                   ? TestingContext.AddToSessionCommand.CanExecute(true)
                   : TestingContext.RemoveFromSessionCommand.CanExecute(true);
        }


        private void DoubleClickExecute()
        {
            var selectedItem = SelectedFileTreeView as BinaryTreeViewItem;
            if (selectedItem == null || selectedItem.FileType == FileType.Folder)
            {
                return;
            }

            // Only an indicator being added to an existing, stopped environment that lacks it asks
            // the user where to place it. With no environment at all, an indicator takes the plain
            // add path below.
            bool executeAdd = selectedItem.ProgramInfo.ProgramType == ProgramType.Indicator &&
                              TestingContext.SelectedEnvironmentVm != null &&
                              TestingContext.SelectedEnvironmentVm.Status == ExecutionStatus.Stopped &&
                              TestingContext.SelectedEnvironmentVm.Infos.All(x => x.Id != selectedItem.ProgramInfo.Id);
            if (executeAdd)
            {
                // Each tuple holds an index, a label and the ChooseAddingIndicatorType value.
                // Item3 of the chosen entry is read back after the dialog closes.
                var chooseItems = new List<Tuple<int, string, object>>
                                  {
                                      new Tuple<int, string, object>(0, GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_ChooseAddingIndicatorTypeDialog_AddingType_ToExistingChart, ChooseAddingIndicatorType.ToExistingChart),
                                      new Tuple<int, string, object>(1, GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_ChooseAddingIndicatorTypeDialog_AddingType_ToNewChart, ChooseAddingIndicatorType.ToNewChart)
                                  };

                var indicatorParametersDialog = SolutionOptionsClientScope.DisconnectPciture(chooseItems);
                indicatorParametersDialog.ListReference = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_ChooseAddingIndicatorTypeDialog_OkButton;
                indicatorParametersDialog.DisconnectFunction = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_ChooseAddingIndicatorTypeDialog_CancelButton;
                var excuteResult = indicatorParametersDialog.OpenQueue(GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_ChooseIndicatorPlace_Dialog_Header, GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_ChooseAddingIndicatorTypeDialog_Message);
                // A null or false result counts as cancel. It returns before RefreshItemData, so
                // nothing is redrawn.
                if (excuteResult ?? false)
                {
                    var trAddParams = (ChooseAddingIndicatorType)indicatorParametersDialog.IncreaseQueue.Item3;
                    // The command receives a bool: true means a new chart. For example, choosing
                    // the second entry gives ToNewChart, and Execute(true) is called.
                    TestingContext.AddToSessionCommand.Execute(trAddParams == ChooseAddingIndicatorType.ToNewChart);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // The same add-or-remove choice as in DoubleClickCanExecute. Both commands are
                // called with true here, unlike the indicator path, where the argument carries the
                // chart choice.
                var execute = TestingContext.SelectedEnvironmentVm == null ||
                               TestingContext.SelectedEnvironmentVm.Status == ExecutionStatus.Stopped ||
                               TestingContext.SelectedEnvironmentVm.Infos.All(i => i.Id != selectedItem.ProgramInfo.Id)
                                   ? TestingContext.AddToSessionCommand
                                   : TestingContext.RemoveFromSessionCommand;

                execute.Execute(true);
            }

            RefreshItemData();
        }

        /// <summary>
        /// Проверяет, добавлен ли программа на графики
        /// </summary>
        /// <returns></returns>
        private Boolean ProgramAddedToCharts(IProgramInfoVm program)
        {
            // Checks every tab, not only the selected environment. A program loaded in any
            // environment counts, and only tabs whose Tag is a TestingEnvironmentVm are
            // considered.
            foreach (var exTabItem in _testingContext.TabControlItems)
            {
                var tabViewModel = exTabItem.Tag as TestingEnvironmentVm;
                if (tabViewModel != null && tabViewModel.Infos.Contains(program))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Реализует логику проверки доступности удаления торговой системы
        /// </summary>
        private Boolean RemoveProgramCanExecute()
        {
            if (SelectedFileTreeView == null)
                return false;

            var selectedItem = ((BinaryTreeViewItem)SelectedFileTreeView);
            // A program loaded on any tab cannot be removed, even if its environment is not the
            // selected one.
            if (ProgramAddedToCharts(selectedItem.ProgramInfo))
                return false;

            // Built-in indicators are never removable. Trade systems have no such flag here and
            // are limited only by the tab and folder checks.
            var isBuitInIndicator = selectedItem.ProgramInfo is IndicatorInfoVm
                                    && ((IndicatorInfoVm)selectedItem.ProgramInfo).Model.IsBuiltIn;

            return !isBuitInIndicator && SelectedFileTreeView != null && !SelectedFileTreeView.IsFolder;
        }


        /// <summary>
        /// Реализует логику удаления торговой системы
        /// </summary>
        private void RemoveProgramExecute()
        {
            // The EditWindowActualType event for TestingExplorer is sent before the confirmation
            // dialog, so it goes out whether or not the user confirms.
            DomainEventManager.SearchStream<EditWindowActualType>(new EditWindowActualType(WhatWindowActualType.TestingExplorer));
            var selectedItem = ((BinaryTreeViewItem)SelectedFileTreeView);
            // The first placeholder gets the type word: the trade system text for trade systems,
            // the indicator text for anything else. The second gets the program header.
            var message = string.Format(ResourcesLocalization.Resources.ProgramExplorer_RemoveProgram_Message
                , selectedItem.ProgramInfo.ProgramType == ProgramType.TradeSystem
                    ? ResourcesLocalization.Resources.ProgramExplorer_RemoveProgram_TradeSystem
                    : ResourcesLocalization.Resources.ProgramExplorer_RemoveProgram_Indicator
                , selectedItem.ProgramInfo.Header);

            var dialog = SolutionOptionsClientScope.ClearSymbol(message, GarsaVik.Model.Client.Login.Enums.MessageType.Warning, false);
            dialog.ProcessTextFile = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Btn_Delete;
            dialog.DetachActivity = true;
            dialog.InsertDatabase = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Title_Delete;

            var execute = dialog.OpenQueue();
            // As in DoubleClickExecute, a null dialog result is treated as a refusal.
            if (execute ?? false)
            {

                // Any program that is not a trade system is cast to IndicatorInfoVm.
                // RemoveProgramCanExecute has already rejected folders.
                if (selectedItem.ProgramInfo.ProgramType == ProgramType.TradeSystem)
                {
                    TestingContext.ProgramsVmManager.Model.RemoveTradeSystemInfo(((TradeSystemInfoVm)selectedItem.ProgramInfo).Model);
                }
                else
                {
                    TestingContext.ProgramsVmManager.Model.RemoveIndicatorInfo(((IndicatorInfoVm)selectedItem.ProgramInfo).Model);
                }

                // The model removal and the tree removal are separate steps. RemoveNode also
                // re-evaluates whether the custom folders should stay visible.
                RemoveNode(selectedItem);
            }
        }

        /// <summary>
        /// Receives the binaries from TestingContext.AddProgramCommand. Each binary is stored, its
        /// metadata pushed into the program model, and its view model fetched back by Id.
        /// </summary>
        private void AddToTestingExecute(IInstrumentData[] binaryFiles)
        {
            foreach (var item in binaryFiles)
            {
                TesterRepository.Add(item);

                IProgramInfoVm programInfoVm;

                if (item.Type == ProgramType.Indicator)
                {
                    // The cast assumes indicator items are IndicatorBinary and all others are
                    // TradeSystemVm; another type would give null and fail on the next line.
                    var binaryIndicatorVm = item as IndicatorBinary;
                    // Only metadata is updated, and the view model is then looked up by the
                    // binary's Id. This relies on ProgramsVmManager already holding or creating an
                    // entry for that Id.
                    TestingContext.ProgramsVmManager.Model.UpdateIndicatorInfo(binaryIndicatorVm.IndicatorInfo, InfoUpdateType.Metadata);
                    programInfoVm = TestingContext.ProgramsVmManager.GetIndicator(binaryIndicatorVm.Id);
                }
                else
                {
                    var binaryIndicatorVm = item as global::Model.Client.TradeSystemBinary;
                    TestingContext.ProgramsVmManager.Model.UpdateTradeSystemInfo(binaryIndicatorVm.TradeSystemInfo, InfoUpdateType.Metadata);
                    programInfoVm = TestingContext.ProgramsVmManager.GetTradeSystem(binaryIndicatorVm.Id);
                }

                // Before the root folders exist (Items empty), the tree is left alone and
                // LoadItems later reads the programs from ProgramsVmManager. Once the tree exists,
                // any old node with the same Id is dropped and a fresh one is inserted in sorted
                // position. AddNode therefore logs an "added" event for updates as well.
                if (Items.Count > 0)
                {
                    RemoveNode(programInfoVm);
                    AddNode(programInfoVm);
                }
                
            }
        }

        /// <summary>
        /// Runs from the TestingContext setter. DeleteCommand and the context's
        /// RemoveProgramCommand are the same object, so the toolbar delete and the context's
        /// command share one CanExecute.
        /// </summary>
        private void InitializeContext()
        {
            TestingContext.AddProgramCommand = new global::Common.UI.TypedCommand<IInstrumentData[]>(AddToTestingExecute);
            TestingContext.RemoveProgramCommand = new RelayCommand(RemoveProgramExecute, RemoveProgramCanExecute);
            DeleteCommand = TestingContext.RemoveProgramCommand;
            DoubleClickCommand = new RelayCommand(DoubleClickExecute, DoubleClickCanExecute);
            // A handler is attached to whichever context is assigned. OnDispose detaches it from
            // _testingContext.
            TestingContext.PropertyChanged += TestingContextOnPropertyChanged;
        }

        private void TestingContextOnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Property names are compared as plain strings, so they must match the names the
            // context raises exactly.
            if (e.PropertyName == "SelectedEnvironmentVm" ||
                e.PropertyName == "IsTesting")
            {
                RefreshItemData();
            }

            // Clearing the selected environment also clears the tree selection, which in turn
            // reaches OnItemSelected through SelectedFileTreeView.
            if (TestingContext != null && SelectedFileTreeView != null && e.PropertyName == "SelectedEnvironmentVm" &&
                TestingContext.SelectedEnvironmentVm == null)
            {
                SelectedFileTreeView = null;
            }

            // IsEnabled depends only on IsTesting and IsPaused, so other property changes do not
            // touch it.
            if (e.PropertyName == "IsPaused" || e.PropertyName == "IsTesting")
            {
                UpdateIsEnabled();
            }

            // Mirrors SelectedInfo into the tree unless the change came from OnItemSelected.
            // Matching is by reference, not by Id. If no tree item holds that exact object, the
            // current selection is kept.
            if (e.PropertyName == "SelectedInfo" && !_isUpdatingByMe)
            {
                _isUpdatingByMe = true;
                if (_testingContext.SelectedInfo == null)
                {
                    SelectedFileTreeView = null;
                }
                else
                {
                    foreach (var item in EnumeratePrograms<BinaryTreeViewItem>())
                    {
                        if (item.ProgramInfo == _testingContext.SelectedInfo)
                        {
                            SelectedFileTreeView = item;
                            break;
                        }
                    }
                }

                _isUpdatingByMe = false;
            }
        }

        /// <summary>
        /// Rebuilds the state of every program node from scratch on each call, so no stale icon or
        /// header text survives a change of environment.
        /// </summary>
        private void RefreshItemData()
        {
            // Guid.Empty stands for "nothing selected" and is compared against program Ids in the
            // loop below.
            var testedId = TestingContext.SelectedInfo == null ? Guid.Empty : TestingContext.SelectedInfo.Id;
            var runningIds = new HashSet<Guid>(TestingContext.SelectedEnvironmentVm == null ? Enumerable.Empty<Guid>() : TestingContext.SelectedEnvironmentVm.Infos.Select(x => x.Id));

            foreach (var item in EnumeratePrograms<BinaryTreeViewItem>())
            {
                item.IsSecondaryIconVisible = false;
                item.IsSecondaryIconActive = false;
                item.Header = item.ProgramInfo.Header;

                // The secondary icon shows for the selected program and for every program in the
                // selected environment, even one that has not been started.
                if (item.ProgramInfo.Id == testedId || runningIds.Contains(item.ProgramInfo.Id))
                {
                    item.IsSecondaryIconVisible = true;
                }

                // After the environment has started, each of its programs shows "Header : Period".
                // The icon becomes active only while the environment is paused. For example, a
                // paused run gives a visible, active icon and the period in the header.
                if (TestingContext.SelectedEnvironmentVm != null && TestingContext.SelectedEnvironmentVm.WasStarted && runningIds.Contains(item.ProgramInfo.Id))
                {
                    item.IsSecondaryIconVisible = true;
                    item.Header = String.Format("{0} : {1}", item.ProgramInfo.Header, TestingContext.SelectedEnvironmentVm.ProgramEnvironment.Period);

                    if (TestingContext.SelectedEnvironmentVm.Status == ExecutionStatus.Paused)
                    {
                        item.IsSecondaryIconActive = true;
                    }
                }
            }

            if (TestingContext.SelectedEnvironmentVm != null)
            {
                // An environment holding any indicator forces visual mode on and locks it. For
                // example, one trade system plus one indicator gives IsVisual true and
                // IsVisualEnabled false.
                if (TestingContext.SelectedEnvironmentVm.Infos.Any(x => x.ProgramType == ProgramType.Indicator))
                {
                    TestingContext.IsVisual = true;
                    TestingContext.IsVisualEnabled = false;
                    return;
                }
            }

            // Without indicators, or without an environment, only the lock is released. IsVisual
            // keeps whatever value it had.
            TestingContext.IsVisualEnabled = true;
        }

        private void UpdateIsEnabled()
        {
            // The explorer is usable when no test runs or when the run is paused. Only "testing
            // and not paused" disables it.
            IsExplorerEnabled = !_testingContext.IsTesting || _testingContext.IsPaused;
        }

        private void AddNode(IProgramInfoVm vm)
        {
            var item = CreateItem(vm);
            // Single throws if no root folder matches. BuildRootItems creates no Library folder,
            // so a library view model fails here.
            var folder = Items.Single(i => i.IsExample == vm.IsStandard && i.ProgramType == vm.ProgramType);
            folder.Items.Add(item);
            // Sorting follows every insertion, so the new node lands in order rather than at the
            // end.
            SortItems(folder.Items);
            var eventLog = vm.ProgramType == ProgramType.Indicator ? LogEvent.ProgramsIndicatorAdded : LogEvent.ProgramsTradeSystemAdded;
            // The event is chosen by type: indicators log the indicator event, and everything else
            // logs the trade system event.
            _systemLog.WriteEvent(eventLog, vm.Header);
            SetFolderVisibility();
        }

        private void RemoveNode(IProgramInfoVm vm)
        {
            // The node is found by Id rather than by reference, so a freshly fetched view model
            // can replace an older node for the same program. If there is no match, only the
            // folder visibility is refreshed.
            var folder = Items.Single(i => i.IsExample == vm.IsStandard && i.ProgramType == vm.ProgramType);
            var itemToRemove = folder.Items.OfType<BinaryTreeViewItem>().SingleOrDefault(i => i.ProgramInfo.Id == vm.Id);
            if (itemToRemove != null)
            {
                RemoveNode(itemToRemove);
            }

            SetFolderVisibility();
        }

        private void RemoveNode(BinaryTreeViewItem item)
        {
            // Only nodes whose parent is a BinaryTreeViewItem are removed. Every folder made by
            // BuildRootItems is one, so program nodes under them always qualify.
            var itemsParent = item.Parent as BinaryTreeViewItem;
            if (itemsParent != null)
            {
                itemsParent.Items.Remove(item);
            }

            SetFolderVisibility();

        }

        /// <summary>
        /// Only the two custom folders are shown or hidden. The standard folders are never
        /// collapsed here.
        /// </summary>
        private void SetFolderVisibility()
        {
            var folderTradeSystems = Items.Single(i => i.FileType == FileType.Folder && i.IsExample == false && i.ProgramType == ProgramType.TradeSystem);
            var folderIndicators = Items.Single(i => i.FileType == FileType.Folder && i.IsExample == false && i.ProgramType == ProgramType.Indicator);

            // The counts come from ProgramsVmManager, not from the tree's children, so a folder
            // may be visible before its nodes are loaded.
            int countTS = TestingContext.ProgramsVmManager.TradeSystems.Count(ts => !ts.IsStandard);
            int countInd = TestingContext.ProgramsVmManager.Indicators.Count(ts => !ts.IsStandard);

            folderTradeSystems.Visibility = countTS > 0 ? Visibility.Visible : Visibility.Collapsed;
            folderIndicators.Visibility = countInd > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Runs when instruments arrive. It may select the first trade system, choose an instrument
        /// and launch the trade system through the same path as a double click.
        /// </summary>
        private void SetDefaultTradeSystem()
        {
            // Despite the variable name, the filter keeps trade systems with IsStandard true.
            var customTradeSystems = EnumeratePrograms<BinaryTreeViewItem>().Where(i => i.ProgramInfo.ProgramType == ProgramType.TradeSystem
                && i.ProgramInfo.IsStandard
                ).ToList();

            if (customTradeSystems.Count > 0)
            {
                _testingContext.UserSettingRepository = RepositoryFactory.ShowResource<IUserSettingRepositoryView, IUserSettingRepository>();
                // When UnregisterActivator is set on the user setting repository, no default is
                // selected or launched.
                if (_testingContext.UserSettingRepository.UnregisterActivator)
                {
                    return;
                }
                var ts = customTradeSystems.First();
                SelectedFileTreeView = customTradeSystems.First();
                // An instrument named "EURUSD" is preferred. Otherwise the first entry of
                // TestPartition is taken, and an empty partition leaves InstrumentId unchanged.
                var instrument = _instrumentsProcessor.TestPartition.FirstOrDefault(i => i.Name == "EURUSD") ?? _instrumentsProcessor.TestPartition.FirstOrDefault();
                if (instrument != null)
                {
                    _testingContext.InstrumentId = instrument.Id;
                }
                // The launch goes ahead only if the context reports an Instrument after
                // InstrumentId was set. Otherwise the trade system stays selected but is not
                // started.
                if (_testingContext.Instrument == null)
                {
                    return;
                }
                _testingContext.DefaultTradeSystemId = ts.ProgramInfo.Id;
                // DoubleClickExecute works on SelectedFileTreeView, which was set to the chosen
                // item above. For a trade system it takes the add-or-remove branch without a
                // dialog.
                DoubleClickExecute();
            }
        }
        
        private void OnConnectionStatusChanged(ConnectionStatusChanged e)
        {
            // A lost connection always disables the explorer. Any other status re-enables it only
            // through UpdateIsEnabled, so a running, unpaused test keeps the explorer disabled
            // even after reconnecting.
            if (e.variableCount == ConnectionStatus.NotConnected)
            {
                IsExplorerEnabled = false;
            }
            else
            {
                if (!IsExplorerEnabled)
                {
                    UpdateIsEnabled();
                }
            }
        }

        private void OnInstrumentsAdded(global::Model.Client.InstrumentsAddedEvent obj)
        {
            // The handler passes itself to ResolveAddin before setting the default trade system.
            DomainEventManager.ResolveAddin<global::Model.Client.InstrumentsAddedEvent>(OnInstrumentsAdded);
            SetDefaultTradeSystem();
        }        
        #endregion

        #region Helpers

        protected override void OnDispose()
        {
            // The PropertyChanged handler is removed from the current context, and the connection
            // handler is passed to ResolveAddin before base cleanup runs.
            _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;
            DomainEventManager.ResolveAddin<ConnectionStatusChanged>(OnConnectionStatusChanged);
            base.OnDispose();
        }

        /// <summary>
        /// Класс, предоставляющий контекст для перетаскивания
        /// </summary>
        [Serializable]
        private sealed class DragDtoGetterHelper
        {
            public static ITestingContext TestingContext { get; set; }

            public static ITestingContext GetContext()
            {
                return TestingContext;
            }
        }
        #endregion

        private readonly ISystemLog _systemLog;
        private readonly IInstrumentsProcessor _instrumentsProcessor;
        private ViewDockPosition _dockPosition;

        /// <summary>
        /// Raises a DockPosition change on each set, even when the new value equals the old one.
        /// </summary>
        public ViewDockPosition DockPosition
        {
            get { return _dockPosition; }
            set
            {
                _dockPosition = value; 
                OnPropertyChanged("DockPosition");
            }
        }

    }
}

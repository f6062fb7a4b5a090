/*
 * Tree view model for choosing a trade system to optimize, shown under two root folders for custom
 * and standard trade systems and filled from the testing context's program list. The imported
 * optimization context ties it together: a single click sets the context's SelectedProgram, a
 * double click toggles its ProgramToOptimize, and every refresh reads the context's current
 * optimization environment to set each node's secondary icon and header. The explorer is disabled
 * on disconnect or while an optimization is executing. Both context imports must be set before
 * use, because the OptimizationContext setter is what attaches its change handler and creates
 * DoubleClickCommand. OnDispose detaches the handlers the instance added.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Client.Infrastructure.Attributes;
using GarsaVik.Client.Interface.Events;
using GarsaVik.Client.Interface.Events.ProgramManagement;
using GarsaVik.Client.Interface.Events.Testing;
using GarsaVik.Client.Interface.Events.Testing.Tester;
using GarsaVik.Client.ViewControllers;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.Programming;
using GarsaVik.Client.ViewModel.Programming.Common;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Testing.Common;
using GarsaVik.Common.UI;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Testing.Optimization.Settings;

namespace GarsaVik.Client.ViewModel.Optimization
{
    public sealed class OptimizationExplorerViewModel : FileExplorerViewModelBase
    {
        private ITestingContext _testingContext;
        private IOptimizationContext _optimizationContext;
        private bool _isUpdatingByMe;
        private readonly ISystemLog _systemLog;
        private readonly IInstrumentsProcessor _instrumentsProcessor;

        /// <summary>
        /// Subscribes to connection changes, which stay until OnDispose, and to instrument
        /// additions, which its handler drops after the first event.
        /// </summary>
        public OptimizationExplorerViewModel(IDomainEventManager domainEventManager, string selectedItemheader,
            ISystemLog systemLog, IInstrumentsProcessor instrumentsProcessor) : base(domainEventManager, selectedItemheader)
        {
            _systemLog = systemLog;
            _instrumentsProcessor = instrumentsProcessor;
            DomainEventManager.Subscribe<ConnectionStatusChanged>(OnConnectionStatusChanged);
            DomainEventManager.Subscribe<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        #region Properties
        [Import]
        public IDataRepositoryFactory RepositoryFactory { get; set; }

        [Import]
        private ITesterRepositoryFactory TesterRepository { get; set; }

        /// <summary>
        /// The setter dereferences the injected value right away, so it and its ProgramsVmManager
        /// must be non-null; from then on any change to the trade-system collection rebuilds the
        /// whole tree.
        /// </summary>
        [Import]
        public ITestingContext TestingContext
        {
            get { return _testingContext; }
            private set
            {
                _testingContext = value;
                TestingContext.ProgramsVmManager.TradeSystems.CollectionChanged += TradeSystemsOnCollectionChanged;
            }
        } 

        /// <summary>
        /// Setting this also stores the context in the static drag helper and calls
        /// InitializeContext, so each assignment attaches another PropertyChanged handler and
        /// replaces DoubleClickCommand.
        /// </summary>
        [Import]
        public IOptimizationContext OptimizationContext
        {
            get { return _optimizationContext; }
            private set
            {
                _optimizationContext = value;
                DragDtoGetterHelper.OptimizationContext = value;
                InitializeContext();
            }
        }

        public override bool IsDeleteButtonVisible { get { return false; } }
        public override bool IsCopyButtonVisible { get { return false; } }
        public override bool IsDragEnabled { get { return true; } }

        /// <summary>
        /// The drag payload is a delegate, not the context, so the drop target gets whatever
        /// context the static helper holds when it invokes it.
        /// </summary>
        public override object GetDragData()
        {
            return new Func<object>(DragDtoGetterHelper.GetContext);
        }
        #endregion

        /// <summary>
        /// Children are matched on IsStandard == IsExample: the custom folder (IsExample false)
        /// gets non-standard programs, and the standard folder gets standard ones. A library folder
        /// has no children, and any other type throws.
        /// </summary>
        protected override object[] LoadItems(FileTreeViewItem rootItem)
        {
            
            if (rootItem.ProgramType == ProgramType.Library)
            {
                return null;
            }

            switch (rootItem.ProgramType)
            {
                case ProgramType.TradeSystem:
                    return
                        TestingContext.ProgramsVmManager.TradeSystems.Where(ts => ts.IsStandard == rootItem.IsExample)
                    .Cast<object>().ToArray();
                case ProgramType.Indicator:
                    return
                        TestingContext.ProgramsVmManager.Indicators.Where(ts => ts.IsStandard == rootItem.IsExample)
                    .Cast<object>().ToArray();
                default:
                    throw new InvalidOperationException("Value " + rootItem.ProgramType + " is not supported");
            }
        }

        protected override FileTreeViewItem CreateEmptyItem()
        {
            return new BinaryTreeViewItem();
        }

        /// <summary>
        /// Only IProgramInfoVm items can become nodes, and any other item type throws
        /// NotSupportedException.
        /// </summary>
        protected override FileTreeViewItem CreateItem(object item)
        {
            IProgramInfoVm testbedVm = item as IProgramInfoVm;

            if (testbedVm == null)
            {
                throw new NotSupportedException(item.GetType().Name + " is not supported");
            }

            return new BinaryTreeViewItem(testbedVm);
        }

        /// <summary>
        /// IsSelectedStrategy works as a tri-state: true for a trade system, false for an
        /// indicator, null for a library. Only a trade system becomes the context's
        /// SelectedProgram, so picking an indicator leaves the previous SelectedProgram in place.
        /// Folder selections skip this block but still refresh the icons.
        /// </summary>
        protected override void OnItemSelected()
        {
            BinaryTreeViewItem selectedTestbed = SelectedFileTreeView as BinaryTreeViewItem;
            if (selectedTestbed != null && !selectedTestbed.IsFolder)
            {
                switch (selectedTestbed.ProgramInfo.ProgramType)
                {
                    case ProgramType.TradeSystem:
                        IsSelectedStrategy = true;
                        OptimizationContext.SelectedProgram = selectedTestbed.ProgramInfo;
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

            if (!_isUpdatingByMe)
            {
                _isUpdatingByMe = true;
                _isUpdatingByMe = false;
            }

            RefreshItemData();
        }

        /// <summary>
        /// As an iterator, this runs SetFolderVisibility only when the caller enumerates past the
        /// second folder. At that point Items must hold exactly one custom trade-system folder, or
        /// Single throws.
        /// </summary>
        protected override IEnumerable<FileTreeViewItem> BuildRootItems()
        {
            // Пользовательские торговые системы
            FileTreeViewItem customTradeSystems = CreateEmptyItem();
            customTradeSystems.FileType = FileType.Folder;
            customTradeSystems.IsExample = false;
            customTradeSystems.ProgramType = ProgramType.TradeSystem;
            customTradeSystems.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_CustomTradeSystems;
            yield return customTradeSystems;


            // Стандартные торговые системы
            FileTreeViewItem standardTradeSystems = CreateEmptyItem();
            standardTradeSystems.FileType = FileType.Folder;
            standardTradeSystems.IsExample = true;
            standardTradeSystems.ProgramType = ProgramType.TradeSystem;
            standardTradeSystems.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_StandardTradeSystems;
            yield return standardTradeSystems;
            
            SetFolderVisibility();
        }

        #region Drag-n-drops

        /// <summary>
        /// Вспомогательный класс для драг-н-дропа.
        /// Хранит статическую ссылку на текущий контекст оптимизации.
        /// </summary>
        [Serializable]
        private sealed class DragDtoGetterHelper
        {
            /// <summary>
            /// Static, so one value is shared by every instance, and the most recently injected
            /// context is the one drag operations return.
            /// </summary>
            public static IOptimizationContext OptimizationContext { get; set; }
            public static IOptimizationContext GetContext()
            {
                return OptimizationContext;
            }
        }
        #endregion

        #region DoubleClick (Добавить/Удалить стратегию)
        /// <summary>
        /// Double-click is allowed on any program node when nothing is chosen for optimization yet.
        /// Once a program is chosen, it is refused only while the current environment is executing.
        /// </summary>
        private bool DoubleClickCanExecute()
        {
            BinaryTreeViewItem current = SelectedFileTreeView as BinaryTreeViewItem;
            // Папка может быть выбрана, но это некорректный выбор
            if (current == null || current.FileType == FileType.Folder)
                return false;
            
            if (OptimizationContext.ProgramToOptimize == null)
            {
                return true;
            }

            if (OptimizationContext.ActualOptimizationEnvironment != null 
                && OptimizationContext.ActualOptimizationEnvironment.Status == ExecutionStatus.Executing)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Acts as a toggle. Double-clicking the program already chosen clears it, and any other
        /// program replaces it. Clearing can make the context's change handler reselect the first
        /// program, if the context raises PropertyChanged for ProgramToOptimize.
        /// </summary>
        private void DoubleClickExecute()
        {
            BinaryTreeViewItem current = SelectedFileTreeView as BinaryTreeViewItem;
            if (current == null || current.FileType == FileType.Folder)
            {
                return;
            }

            if (OptimizationContext.ProgramToOptimize != null && OptimizationContext.ProgramToOptimize.Id == current.ProgramInfo.Id)
            {
                // Снимаем выделение
                OptimizationContext.ProgramToOptimize = null;
            }
            else
            {
                OptimizationContext.ProgramToOptimize = current.ProgramInfo;
            }

            RefreshItemData();
        }
        #endregion

        #region Context menu
        private bool ProgramAddedToOptimization(IProgramInfoVm program)
        {
            return false;
        }
            #region Remove program
        /// <summary>
        /// The hard cast throws InvalidCastException if the selection is not a BinaryTreeViewItem.
        /// Built-in indicators and folders cannot be removed.
        /// </summary>
        private bool RemoveProgramCanExecute()
        {
            if (SelectedFileTreeView == null)
                return false;

            var selectedTestbed = (BinaryTreeViewItem)SelectedFileTreeView;
            if (ProgramAddedToOptimization(selectedTestbed.ProgramInfo))
            {
                return false;
            }

            bool optimization = selectedTestbed.ProgramInfo is IndicatorInfoVm
                && ((IndicatorInfoVm)selectedTestbed.ProgramInfo).Model.IsBuiltIn;

            return !optimization && SelectedFileTreeView != null && !SelectedFileTreeView.IsFolder;
        }

        private void RemoveProgramExecute()
        {
            // Only publishes the unload request. The tree itself changes only when the
            // trade-system collection raises CollectionChanged and the tree is rebuilt.
            DomainEventManager.Publish<UnloadStrategyEvent>(new UnloadStrategyEvent(UserActionType.RemoveProgram));
        }

            #endregion
            #endregion

        
        private void InitializeContext()
        {
            OptimizationContext.PropertyChanged += OptimizationContextOnPropertyChanged;
            DoubleClickCommand = new DelegateCommand(DoubleClickExecute, DoubleClickCanExecute);
        }

        /// <summary>
        /// When ProgramToOptimize becomes null, the first program node in the tree is selected, or
        /// none if the tree is empty. When IsOptimizationInProgress changes, the enabled state is
        /// recomputed before the icons are redrawn.
        /// </summary>
        private void OptimizationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ProgramToOptimize" 
                && OptimizationContext.ProgramToOptimize == null)
            {
                var selectedTestBedItem = EnumeratePrograms<BinaryTreeViewItem>().FirstOrDefault();
                SelectedFileTreeView = selectedTestBedItem;
                RefreshItemData();
            }
            else if (e.PropertyName == "IsOptimizationInProgress")
            {
                UpdateIsEnabled();
                RefreshItemData();
            }
        }

        /// <summary>
        /// Any change, including add, remove or reset, triggers a full rebuild rather than an
        /// update of the one node involved.
        /// </summary>
        private void TradeSystemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RebuildTree();
        }

        /// <summary>
        /// Every program node is first reset to no icon and its plain header, so state left over
        /// from an earlier refresh never carries over. The icon then shows for the selected program
        /// and for the program of the current environment. The set holds at most one id, and
        /// Guid.Empty stands for no selection.
        /// </summary>
        private void RefreshItemData()
        {
            Guid selectedProgramId = OptimizationContext.SelectedProgram == null ? Guid.Empty : OptimizationContext.SelectedProgram.Id;
            var optimizedProgramIds = new HashSet<Guid>(OptimizationContext.ActualOptimizationEnvironment == null 
                    || OptimizationContext.ActualOptimizationEnvironment.Program == null
                ? Enumerable.Empty<Guid>() 
                : new [] { OptimizationContext.ActualOptimizationEnvironment.Program.Id });
            
            foreach (var binaryTreeViewItem in EnumeratePrograms<BinaryTreeViewItem>())
            {
                binaryTreeViewItem.IsSecondaryIconVisible = false;
                binaryTreeViewItem.IsSecondaryIconActive = false;
                binaryTreeViewItem.Header = binaryTreeViewItem.ProgramInfo.Header;

                if (binaryTreeViewItem.ProgramInfo.Id == selectedProgramId || optimizedProgramIds.Contains(binaryTreeViewItem.ProgramInfo.Id))
                {
                    binaryTreeViewItem.IsSecondaryIconVisible = true;
                }

                // Only a started environment changes the header. For example, program header
                // "Alpha" with period P is shown as "Alpha : P", and the icon also turns active
                // while the status is Executing.
                if (OptimizationContext.ActualOptimizationEnvironment != null
                    && OptimizationContext.ActualOptimizationEnvironment.WasStarted
                    && optimizedProgramIds.Contains(binaryTreeViewItem.ProgramInfo.Id))
                {
                    binaryTreeViewItem.IsSecondaryIconVisible = true;
                    binaryTreeViewItem.Header = string.Format("{0} : {1}", 
                        binaryTreeViewItem.ProgramInfo.Header, OptimizationContext.ActualOptimizationEnvironment.ProgramEnvironment.Period);

                    if (OptimizationContext.ActualOptimizationEnvironment.Status == ExecutionStatus.Executing)
                    {
                        binaryTreeViewItem.IsSecondaryIconActive = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the backing field directly, so it needs the context to be injected. A missing
        /// environment counts as idle.
        /// </summary>
        private void UpdateIsEnabled()
        {
            IsExplorerEnabled = _optimizationContext.ActualOptimizationEnvironment == null
                || _optimizationContext.ActualOptimizationEnvironment.Status != ExecutionStatus.Executing;
        }

        /// <summary>
        /// Single throws unless exactly one root folder matches both IsStandard and ProgramType.
        /// The folder is re-sorted after the insert, and SetFolderVisibility also refreshes the
        /// icons.
        /// </summary>
        private void AddNode(IProgramInfoVm vm)
        {
            var newItem = CreateItem(vm);
            var folder = Items.Single(i =>
                i.IsExample == vm.IsStandard
                && i.ProgramType == vm.ProgramType);
            folder.Items.Add(newItem);

            SortItems(folder.Items);
            SetFolderVisibility();
        }

        /// <summary>
        /// A program with no node in its folder is ignored, but the matching folder must still
        /// exist.
        /// </summary>
        private void RemoveNode(IProgramInfoVm vm)
        {
            var folder = Items.Single(i =>
                i.IsExample == vm.IsStandard
                && i.ProgramType == vm.ProgramType);
            var removeItem = folder.Items.OfType<BinaryTreeViewItem>().SingleOrDefault(i => i.ProgramInfo.Id == vm.Id);
            if (removeItem != null)
            {
                RemoveNode(removeItem);
            }

            SetFolderVisibility();
        }

        /// <summary>
        /// A node whose parent is not a BinaryTreeViewItem is left in place.
        /// </summary>
        private void RemoveNode(BinaryTreeViewItem item)
        {
            BinaryTreeViewItem parent = item.Parent as BinaryTreeViewItem;
            parent?.Items.Remove(item);

            SetFolderVisibility();
        }

        /// <summary>
        /// The custom trade-system folder is kept visible even when it is empty. Single throws if
        /// that folder is missing or duplicated.
        /// </summary>
        private void SetFolderVisibility()
        {
            FileTreeViewItem strategiesFolder = Items.Single(i =>
                i.FileType == FileType.Folder
                && !i.IsExample
                && i.ProgramType == ProgramType.TradeSystem);

            strategiesFolder.Visibility = Visibility.Visible;

            RefreshItemData();
        }

        private void SetDefaultTradeSystem()
        {
            var selectedTestbedVm = EnumeratePrograms<BinaryTreeViewItem>()
                    .Where(i => i.ProgramInfo.ProgramType == ProgramType.TradeSystem &&
                                i.ProgramInfo.IsStandard).ToList();
        }

        /// <summary>
        /// A disconnect always disables the explorer. On other statuses it is re-enabled from the
        /// execution state, and only if it is currently disabled.
        /// </summary>
        private void OnConnectionStatusChanged(ConnectionStatusChanged e)
        {
            if (e.Status == ConnectionStatus.Disconnected)
            {
                IsExplorerEnabled = false;
                return;
            }

            if (!IsExplorerEnabled)
            {
                UpdateIsEnabled();
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so only the first InstrumentsAddedEvent is handled.
        /// </summary>
        private void OnInstrumentsAdded(InstrumentsAddedEvent obj)
        {
            DomainEventManager.Unsubscribe<InstrumentsAddedEvent>(OnInstrumentsAdded);
            SetDefaultTradeSystem();
        }

        /// <summary>
        /// Needs OptimizationContext to be non-null. The trade-system handler is detached only when
        /// the testing context and its manager exist.
        /// </summary>
        protected override void OnDispose()
        {
            OptimizationContext.PropertyChanged -= OptimizationContextOnPropertyChanged;
            DomainEventManager.Unsubscribe<ConnectionStatusChanged>(OnConnectionStatusChanged);

            if (TestingContext != null && TestingContext.ProgramsVmManager != null)
            {
                TestingContext.ProgramsVmManager.TradeSystems.CollectionChanged -= TradeSystemsOnCollectionChanged;
            }

            base.OnDispose();
        }
    }
}

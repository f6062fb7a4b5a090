/*
 * Manages a two-folder tree of trade systems. Custom ones (IsStandard false) sit under the first
 * folder and standard ones under the second, and both are filled from
 * ProgramsVmManager.TradeSystems. When MEF sets ProgramManagementContext, InitializeContext puts
 * the add, delete, duplicate and start/pause-all commands into the context. It also subscribes to
 * the context's selection, running-list and info-update notifications. Tree selection and the
 * context's SelectedInfo mirror each other, with _isUpdatingByMe stopping each side from echoing
 * back. Paused strategy ids drive the pause-all toggle and paused icons; they are saved on log out
 * and reapplied on a later log in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using GarsaVik.Client.Contracts.Programming;
using GarsaVik.Client.Contracts.UserSetting;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement.Charts;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.Programming;
using GarsaVik.Client.ViewModel.Programming.Common;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Testing.Common;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.TradeSystems;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.TradeSystems;
using Model.Client;
using Reports.RtfTemplates;
using Common.UI;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
using NLog;
using CommonResources = GarsaVik.Common.UI.ResourcesLocalization.Resources;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public sealed class ManagementExplorerViewModel : FileExplorerViewModelBase
    {
        #region Fields

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Ids of strategies paused by the pause-all command, or found already suspended when it
        /// ran. While this list is non-empty, the next pause-all call resumes them instead of
        /// pausing, and Refresh gives these nodes the paused icon.
        /// </summary>
        private readonly List<Guid> _pausedStrategiesId = new List<Guid>();
        private IProgramManagementContext _programManagementContext;
        /// <summary>
        /// Re-entrancy guard shared by OnItemSelected and ManagementContextOnPropertyChanged. While
        /// one side pushes the selection to the other, the echo coming back is ignored, so tree and
        /// context selection don't loop.
        /// </summary>
        private bool _isUpdatingByMe;
        private bool _startPauseAllButtonPressed;
        private ICommand _duplicateTradeSystemCommand;
        private ICommand _startPauseAllCommand;

        /// <summary>
        /// Copy of the paused list taken at log out, and null until the first log out.
        /// AccountLoggedInEventHandler reapplies it and then clears it.
        /// </summary>
        private List<Guid> _pausedBeforeLogOut;

        /// <summary>
        /// Set by ConnectionStatusChangedEventHandler when the status is Connected.
        /// AccountLoggedInEventHandler does nothing unless it is set. It is cleared only after a
        /// non-empty log-out snapshot has been reapplied.
        /// </summary>
        private bool _isNoConnectionToServer;

        /// <summary>
        /// True while StartPauseAllCommandExecute or the log-in reapply loop runs.
        /// StopSuspendedStrategy returns at once while it is set, so a TradeSystemsInWork change
        /// raised during those loops cannot clear the suspension of the selected strategy.
        /// </summary>
        private bool _isStartPauseAllCommandExecuteCalled;

        #endregion

        #region Constructors

        public ManagementExplorerViewModel(global::Model.IEventManager domainEventManager, string selectedItemheader)
            : base(domainEventManager, selectedItemheader)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// MEF import. The setter also hands the context to the static DragDtoGetterHelper and runs
        /// InitializeContext, so the commands and event subscriptions exist only after composition
        /// assigns this property.
        /// </summary>
        [Import]
        public IProgramManagementContext ProgramManagementContext
        {
            get { return _programManagementContext; }
            private set
            {
                _programManagementContext = value;
                DragDtoGetterHelper.ProgramManagementContext = value;
                InitializeContext();
            }
        }

        /// <summary>
        /// Imported store of binaries. It is queried by type to count duplicates, to find clones on
        /// delete and to set the custom folder's visibility, and a new duplicate is added to it.
        /// </summary>
        [Import]
        private IBinariesRepository ProgramManagementRepository { get; set; }

        public override bool IsDeleteButtonVisible
        {
            get { return true; }
        }
        public bool StartPauseButtonVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Toggle state of the start/pause-all button. It is recomputed as "any running strategy is
        /// suspended" after each pause-all run and in StopSuspendedStrategy, and forced to false on
        /// log out.
        /// </summary>
        public bool StartPauseAllButtonPressed
        {
            get { return _startPauseAllButtonPressed; }
            set
            {
                _startPauseAllButtonPressed = value;
                OnPropertyChanged("StartPauseAllButtonPressed");
            }
        }

        public ICommand StartPauseAllCommand
        {
            get { return _startPauseAllCommand; }
            set
            {
                _startPauseAllCommand = value;
                OnPropertyChanged("StartPauseAllCommand");
            }
        }


        public ICommand DuplicateTradeSystemCommand
        {
            get { return _duplicateTradeSystemCommand; }
            set
            {
                _duplicateTradeSystemCommand = value;
                OnPropertyChanged("DuplicateTradeSystemCommand");
            }
        }

        public override bool IsCopyButtonVisible
        {
            get { return true; }
        }

        public override bool IsDragEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Returns a delegate rather than data: a drop target calls it to get the static context,
        /// so nothing from the tree node itself is carried. Returns null when no tree item is
        /// selected.
        /// </summary>
        public override object GetDragData()
        {
            return SelectedFileTreeView == null
                ? null
                : (Func<object>)DragDtoGetterHelper.GetContext;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Yields the custom folder (IsExample false) first, then the standard one. Because this is
        /// an iterator, SetFolderVisibility runs only when enumeration moves past the standard
        /// folder, and it looks the custom folder up through Items with Single.
        /// </summary>
        protected override IEnumerable<FileTreeViewItem> BuildRootItems()
        {
            var customFolder = CreateEmptyItem();
            customFolder.FileType = FileType.Folder;
            customFolder.IsExample = false;
            customFolder.ProgramType = ProgramType.TradeSystem;
            customFolder.Header = Resources.TesterExplorerViewModel_Folder_CustomTradeSystems;
            yield return customFolder;

            var standardFolder = CreateEmptyItem();
            standardFolder.FileType = FileType.Folder;
            standardFolder.IsExample = true;
            standardFolder.ProgramType = ProgramType.TradeSystem;
            standardFolder.Header = Resources.TesterExplorerViewModel_Folder_StandardTradeSystems;
            yield return standardFolder;

            SetFolderVisibility();
        }

        /// <summary>
        /// A trade system goes to a folder when its IsStandard equals the folder's IsExample.
        /// Custom systems therefore fill the first folder and standard systems the second.
        /// </summary>
        protected override object[] LoadItems(FileTreeViewItem rootItem)
        {
            return
                ProgramManagementContext.ProgramsVmManager.TradeSystems.Where(p => p.IsStandard == rootItem.IsExample)
                    .Cast<object>()
                    .ToArray();
        }

        /// <summary>
        /// Root folders are built here too, so they are also BinaryTreeViewItem instances. The
        /// casts to BinaryTreeViewItem elsewhere accept folders as well as program nodes.
        /// </summary>
        protected override FileTreeViewItem CreateEmptyItem()
        {
            return new BinaryTreeViewItem();
        }

        /// <summary>
        /// Only TradeSystemInfoVm is accepted, and any other type throws NotSupportedException. A
        /// null item fails earlier, with NullReferenceException on GetType.
        /// </summary>
        protected override FileTreeViewItem CreateItem(object item)
        {
            var ts = item as TradeSystemInfoVm;
            if (ts == null)
                throw new NotSupportedException(item.GetType().Name + " is not supported");

            return new BinaryTreeViewItem(ts);
        }

        /// <summary>
        /// Pushes the tree selection into the context's SelectedInfo, which is null when the
        /// selection is not a BinaryTreeViewItem, and switches to a suitable chart tab. The guard
        /// stops the resulting SelectedInfo notification from selecting in the tree again. Icons
        /// are refreshed on every call, echoed ones included, so the selection marker follows the
        /// current node.
        /// </summary>
        protected override void OnItemSelected()
        {
            var selectedProgram = SelectedFileTreeView as BinaryTreeViewItem;

            if (!_isUpdatingByMe)
            {
                _isUpdatingByMe = true;

                ProgramManagementContext.SelectedInfo = selectedProgram == null ? null : (TradeSystemInfoVm)((BinaryTreeViewItem)SelectedFileTreeView).ProgramInfo;
                SelectedProperTab();

                _isUpdatingByMe = false;
            }

            RefreshItemIcons();
        }

        /// <summary>
        /// Acts only when there is both an active chart and a selection. If the active chart's
        /// first trade system already is the selection, SelectedChart is reassigned its own value
        /// and the method stops. Otherwise the first tab whose chart's first trade system has the
        /// selected id is selected.
        /// </summary>
        private void SelectedProperTab()
        {
            if (ProgramManagementContext.ChartViewManager.ActiveChart != null && ProgramManagementContext.SelectedInfo != null)
            {
                var tsId = ProgramManagementContext.SelectedInfo.Id;
                var ts = ProgramManagementContext.ChartViewManager.ActiveChart.TradeSystems.FirstOrDefault();
                if (ts != null && tsId == ts.Id)
                {
                    ProgramManagementContext.SelectedChart = ProgramManagementContext.SelectedChart;
                    return;
                }

                foreach (ExTabItem extTab in ProgramManagementContext.ManagementTabControl.Items)
                {
                    var chart = extTab.Content as IChartView;
                    if (chart != null)
                    {
                        var tsInView = chart.ViewModel.TradeSystems.FirstOrDefault();
                        if (tsInView != null && chart.ViewModel != null && tsInView.Id == (ProgramManagementContext.SelectedInfo.Id))
                        {
                            ProgramManagementContext.ManagementTabControl.SelectedTabItem = extTab;
                            break;
                        }
                    }
                }
                // Example: the selection A is not in TradeSystemsInWork and the active chart holds
                // B. The code then selects a tab whose chart has no trade system. If there is none
                // and the tab count is below MaximumNumberOfOpenCharts, a new chart is requested
                // with DefaultInstrumentId and null.
                if (ProgramManagementContext.TradeSystemsInWork.All(tsw => tsw.Id != tsId) && ProgramManagementContext.ChartViewManager.ActiveChart.TradeSystems.Count > 0)
                {
                    // Tabs whose content is not an IChartView are never chosen here.
                    var tab = ProgramManagementContext.ManagementTabControl.Items.FirstOrDefault(t => (t.Content is IChartView) && ((IChartView)t.Content).ViewModel.TradeSystems.Count == 0);
                    if (tab == null)
                    {
                        if (ProgramManagementContext.ManagementTabControl.Items.Count < GarsaVikParameters.MarketAnalysis.Charts.MaximumNumberOfOpenCharts)
                        {
                            ProgramManagementContext.ChartViewManager.AdNewChartCommand.SplitAddin(new object[] { ProgramManagementContext.ChartViewManager.DefaultInstrumentId, null });
                        }
                    }
                    else
                        ProgramManagementContext.ManagementTabControl.SelectedTabItem = tab;
                }
            }
        }

        /// <summary>
        /// Deletion is refused when nothing is selected, when a folder is selected, or when any
        /// running instance has a model whose id matches the selected program.
        /// </summary>
        private bool DeleteCanExecute(bool keepSilent = false)
        {
            if (SelectedFileTreeView == null || SelectedFileTreeView.FileType == FileType.Folder)
                return false;

            var item = (BinaryTreeViewItem)SelectedFileTreeView;
            if (ProgramManagementContext.TradeSystemsInWork.Any(ts => ts.Model != null && ts.Model.Id == item.ProgramInfo.Id))
                return false;

            return true;
        }

        /// <summary>
        /// Iterates over a list copy, so closing a tab does not change the sequence being
        /// enumerated. IndexOf is read on the live collection on each pass, so positions account
        /// for tabs already closed. A tab is closed, after its header close button is enabled, only
        /// when the chart holding tsToStop sits in Charts at the same index as the tab itself.
        /// Example: a tab at index 2 whose Charts[2] holds it is closed; one whose Charts[0] holds
        /// it is left.
        /// </summary>
        private void CloseStoppedTab(TradeSystemExVm tsToStop)
        {
            List<ExTabItem> itemsForStop =
                ProgramManagementContext.ManagementTabControl.Items.OfType<ExTabItem>().ToList();
            foreach (var tabItem in itemsForStop)
            {
                int indexOfCurrentTab = ProgramManagementContext.ManagementTabControl.Items.IndexOf(tabItem);
                ManagementChartsViewModel contextTab = tabItem.DataContext as ManagementChartsViewModel;
                if (contextTab != null)
                {
                    var innerTsToStop = tsToStop;
                    var chart = contextTab.Charts.FirstOrDefault(ch => ch.ViewModel.TradeSystems.Contains(innerTsToStop));
                    if (chart != null)
                    {
                        int indexInnerTab = contextTab.Charts.IndexOf(chart);
                        if (indexOfCurrentTab == indexInnerTab)
                        {
                            tabItem.VisualHeader.PartCloseButton.IsEnabled = true;
                            var deletingTab = ProgramManagementContext.ManagementTabControl.Items[indexOfCurrentTab];
                            deletingTab.Control.CloseTab(indexOfCurrentTab, deletingTab);
                        }
                    }
                }
            }

        
        }

        /// <summary>
        /// With keepSilent true, the info and its node are removed with no dialog and no clone
        /// handling. Otherwise a question sound is played and a confirmation dialog is built. Only
        /// after confirmation are the item, its clones and their running instances removed.
        /// </summary>
        private void DeleteExecute(bool keepSilent = false)
        {
            var item = ((BinaryTreeViewItem)SelectedFileTreeView);
            if (keepSilent)
            {
                ProgramManagementContext.ProgramsVmManager.Model.RemoveTradeSystemInfo(((TradeSystemInfoVm)item.ProgramInfo).Model);
                RemoveNode(item);
            }
            else
            {
                DomainEventManager.SearchStream(new global::Client.Contracts.SoundRequestedEvent(SoundsUser.Question));

                if (item.ProgramInfo.ProgramType != ProgramType.TradeSystem)
                    throw new InvalidOperationException("Only trade systems are allowed");

                var tsName = item.ProgramInfo.ProgramType == ProgramType.TradeSystem
                    ? Resources.ProgramExplorer_RemoveProgram_TradeSystem : Resources.ProgramExplorer_RemoveProgram_Indicator;

                var message = string.Format(Resources.ProgramExplorer_RemoveProgram_Message, tsName, item.ProgramInfo.Header);
                var dialog = SolutionOptionsClientScope.ClearSymbol(message, GarsaVik.Model.Client.Login.Enums.MessageType.Question, false);
                dialog.DetachActivity = true;
                dialog.JoinAddin = Resources.Management_Explorer_DeleteDialog_Message;
                dialog.ProcessTextFile = CommonResources.Dialogs_Common_Btn_Delete;
                dialog.InsertDatabase = CommonResources.Dialogs_Common_Title_Delete;
                
                // Clones are repository trade systems whose ParentId equals the selected id. They
                // are collected before anything is removed, so they can still be found after the
                // parent is gone.
                var tstoDelete =
               (ProgramManagementRepository.GetByType(ProgramType.TradeSystem)).Cast<TradeSystemBinary>().Where(x => x.TradeSystemInfo.ParentId == item.ProgramInfo.Id).ToArray();
                var msgClones = tstoDelete.Select(ts => ts.TradeSystemInfo.Name).ToList();
                if (msgClones.Count > 0)
                {
                    // Builds "<X>,<Y>," and then drops the trailing comma, so clones X and Y give
                    // "<X>,<Y>". Count above zero guarantees the string is non-empty for Remove.
                    var clonesName = msgClones.Aggregate("", (current, name) => current + ("<" + name + ">,"));
                    dialog.ResolveDevice = string.Format(Resources.Management_Explorer_RemoveNotActivaClones_Message,clonesName.Remove(clonesName.Length - 1),item.ProgramInfo.Header);
                }

                TradeSystemExVm[] activeTs = this.ProgramManagementContext.TradeSystemsInWork.Where(x => x.IsActive).ToArray();

                // When any clone is running and active, this message replaces the one about
                // non-active clones set just above.
                var msgClonesActiva = tstoDelete.Where(ts => activeTs.Any(x => x.Id == ts.TradeSystemInfo.Id)).Select(ts => ts.TradeSystemInfo.Name).ToList();
                if (msgClonesActiva.Count > 0)
                {
                    var clonesName = msgClonesActiva.Aggregate("", (current, name) => current + ("<" + name + ">,"));
                    dialog.ResolveDevice = string.Format(Resources.Management_Explorer_RemoveClones_Message,clonesName.Remove(clonesName.Length - 1),item.ProgramInfo.Header);
                }
                // A null dialog result counts as no, so nothing is removed.
                if (dialog.OpenQueue().GetValueOrDefault() == true)
                {
                    ProgramManagementContext.ProgramsVmManager.Model.RemoveTradeSystemInfo(((TradeSystemInfoVm)item.ProgramInfo).Model);
                    RemoveNode(item);

                    // For each clone: remove its node and info, then each running instance with
                    // its id. An active instance has PauseResumeCommand called first, and its tab
                    // is closed. RemoveFromExecutionCommand and SetFolderVisibility sit inside
                    // this loop, so they run once per clone and not at all when there are no
                    // clones.
                    foreach (var tsToDel in tstoDelete)
                    {
                        var tsfromAdapter = ProgramManagementContext.ProgramsVmManager.GetTradeSystem(tsToDel.Id);
                        RemoveNode(tsfromAdapter);
                        ProgramManagementContext.ProgramsVmManager.Model.RemoveTradeSystemInfo(tsToDel.TradeSystemInfo);
                        var dereteTssws = ProgramManagementContext.TradeSystemsInWork.Where(x => x.Id == tsToDel.Id).ToArray();

                        foreach (var tssw in dereteTssws)
                        {
                            if (tssw.IsActive)
                               tssw.PauseResumeCommand.SplitAddin(null);
                            ProgramManagementContext.TradeSystemsInWork.Remove(tssw);
                            CloseStoppedTab(tssw);
                        }
                        // Removes the same instances from TradeSystemsInWork again and disposes
                        // each one. Disposal comes after CloseStoppedTab has already looked for
                        // them in the chart tabs.
                        foreach (TradeSystemExVm eachTradesystem in dereteTssws)
                        {
                            ProgramManagementContext.TradeSystemsInWork.Remove(eachTradesystem);
                            eachTradesystem.Dispose();
                        }
                        ProgramManagementContext.RemoveFromExecutionCommand.SplitAddin(null);

                        SetFolderVisibility();
                    }
                }
            }
        }

        /// <summary>
        /// Reports the info to the model as Existing, then rebuilds its node by removing and
        /// re-adding it, so AddNode sorts it into place. Whether it was selected is read before the
        /// node is removed. If it was, the new node is reselected and SelectedInfo is set to the
        /// fetched view model.
        /// </summary>
        private void AddTradeSystemExecute(TradeSystemInfo info)
        {
            ProgramManagementContext.ProgramsVmManager.Model.UpdateTradeSystemInfo(info, InfoUpdateType.Existing);

            TradeSystemInfoVm vm = ProgramManagementContext.ProgramsVmManager.GetTradeSystem(info.Id);
            var isSelected = ProgramManagementContext.SelectedProgram != null && ProgramManagementContext.SelectedProgram.Id == vm.Id;

            RemoveNode(vm);
            AddNode(vm);

            if (isSelected)
            {
                foreach (var item in EnumeratePrograms<BinaryTreeViewItem>().Where(item => item.ProgramInfo == vm))
                {
                    SelectedFileTreeView = item;
                    break;
                }
                ProgramManagementContext.SelectedInfo = vm;
            }
        }

        /// <summary>
        /// Enabled when there is something to resume (a non-empty paused list) or something active
        /// that could be paused.
        /// </summary>
        private bool StartPauseAllCommandCanExecute()
        {
            if (_pausedStrategiesId.Count > 0)
                return true;

            return ProgramManagementContext.IsAnyTradeSystemActive;
        }

        /// <summary>
        /// Toggle. With recorded paused ids, it clears IsSuspended and calls PauseResumeCommand on
        /// each one still running, then empties the list. Otherwise it suspends every active
        /// strategy and records the already-suspended ones plus those whose command returns true.
        /// Example: active A (already suspended) and B (command returns true) gives the list {A,
        /// B}. The finally block resets the guard and the button even if a command throws.
        /// </summary>
        private void StartPauseAllCommandExecute()
        {
            _isStartPauseAllCommandExecuteCalled = true;
            try
            {
                TradeSystemExVm tsToStart;
                if (_pausedStrategiesId.Count > 0)
                {
                    foreach (var pausedTsId in _pausedStrategiesId)
                    {
                        tsToStart = ProgramManagementContext.TradeSystemsInWork.FirstOrDefault(x => x.Id == pausedTsId);

                        if (tsToStart != null)
                        {
                            tsToStart.IsSuspended = false;
                            tsToStart.PauseResumeCommand.SplitAddin(null);
                        }
                    }
                    // The list is now empty, so Refresh just clears every paused icon.
                    _pausedStrategiesId.Clear();
                    Refresh();
                }
                else
                {
                    _pausedStrategiesId.Clear();
                    var activeTsWorks = ProgramManagementContext.TradeSystemsInWork.Where(ts => ts.IsActive).ToArray();
                    foreach (var tsw in activeTsWorks)
                    {
                        //If already suspended
                        if (tsw.IsSuspended)
                        {
                            _pausedStrategiesId.Add(tsw.Id);
                            continue;
                        }
                        //Suspend
                        tsw.IsSuspended = true;
                        //Raise command
                        var isStopped = tsw.PauseResumeCommand.SplitAddin(null);
                        //If trade system was really stopped
                        if (isStopped)
                            _pausedStrategiesId.Add(tsw.Id);
                    }
                    Refresh();
                }
            }
            finally
            {
                _isStartPauseAllCommandExecuteCalled = false;
                StartPauseAllButtonPressed = ProgramManagementContext.TradeSystemsInWork.Any(t => t.IsSuspended);
            }
        }

        /// <summary>
        /// Any selected non-folder item can be duplicated, whether it is running or not.
        /// </summary>
        private bool DuplicateCommandCanExecute()
        {
            if (SelectedFileTreeView == null || SelectedFileTreeView.FileType == FileType.Folder)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies are grouped under one root: if the selection is itself a clone, its ParentId
        /// becomes the root. The group size counts the root plus all its clones. Above 15, a notice
        /// is logged and shown, and nothing is copied.
        /// </summary>
        private void DuplicateCommandExecute()
        {
            var item = ((BinaryTreeViewItem)SelectedFileTreeView);
            Guid parentId = item.ProgramInfo.Id;

            var tssRepo = ProgramManagementRepository.GetByType(ProgramType.TradeSystem).Cast<TradeSystemBinary>().ToList();
            var ts = tssRepo.FirstOrDefault(x => x.TradeSystemInfo.Id == item.ProgramInfo.Id);
            // A selection not found in the repository, or one with an empty ParentId, is treated
            // as the root itself.
            if (ts != null && ts.TradeSystemInfo.ParentId != Guid.Empty)
            {
                parentId = ts.TradeSystemInfo.ParentId;
            }

            var tss = tssRepo.Where(x => x.TradeSystemInfo.Id == parentId || x.TradeSystemInfo.ParentId == parentId); 
            int numbOfDublicates = tss.Count();
            if (numbOfDublicates > 15)
            {
                _logger.Info($"Max of {GarsaVikParameters.ATSManagement.MaximumNumberOfDublicates} ATS copies exceeded");
                var msg = string.Format(Resources.TradeSystemManagementView_Dialog_MaxDublicates, GarsaVikParameters.ATSManagement.MaximumNumberOfDublicates);
                var dialog = SolutionOptionsClientScope.ClearSymbol(msg, GarsaVik.Model.Client.Login.Enums.MessageType.Information, false);
                dialog.InsertDatabase = Resources.Dialog_Notification;
                dialog.OpenQueue();
                return;
            }

            // The root is looked up by the binary's Id rather than by TradeSystemInfo.Id. If no
            // such entry exists, nothing is created.
            var original = tssRepo.FirstOrDefault(x => x.Id == parentId);
            if (original == null) return;
            var names = tssRepo.Where(x => x.TradeSystemInfo.Id == parentId || x.TradeSystemInfo.ParentId == parentId).Select(x => x.Name).ToList();

            // The suffix starts at the group size and is raised past any number left in existing
            // names after removing the root name, spaces and parentheses. Example: root "S" with
            // "S (1)" and "S (4)" gives a size of 3. "S" strips to empty and fails to parse, 1
            // does not raise it, 4 raises it to 5, so the new name is "S (5)".
            foreach (var name in names)
            {
                if (int.TryParse(name.Replace(original.Name, "").Replace(" ", "").Replace("(", "").Replace(")", ""), out int number))
                {
                    if (numbOfDublicates <= number)
                    {
                        numbOfDublicates = number + 1;
                    }
                }
            }

            var numbString = string.Format(" ({0})", numbOfDublicates);

            var newId = Guid.NewGuid();
            // BuildTextFile receives the new id and the full suffixed name. The info then gets the
            // same id, the root as parent and the suffix appended to its own name, and is marked
            // custom, so the copy always goes under the custom folder.
            var newTs = (TradeSystemBinary)original.BuildTextFile(newId, original.Name + numbString, false);
            newTs.TradeSystemInfo.Id = newId;
            newTs.TradeSystemInfo.ParentId = parentId;
            newTs.TradeSystemInfo.Name += numbString;
            newTs.TradeSystemInfo.IsStandard = false;

            // The copy is stored in the repository first, then reported to the model as Existing,
            // and only then is its view model fetched.
            ProgramManagementRepository.Add(newTs);
            ProgramManagementContext.ProgramsVmManager.Model.UpdateTradeSystemInfo(newTs.TradeSystemInfo, InfoUpdateType.Existing);
            TradeSystemInfoVm vm = ProgramManagementContext.ProgramsVmManager.GetTradeSystem(newTs.TradeSystemInfo.Id);

            // The node is added straight to the custom folder, which is expanded and re-sorted,
            // and the new node becomes the selection.
            var folder = Items.Single(i => i.IsExample == false);

            var fileItem = CreateItem(vm);
            folder.Items.Add(fileItem);
            folder.IsExpanded = true;

            SortItems(folder.Items);
            SelectedFileTreeView = fileItem;
            SetFolderVisibility();
            // If the source program is running, the copy is also added to execution with the
            // instrument of the selected chart.
            if (ProgramManagementContext.TradeSystemsInWork.Any(tsw => tsw.Id == item.ProgramInfo.Id))
            {
                ProgramManagementContext.AddToExecutionCommand.SplitAddin(ProgramManagementContext.SelectedChart.ViewModel.InstrumentId);
            }
        }

        /// <summary>
        /// Creates the context commands and shares some with base-class slots.
        /// RemoveTradeSystemCommand also serves as DeleteCommand and DuplicateTradeSystemCommand as
        /// CopyCommand, while double-click reuses the context's AddToExecutionCommand. The three
        /// handlers attached here are detached in OnDispose.
        /// </summary>
        private void InitializeContext()
        {
            ProgramManagementContext.AddTradeSystemCommand = new TypedCommand<TradeSystemInfo>(AddTradeSystemExecute, null);
            ProgramManagementContext.RemoveTradeSystemCommand = new TypedCommand<bool>(DeleteExecute, DeleteCanExecute);
            DeleteCommand = ProgramManagementContext.RemoveTradeSystemCommand;
            DoubleClickCommand = ProgramManagementContext.AddToExecutionCommand;
            ProgramManagementContext.DuplicateTradeSystemCommand = new DelegateCommand(DuplicateCommandExecute, DuplicateCommandCanExecute);
            StartPauseAllCommand = new DelegateCommand(StartPauseAllCommandExecute, StartPauseAllCommandCanExecute);
            ProgramManagementContext.PropertyChanged += ManagementContextOnPropertyChanged;
            ProgramManagementContext.TradeSystemsInWork.CollectionChanged += OnTradeSystemsInWorkCollectionChanged;
            CopyCommand = ProgramManagementContext.DuplicateTradeSystemCommand;

            ProgramManagementContext.ProgramsVmManager.Model.TradeSystemInfoUpdated += OnTradeSystemInfoUpdated;
        }

        /// <summary>
        /// Only removals are handled. The node with the matching id is searched through the whole
        /// tree and removed, and an absent node is ignored.
        /// </summary>
        private void OnTradeSystemInfoUpdated(object sender, TradeSystemInfoUpdatedEventArgs e)
        {
            if (e.Type == InfoUpdateType.Removed)
            {
                var node = EnumeratePrograms<BinaryTreeViewItem>().FirstOrDefault(item => item.ProgramInfo.Id == e.Info.Id);
                if (node != null)
                    RemoveNode(node);
            }
        }

        private void OnTradeSystemsInWorkCollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RefreshItemIcons();
        }

        /// <summary>
        /// Two independent branches. An outside SelectedInfo change is mirrored into the tree by
        /// reference comparison with each node's ProgramInfo, and the guard stops OnItemSelected
        /// from pushing it back. A TradeSystemsInWork change refreshes icons and, when the selected
        /// program is running, lets StopSuspendedStrategy check it again.
        /// </summary>
        private void ManagementContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedInfo" && !_isUpdatingByMe)
            {
                _isUpdatingByMe = true;

                if (ProgramManagementContext.SelectedInfo == null)
                    SelectedFileTreeView = null;
                else
                {
                    foreach (var item in EnumeratePrograms<BinaryTreeViewItem>())
                        if (item.ProgramInfo == ProgramManagementContext.SelectedInfo)
                        {
                            SelectedFileTreeView = item;
                            break;
                        }
                }

                _isUpdatingByMe = false;
            }

            if (e.PropertyName == "TradeSystemsInWork")
            {
                RefreshItemIcons();
                if (ProgramManagementContext.SelectedInfo == null)
                {
                    return;
                }
                var selectedTs = ProgramManagementContext.TradeSystemsInWork
                    .FirstOrDefault(ts => ts.Id == ProgramManagementContext.SelectedInfo.Id);
                if (selectedTs != null)
                    StopSuspendedStrategy();
            }
        }

        /// <summary>
        /// Clears every paused icon, then turns it back on for ids in the paused list, hiding the
        /// secondary icon on those nodes.
        /// </summary>
        private void Refresh()
        {
            foreach (var item in EnumeratePrograms<BinaryTreeViewItem>())
            {
                item.IsPausedIconActive = false;
                if (_pausedStrategiesId.Contains(item.ProgramInfo.Id))
                {
                    item.IsSecondaryIconVisible = false;
                    item.IsSecondaryIconActive = false;
                    item.IsPausedIconActive = true;
                }
            }
        }

        /// <summary>
        /// Skipped while a bulk pause or resume is running. For a running selected strategy that is
        /// not active, it clears IsSuspended. Its paused icon and list entry are dropped only when
        /// a matching tree node exists. The button state is recomputed whenever the selection is
        /// running.
        /// </summary>
        private void StopSuspendedStrategy()
        {
            if (_isStartPauseAllCommandExecuteCalled)
                return;
            var selectedId = ProgramManagementContext.SelectedInfo?.Id ?? Guid.Empty;
            var selectedTsw = ProgramManagementContext.TradeSystemsInWork.FirstOrDefault(t => t.Id == selectedId);
            if (selectedTsw == null)
                return;
            if (!selectedTsw.IsActive)
            {
                selectedTsw.IsSuspended = false;
                foreach (var item in EnumeratePrograms<BinaryTreeViewItem>())
                {
                    if (item.ProgramInfo.Id != selectedTsw.Id)
                        continue;
                    item.IsPausedIconActive = false;
                    _pausedStrategiesId.Remove(selectedTsw.Id);
                    break;
                }
            }
            StartPauseAllButtonPressed = ProgramManagementContext.TradeSystemsInWork.Any(t => t.IsSuspended);
        }

        /// <summary>
        /// For each node: reset the secondary icon, show it for the selected id, and empty the main
        /// icon when the program is not running. A running instance with a state indicator then
        /// sets the icon to that indicator's type. A running instance without one keeps whatever
        /// icon the node already had.
        /// </summary>
        private void RefreshItemIcons()
        {
            var selectedId = ProgramManagementContext.SelectedInfo?.Id ?? Guid.Empty;

            foreach (var item in EnumeratePrograms<BinaryTreeViewItem>())
            {
                item.IsSecondaryIconVisible = false;
                item.IsSecondaryIconActive = false;

                var tsw = ProgramManagementContext.TradeSystemsInWork.FirstOrDefault(ts => ts.Id == item.ProgramInfo.Id);
                if (tsw == null)
                {
                    item.Icon = BaseTreeViewItem.IconType.Empty;
                }

                if (item.ProgramInfo.Id == selectedId)
                {
                    item.IsSecondaryIconVisible = true;
                }

                if (tsw?.AtsStateIndicator != null && item.Icon != tsw.AtsStateIndicator.IconType)
                {
                    item.Icon = tsw.AtsStateIndicator.IconType;
                }
            }
        }

        /// <summary>
        /// Single needs exactly one folder matching IsStandard and ProgramType. Both root folders
        /// are TradeSystem, so a view model with another ProgramType throws here.
        /// </summary>
        private void AddNode(IProgramInfoVm vm)
        {
            var tsItem = CreateItem(vm);
            var folder = Items.Single(i => i.IsExample == vm.IsStandard && i.ProgramType == vm.ProgramType);
            folder.Items.Add(tsItem);
            SortItems(folder.Items);
            SetFolderVisibility();
        }

        /// <summary>
        /// Looks for the node only in the folder implied by the view model's IsStandard; a missing
        /// node is ignored.
        /// </summary>
        private void RemoveNode(IProgramInfoVm vm)
        {
            var folder = Items.Single(i => i.IsExample == vm.IsStandard && i.ProgramType == vm.ProgramType);
            var tsItem = folder.Items.OfType<BinaryTreeViewItem>().SingleOrDefault(i => i.ProgramInfo.Id == vm.Id);
            if (tsItem != null)
                RemoveNode(tsItem);
        }

        /// <summary>
        /// The node is removed only when its Parent is a BinaryTreeViewItem. Folder visibility is
        /// recalculated either way.
        /// </summary>
        private void RemoveNode(BinaryTreeViewItem item)
        {
            var parentItem = item.Parent as BinaryTreeViewItem;
            if (parentItem != null)
                parentItem.Items.Remove(item);
            SetFolderVisibility();
        }

        /// <summary>
        /// The variable holds the custom folder (IsExample false), which is collapsed when the
        /// repository has no non-standard trade system. Example: the repository holds only standard
        /// ones, so the count is 0 and the folder is Collapsed.
        /// </summary>
        private void SetFolderVisibility()
        {
            var standardFolder = Items.Single(i => i.FileType == FileType.Folder && i.IsExample == false && i.ProgramType == ProgramType.TradeSystem);
            var countStandard = ProgramManagementRepository.GetByType(ProgramType.TradeSystem).Count(ts => !((TradeSystemBinary)ts).TradeSystemInfo.IsStandard);
            standardFolder.Visibility = countStandard > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Acts only after ConnectionStatusChangedEventHandler has set the flag. It first calls the
        /// toggle if the paused list is non-empty, which resumes those strategies. Then, if a
        /// log-out snapshot exists, its ids become the paused list and each running one gets
        /// IsSuspended set and its command called. With an empty snapshot, the flag stays set.
        /// </summary>
        private void AccountLoggedInEventHandler(AccountLoggedInEvent obj)
        {
            if (_isNoConnectionToServer)
            {
                if (_pausedStrategiesId.Any())
                {
                    StartPauseAllCommandExecute();
                }
                if (_pausedBeforeLogOut != null && _pausedBeforeLogOut.Any())
                {
                    // The guard keeps StopSuspendedStrategy from clearing suspension on the
                    // selection while this loop runs.
                    _isStartPauseAllCommandExecuteCalled = true;
                    _pausedStrategiesId.Clear();
                    _pausedStrategiesId.AddRange(_pausedBeforeLogOut);

                    foreach (var pausedTsId in _pausedStrategiesId)
                    {
                        var tsToStart = ProgramManagementContext.TradeSystemsInWork.FirstOrDefault(x => x.Id == pausedTsId);
                        if (tsToStart != null)
                        {
                            tsToStart.IsSuspended = true;
                            tsToStart.PauseResumeCommand.SplitAddin(null);
                        }
                    }
                    Refresh();
                    _isStartPauseAllCommandExecuteCalled = false;
                    _pausedBeforeLogOut.Clear();
                    _isNoConnectionToServer = false;
                }
            }
        }

        private void AccountLoggedOutEventHandler(AccountLoggedOutEvent obj)
        {
            // On log out, the paused record is kept for the next log in and then cleared. Every
            // active strategy is marked not suspended and its pause or resume command is raised.
            _pausedBeforeLogOut = new List<Guid>(_pausedStrategiesId);
            _pausedStrategiesId.Clear();
            foreach (var tssWork in ProgramManagementContext.TradeSystemsInWork.Where(ts => ts.IsActive).ToArray())
            {
                tssWork.IsSuspended = false;
                //Raise command
                tssWork.PauseResumeCommand.SplitAddin(null);
            }
            // The paused list is now empty, so the button is released and Refresh clears every
            // paused icon.
            _isStartPauseAllCommandExecuteCalled = false;
            StartPauseAllButtonPressed = false;
            Refresh();
        }


        /// <summary>
        /// Only the Connected status is acted on; any other status leaves the flag unchanged.
        /// </summary>
        private void ConnectionStatusChangedEventHandler(ConnectionStatusChanged obj)
        {
            if (obj.variableCount == ConnectionStatus.Connected)
            {
                _isNoConnectionToServer = true;
            }
        }

        /// <summary>
        /// Registered with ShowPane and removed in UnsubscribeFromEvents through ResolveAddin, with
        /// matching event types and handler delegates.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            DomainEventManager.ShowPane<AccountLoggedInEvent>(AccountLoggedInEventHandler);
            DomainEventManager.ShowPane<AccountLoggedOutEvent>(AccountLoggedOutEventHandler);
            DomainEventManager.ShowPane<ConnectionStatusChanged>(ConnectionStatusChangedEventHandler);

            base.SubscribeToEvents();
        }

        protected override void UnsubscribeFromEvents()
        {
            DomainEventManager.ResolveAddin<AccountLoggedInEvent>(AccountLoggedInEventHandler);
            DomainEventManager.ResolveAddin<AccountLoggedOutEvent>(AccountLoggedOutEventHandler);
            DomainEventManager.ResolveAddin<ConnectionStatusChanged>(ConnectionStatusChangedEventHandler);

            base.UnsubscribeFromEvents();
        }

        /// <summary>
        /// Detaches the three handlers attached in InitializeContext; the commands stored on the
        /// context are left in place.
        /// </summary>
        protected override void OnDispose()
        {
            ProgramManagementContext.PropertyChanged -= ManagementContextOnPropertyChanged;
            ProgramManagementContext.TradeSystemsInWork.CollectionChanged -= OnTradeSystemsInWorkCollectionChanged;
            ProgramManagementContext.ProgramsVmManager.Model.TradeSystemInfoUpdated -= OnTradeSystemInfoUpdated;
            base.OnDispose();

        }

        /// <summary>
        /// The context is held in a static property, so it is shared by every instance of this view
        /// model and replaced on each import. GetContext is the delegate that GetDragData returns.
        /// </summary>
        [Serializable]
        private sealed class DragDtoGetterHelper
        {
            public static IProgramManagementContext ProgramManagementContext { get; set; }

            public static IProgramManagementContext GetContext()
            {
                return ProgramManagementContext;
            }
        }
        #endregion
    }
}

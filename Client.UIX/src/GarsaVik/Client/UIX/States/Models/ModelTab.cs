/*
 * Manages a docked pane that shows its child view states as tabs of an ExTabControl, and keeps
 * ChildViewList, the tab strip, the view model and the menus in step. The control is built lazily:
 * the first read of Control runs UpdateContent, which creates the ViewModelTab and the tab items
 * and subscribes to the strip's events. After that, Add and Remove change ChildViewList and the
 * tab items at matching indices. Selection changes go through SetCurrentViewState, which clamps
 * the index, updates the title and rebuilds the dock menu for the selected view. Once the view
 * model exists, the collapse state is driven through it and copied back into IsCollapsed, which
 * raises both collapse events.
 */
namespace GarsaVik.Client.UIX.States.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using global::Client.Contracts;

    using Common.NormeRix;
    using Common.UI.Events;
    using Common.UI.Wpf;

    using GarsaVik.Client.Contracts;
    using GarsaVik.Client.LayoutControls;
    using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
    using GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events;
    using GarsaVik.Client.UIX.States.Views;
    using GarsaVik.Client.UIX.States.ViewModels;
    using GarsaVik.Client.ViewModel.Chart;

    using NLog;

    using TabControl = GarsaVik.Client.UIX.States.Views.TabControl;

    [DataContract]
    public class ModelTab : ViewStateBase<ViewModelTab>, ICollapsibleViewState
    {
        /// <summary>
        /// Both this event and CollapsedChanged are raised together by RaiseIsCollapsedChanged,
        /// with the same flag.
        /// </summary>
        public event EventHandler<EventArgs<bool>> IsCollapsedChanged;
        public event EventHandler<global::Client.UIX.CollapsedChangedEventArgs> CollapsedChanged;

        /// <summary>
        /// Persisted selected child index; -1 means no selection. It is normally written through
        /// SetCurrentViewState, but ChildReorder and UpdateContent also set it directly.
        /// </summary>
        [DataMember]
        protected int _selectedIndexViewState;

        private ICommand _menuItemCommand;

        private bool _isCollapsed;

        /// <summary>
        /// The ModelEditor opened by the last selection made with special handling.
        /// SetCurrentViewState resets it with DefaultSemanticTreeView before any new selection is
        /// applied.
        /// </summary>
        private ModelEditor _treeView;

        /// <summary>
        /// Null until Control is first read. Add and AddTabItem skip tab work while it is null,
        /// because UpdateContent adds every existing child when it builds the control.
        /// </summary>
        protected TabControl _tabControl;

        private ExtentRunnerNodeEditor _menuTabItemFactory;

        private IChartViewManager _chartViewManager;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        [DataMember]
        internal ViewDockPosition ViewDockPosition { get; private set; }

        [DataMember]
        public Dock DockTab { get; set; }

        [DataMember]
        public bool IsCollapsed
        {
            get { return _isCollapsed; }
            // The setter has no equality check, so every assignment raises the collapse events,
            // even when the value does not change.
            private set
            {
                _isCollapsed = value;
                RaiseIsCollapsedChanged();
            }
        }

        public ModelTab(Dock dockTab, ViewDockPosition viewDockPosition, string caption)
            : base(caption)
        {
            // A new pane starts collapsed. Add expands it when the first child arrives.
            IsCollapsed = true;
            ViewDockPosition = viewDockPosition;
            DockTab = dockTab;

            VectorExtension.Parse(Logger, dockTab);
        }

        public int SelectedViewIndex
        {
            get { return _selectedIndexViewState; }
        }

        /// <summary>
        /// Returns the caption of the first child of the selected view, not the selected view's own
        /// caption. For example, with SelectedViewIndex 1 and ChildViewList[1] holding children,
        /// the result is ChildViewList[1].GetChild(0).Caption. An out-of-range index or a selected
        /// view with no children yields an empty string.
        /// </summary>
        public override string Caption
        {
            get
            {
                if (SelectedViewIndex >= 0)
                {
                    if (ChildViewList.Count > SelectedViewIndex)
                    {
                        if (ChildViewList[SelectedViewIndex].Count > 0)
                        {
                            return ChildViewList[SelectedViewIndex].GetChild(0).Caption;
                        }
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Reading this property builds the whole UI on first access, including the view model.
        /// Later reads return the same TabControl instance.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                if (_tabControl != null)
                {
                    return _tabControl;
                }
                UpdateContent();
                return _tabControl;
            }
        }

        /// <summary>
        /// Applies a new selection. An index past the end falls back to 0, or to -1 with an early
        /// return when the list is empty; in that case neither HandleActiveViewChanged nor the
        /// collapse events run. A negative index skips the title and menu update but still runs
        /// both notifications. With specialHandling set, a selected ModelEditor is kept in
        /// _treeView and FileXmlParser is called on it.
        /// </summary>
        private void SetCurrentViewState(int index, bool specialHandling = false)
        {
            if (_treeView != null)
            {
                _treeView.DefaultSemanticTreeView();
                _treeView = null;
            }

            // Assigned before clamping, so the clamped value below overwrites it. For example,
            // index 5 with three children ends as 0.
            _selectedIndexViewState = index;

            if (_selectedIndexViewState >= 0)
            {
                if (_selectedIndexViewState >= ChildViewList.Count)
                {
                    if (ChildViewList.Count == 0)
                    {
                        _selectedIndexViewState = -1;
                        return;
                    }
                    _selectedIndexViewState = 0;
                }

                if (ViewModel != null)
                {
                    if (ViewModel.VisibilityCaptionPanel == Visibility.Visible)
                    {
                        ViewModel.Title = ChildViewList[_selectedIndexViewState].Caption;
                    }
                }

                if (specialHandling)
                {
                    _treeView = ChildViewList[SelectedViewIndex] as ModelEditor;
                    if (_treeView != null)
                    {
                        _treeView.FileXmlParser();
                    }
                }

                // The menu is rebuilt for the newly selected view, because the valid dock
                // positions come from that view's factory.
                RebuildControlMenu(ViewModel.Menus, ChildViewList[_selectedIndexViewState].Name);
            }

            HandleActiveViewChanged();
            RaiseIsCollapsedChanged();
        }

        [Import]
        private ExtentRunnerNodeEditor MenuTabItemFactory
        {
            get { return _menuTabItemFactory; }
            set { _menuTabItemFactory = value; }
        }

        [Import(typeof(IUserInterface))]
        protected IUserInterface UserInterface { get; private set; }

        [Import]
        private IChartViewManager ChartViewManager
        {
            get { return _chartViewManager; }
            set { _chartViewManager = value; }
        }

        internal ViewModelTab ViewModelTab
        {
            get { return ViewModel; }
        }

        /// <summary>
        /// Dispatches commands that the view model reports as property names. The three Move names
        /// move the selected view to another dock position, and AddNewTab adds a ModelNewTab inside
        /// the selected view.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CloseActiveView")
            {
                RemoveActiveView();
            }

            if (e.PropertyName == PropertyHelper.Member<ViewModelTab>.Name(x => x.IsCollapsed))
            {
                SyncIsCollapsed();
            }

            if (e.PropertyName == "MoveToBottom")
            {
                var activeView = ChildViewList[SelectedViewIndex];
                ExchangePartViewWithFileTab(activeView, ViewDockPosition.Bottom);
            }

            if (e.PropertyName == "MoveToLeft")
            {
                if (ChildViewList.Count > 0)
                {
                    var activeView = ChildViewList[SelectedViewIndex];
                    ExchangePartViewWithFileTab(activeView, ViewDockPosition.Left);
                }
            }

            if (e.PropertyName == "MoveToRight")
            {
                var activeView = ChildViewList[SelectedViewIndex];
                ExchangePartViewWithFileTab(activeView, ViewDockPosition.Right);
            }

            if (e.PropertyName == "AddNewTab")
            {
                if (ChildViewList.Count > 0)
                {
                    var activeView = ChildViewList[SelectedViewIndex];
                    activeView.Add(new ModelNewTab(ViewDockPosition));
                }
            }
        }

        /// <summary>
        /// Runs when the last child is removed. A visible caption panel is hidden, the pane is
        /// collapsed and the menus are cleared. The selection then becomes -1 in every case.
        /// </summary>
        private void CollapseEmptyPane()
        {
            if (ViewModel.VisibilityCaptionPanel == Visibility.Visible)
            {
                SetIsCollapsed(true);
                ViewModel.VisibilityCaptionPanel = Visibility.Collapsed;
                ViewModel.Menus.Clear();
            }
            SetCurrentViewState(-1);
        }

        /// <summary>
        /// lastPart is matched against the Caption of the registered view factories. When no
        /// factory matches, or menus is null, the existing menus are left untouched. Otherwise
        /// every old MenuTree is disposed and replaced by a single dock menu button built from that
        /// factory's valid dock positions.
        /// </summary>
        private void RebuildControlMenu(ICollection<MenuTree> menus, string lastPart)
        {
            if (UserInterface != null)
            {
                var viewFactory = UserInterface.ViewFactories.FirstOrDefault(x => x.Caption == lastPart);
                if (viewFactory != null && menus != null)
                {
                    foreach (var oldMenuTree in menus)
                    {
                        oldMenuTree.Dispose();
                    }
                    menus.Clear();

                    var newMenuButton = new MenuTree();
                    newMenuButton.Children = MenuTabItemFactory.CreateDockMenu(
                        viewFactory.ValidDockPosition,
                        true,
                        this,
                        _menuItemCommand,
                        new DelegateCommand(CollapseTab),
                        !IsCollapsed);

                    menus.Add(newMenuButton);

                    // Index 0 is the button added just above, because the collection was cleared
                    // first.
                    menus.ElementAt(0).ToolTip = UIX.ResourcesLocalization.Resources.ModelTab_ControlMenu;
                }
            }
        }

        /// <summary>
        /// Creates the tab for ChildViewList[index] and appends it to the strip. Callers rely on
        /// the tab's position matching index. A Center pane hides its caption panel; any other
        /// position shows it and expands the pane if the panel was hidden.
        /// </summary>
        private void AddTabItem(int index)
        {
            if (_tabControl == null)
            {
                return;
            }

            if (ViewDockPosition == ViewDockPosition.Center)
            {
                if (ViewModel.VisibilityCaptionPanel == Visibility.Visible)
                {
                    ViewModel.VisibilityCaptionPanel = Visibility.Collapsed;
                }
            }
            else if (ViewModel.VisibilityCaptionPanel == Visibility.Collapsed)
            {
                ViewModel.VisibilityCaptionPanel = Visibility.Visible;
                SetIsCollapsed(false);
            }

            var viewState = ChildViewList[index];
            var modelTabItem = viewState as ModelTabItem;
            if (modelTabItem != null)
            {
                modelTabItem.ViewDockPosition = ViewDockPosition;
            }

            var tabControl = _tabControl.RART_MainTab;
            tabControl.TabStripPlacement = DockTab;

            string normalizedCaption;
            // The return value is ignored here. The header always gets the caption with any
            // project file type tag removed.
            ClearProjectFileTypeTag(viewState.Caption, out normalizedCaption);

            var tabItem = new ExTabItem
            {
                Header = normalizedCaption,
                Content = viewState.Control
            };

            var contextProvider = viewState.ChildViews.FirstOrDefault() as IDockPositionAware;
            if (contextProvider != null)
            {
                contextProvider.DockPosition = ViewDockPosition;
            }

            tabControl.Items.Add(tabItem);

            // Unsubscribed again in Remove and OnDisposing.
            var supportPropertyChanged = viewState as INotifyPropertyChanged;
            if (supportPropertyChanged != null)
            {
                supportPropertyChanged.PropertyChanged += HandleNameChanged;
            }
        }

        /// <summary>
        /// Builds the view model, the menus and the TabControl, then adds a tab for each existing
        /// child. With no stored selection and at least one child, the last child is selected; for
        /// example, three children give index 2. The method ends by applying the selection with
        /// special handling, which sets the title and the menu for that child.
        /// </summary>
        protected virtual void UpdateContent()
        {
            // The caption panel starts hidden only when there are no children yet.
            var collapsed = ChildViewList.Count == 0 ? Visibility.Collapsed : Visibility.Visible;

            ViewModel = new ViewModelTab(collapsed, DockTab, IsCollapsed, ViewDockPosition);
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            _menuItemCommand = new global::Common.UI.TypedCommand<MenuTree>(HandleMenuItemCommand);
            var menus = MenuHelpers.CreateViewListMenu();

            if (ChildViewList.Count > 0)
            {
                RebuildControlMenu(menus, ChildViewList.ElementAt(0).Name);
            }

            ViewModel.Menus = menus;

            _tabControl = new TabControl();
            _tabControl.DataContext = ViewModel;
            for (var i = 0; i < ChildViewList.Count; i++)
            {
                AddTabItem(i);
            }

            if (SelectedViewIndex == -1)
            {
                if (ChildViewList.Count > 0)
                {
                    _selectedIndexViewState = ChildViewList.Count - 1;
                }
            }

            // The index is set before SelectedChanged is subscribed, so this initial selection
            // never reaches OnTabStripSelectedChanged.
            _tabControl.RART_MainTab.SelectedIndex = SelectedViewIndex;
            _tabControl.RART_MainTab.SelectedChanged += OnTabStripSelectedChanged;
            _tabControl.RART_MainTab.TabClosing += OnTabStripClosing;
            _tabControl.RART_MainTab.TabHeaderLeftButtonDown += HandleTabHeaderLeftButtonDown;
            _tabControl.RART_MainTab.AllowClosingTabs = true;
            _tabControl.RART_MainTab.IsCollapsed = ViewModel.IsCollapsed;
            _tabControl.RART_MainTab.OrderChanged += ChildReorder;

            if (ViewModel.VisibilityCaptionPanel == Visibility.Visible)
            {
                ViewModel.Title = Caption;
            }

            SetCurrentViewState(_selectedIndexViewState, true);
        }

        /// <summary>
        /// The tab strip has already reordered its items. The event's two indices are swapped in
        /// ChildViewList so the list matches the strip.
        /// </summary>
        private void ChildReorder(object sender, ExTabOrderChangedEventArgs e)
        {
            var child = ChildViewList[e.Index1];
            // Swapping ChildViewList keeps its order matching the tab strip. Remove and
            // HandleNameChanged find tab items by that index.
            ChildViewList[e.Index1] = ChildViewList[e.Index2];
            ChildViewList[e.Index2] = child;

            // Делаем перевыбор активной вкладки.
            _selectedIndexViewState = e.Index2;
        }

        /// <summary>
        /// Only clicks with a ClickCount above 1 reach HandleDoubleClickView, which subclasses can
        /// override. The view passed is the stored selection, not necessarily the header that was
        /// clicked.
        /// </summary>
        private void HandleTabHeaderLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                return;
            }

            var activeView = ChildViewList[_selectedIndexViewState];
            HandleDoubleClickView(activeView);
        }

        /// <summary>
        /// The default toggles the collapse flag on the view model, which goes back through
        /// OnViewModelPropertyChanged to SyncIsCollapsed.
        /// </summary>
        protected virtual void HandleDoubleClickView(IViewState viewState)
        {
            SetIsCollapsed(!ViewModel.IsCollapsed);
        }

        private void OnTabStripClosing(object sender, ExTabEventArgs e)
        {
            // Indices at or past the end of ChildViewList are ignored, and the close goes ahead
            // uncancelled.
            if (e.Index < ChildViewList.Count)
            {
                var viewStateToClose = ChildViewList[e.Index];
                viewStateToClose.Close();
                Remove(viewStateToClose);
                // Remove has already taken the tab item out of the strip, so the strip's own close
                // is cancelled.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The stored index is compared first, so a strip index that already matches, for example
        /// after ChildReorder set it, triggers no second selection.
        /// </summary>
        private void OnTabStripSelectedChanged(object sender, ExTabEventArgs e)
        {
            var uiClient = Control as TabControl;
            if (uiClient != null)
            {
                if (SelectedViewIndex != uiClient.RART_MainTab.SelectedIndex)
                {
                    SetCurrentViewState(uiClient.RART_MainTab.SelectedIndex, true);
                }
            }
        }

        /// <summary>
        /// Hook for subclasses, called at the end of SetCurrentViewState.
        /// </summary>
        protected virtual void HandleActiveViewChanged()
        {
        }

        /// <summary>
        /// Only the upper bound is checked before indexing. With an index of -1 the lookup in
        /// ChildViewList is reached as well.
        /// </summary>
        private void RemoveActiveView()
        {
            if (SelectedViewIndex < ChildViewList.Count)
            {
                var viewToClose = ChildViewList[SelectedViewIndex];
                Remove(viewToClose);
            }
        }

        /// <summary>
        /// Copies the view model's flag into IsCollapsed, which raises the collapse events, and
        /// into the tab strip so that the two agree.
        /// </summary>
        private void SyncIsCollapsed()
        {
            IsCollapsed = ViewModel.IsCollapsed;
            var uiClient = Control as TabControl;
            if (uiClient != null)
            {
                ExTabControl tabControl = uiClient.RART_MainTab;
                tabControl.IsCollapsed = ViewModel.IsCollapsed;
            }
        }

        /// <summary>
        /// Updates the header and title only when the sender is the selected view and that view has
        /// children. Caption changes from views that are not selected are ignored.
        /// </summary>
        private void HandleNameChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.Member<IViewState>.Name(x => x.Caption))
            {
                if (SelectedViewIndex >= 0)
                {
                    if (SelectedViewIndex < ChildViewList.Count)
                    {
                        if (ChildViewList[SelectedViewIndex].Count > 0)
                        {
                            if (ChildViewList[SelectedViewIndex].Equals(sender))
                            {
                                ExTabItem tabItem = _tabControl.RART_MainTab.Items.ElementAt(SelectedViewIndex);
                                if (tabItem != null)
                                {
                                    string caption = ChildViewList[SelectedViewIndex].Caption;
                                    string normalizedCaption;
                                    // A tagged caption keeps the header set in AddTabItem; only
                                    // untagged captions are copied to the header. The title always
                                    // takes the full caption.
                                    if (!ClearProjectFileTypeTag(caption, out normalizedCaption))
                                    {
                                        tabItem.Header = caption;
                                    }
                                    ViewModel.Title = caption;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The menu item's header encodes the target dock position, which ParseSendCaption decodes.
        /// The selected view is captured before RemoveActiveView because removal shifts
        /// ChildViewList.
        /// </summary>
        private void HandleMenuItemCommand(MenuTree parameter)
        {
            if (parameter != null)
            {
                var view = ChildViewList[SelectedViewIndex];
                ViewDockPosition viewDockPosition;
                Dock dockTab;
                MenuTabItemFactory.ParseSendCaption(parameter.Header, out viewDockPosition, out dockTab);
                RemoveActiveView();
                // The view is shown at the parsed position with Dock.Bottom tab placement. A
                // ModelTabItem then records its new position.
                UserInterface.ShowView(view, viewDockPosition, Dock.Bottom);
                var modelTabItem = view as ModelTabItem;
                if (modelTabItem != null)
                {
                    modelTabItem.ViewDockPosition = viewDockPosition;
                }
            }
        }

        /// <summary>
        /// Returns whether the pattern matched. On a match, the removal starts two characters
        /// before the match and covers those two characters plus the match. For example, a match at
        /// index 10 of length 5 removes characters 8 through 14. The match must start at index 2 or
        /// later, otherwise String.Remove throws. Without a match, the input is returned unchanged.
        /// </summary>
        private static bool ClearProjectFileTypeTag(string viewStateName, out string normalizedViewStateName)
        {
            var match = PtcHelpers.ProjectFileTypeTagPattern.Match(viewStateName);
            string result;
            if (match.Success)
            {
                result = viewStateName.Remove(match.Index - 2, match.Length + 2);
            }
            else
            {
                result = viewStateName;
            }

            normalizedViewStateName = result;
            return match.Success;
        }

        /// <summary>
        /// Requires the view model, so it is only valid after Control has been built. IsCollapsed
        /// follows when the view model reports the change.
        /// </summary>
        internal void SetIsCollapsed(bool value)
        {
            ViewModel.IsCollapsed = value;
        }

        /// <summary>
        /// Removes the view from this pane, selects the previous index (or 0 when that would be
        /// negative and children remain), then shows the view at dockPosition. For example,
        /// removing the view at selection 2 leaves selection 1.
        /// </summary>
        internal void ExchangePartViewWithFileTab(IViewState oldPart, ViewDockPosition dockPosition)
        {
            Remove(oldPart);
            if (SelectedViewIndex - 1 < 0 && ChildViewList.Count > 0)
            {
                SetCurrentViewState(0);
            }
            else
            {
                SetCurrentViewState(SelectedViewIndex - 1);
            }
            UserInterface.ShowView(oldPart, dockPosition, Dock.Bottom);
            var modelTabItem = oldPart as ModelTabItem;
            if (modelTabItem != null)
            {
                modelTabItem.ViewDockPosition = dockPosition;
            }
        }

        private void RaiseIsCollapsedChanged()
        {
            if (IsCollapsedChanged != null)
            {
                IsCollapsedChanged(this, new EventArgs<bool>(IsCollapsed));
            }
            CollapsedChanged?.Invoke(this, new global::Client.UIX.CollapsedChangedEventArgs(IsCollapsed));
        }

        /// <summary>
        /// The first child expands the pane: through the view model and a menu rebuild when the UI
        /// exists, otherwise by setting IsCollapsed directly. The new child is appended, so its tab
        /// goes at the last index.
        /// </summary>
        public override void Add(IViewState viewState)
        {
            if (ChildViewList.Count == 0)
            {
                if (ViewModel != null)
                {
                    SetIsCollapsed(false);
                    RebuildControlMenu(ViewModel.Menus, viewState.Name);
                }
                else
                {
                    IsCollapsed = false;
                }
            }

            base.Add(viewState);

            if (_tabControl != null)
            {
                AddTabItem(ChildViewList.Count - 1);
            }
        }

        public override void Remove(IViewState viewState)
        {
            var supportPropertyChanged = viewState as INotifyPropertyChanged;
            if (supportPropertyChanged != null)
            {
                supportPropertyChanged.PropertyChanged -= HandleNameChanged;
            }

            // The index has to be read before base.Remove, because IndexOf cannot find the view
            // once it is removed. The tab item is then removed at the same index, which relies on
            // the tab items staying in ChildViewList order.
            var index = ChildViewList.IndexOf(viewState);
            base.Remove(viewState);

            var uiClient = Control as TabControl;
            if (uiClient != null)
            {
                ExTabControl tabControl = uiClient.RART_MainTab;
                ExTabItem tabItem = tabControl.Items.ElementAt(index);
                // Header and content are cleared before the tab is removed, which detaches the
                // view's control from the discarded tab item.
                tabItem.Header = null;
                tabItem.Content = null;
                tabControl.Items.RemoveAt(index);
            }

            // When the selection was 0 or -1 and children remain, index 0 is selected again with
            // special handling. Larger selections keep their stored value.
            if (SelectedViewIndex - 1 < 0)
            {
                if (ChildViewList.Count > 0)
                {
                    SetCurrentViewState(0, true);
                }
            }

            // When the last view is gone, CollapseEmptyPane collapses the pane, clears the menus and
            // sets the selection to -1.
            if (ChildViewList.Count == 0)
            {
                CollapseEmptyPane();
            }

            // The docked view is removed from the user interface last, after this pane's list,
            // tabs and selection have been updated.
            UserInterface.RemoveDockedView(viewState);
        }

        /// <summary>
        /// The base disposal runs first; then this pane detaches from the view model and from every
        /// child's PropertyChanged.
        /// </summary>
        protected override void OnDisposing()
        {
            base.OnDisposing();
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            foreach (var child in ChildViews)
            {
                var supportPropertyChanged = child as INotifyPropertyChanged;
                if (supportPropertyChanged != null)
                {
                    supportPropertyChanged.PropertyChanged -= HandleNameChanged;
                }
            }
        }

        /// <summary>
        /// Always returns true here; subclasses can override it.
        /// </summary>
        internal virtual bool CanToggle()
        {
            return true;
        }

        /// <summary>
        /// Passed as the collapse command of the dock menu built in RebuildControlMenu.
        /// </summary>
        private void CollapseTab()
        {
            SetIsCollapsed(true);
        }
    }
}

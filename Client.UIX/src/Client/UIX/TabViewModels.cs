/*
 * Defines WPF view models for a docked tab layout: a container of child elements, menus and grid
 * definitions, menu entries that create or move views onto the Left, Right or Bottom side, a model
 * that lists the view factories allowed at one dock position, and the tab chrome model that
 * derives margins, docks and transforms from its dock side. A ViewTransferMenuItem command calls
 * PlaceView on its owning ViewFactoryMenuItem. That owner then either asks IUserInterface to show
 * a new view or asks its ModelTab to move an existing child view. Afterwards it enables or
 * disables the entries in the shared TransfersList. Property-change names come from
 * MemoryTreeTreeNodeEditor.FreeDatabase lookups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Client.Contracts;
using Client.UIX;
using Common.UI;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Controls.ExtendedGrid;
using GarsaVik.Client.UIX;
using GarsaVik.Client.UIX.ResourcesLocalization;
using GarsaVik.Client.ViewModel;
using GarsaVik.Common.UI;

namespace Client.UIX
{
    /// <summary>
    /// Bindable holder for the child elements, menus, toolbars and grid column and row definitions
    /// of a layout; it has no logic beyond raising change notifications.
    /// </summary>
    internal sealed class ViewModelPluginAndComponentsNew : ViewModelBase
    {
        private IEnumerable<FrameworkElement> _childrenElements;
        private IEnumerable<MenuTree> _menus;
        private ObservableCollection<ExtendedColumnDefinition> _gridColumns;
        private ObservableCollection<ExtendedRowDefinition> _gridRows;

        /// <summary>
        /// Created once and exposed without a setter, so bindings see additions and removals
        /// through the collection's own change events rather than through a property notification.
        /// </summary>
        private readonly ObservableCollection<FrameworkElement> _toolBars
            = new ObservableCollection<FrameworkElement>();

        public ViewModelPluginAndComponentsNew()
        {
        }

        public IEnumerable<FrameworkElement> ChildrenElements
        {
            get { return _childrenElements; }
            set
            {
                _childrenElements = value;
                // Each setter stores the value and raises its notification every time, even when
                // the same instance is assigned again.
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11162));
            }
        }

        /// <summary>
        ///     Панели инструментов для отображения.
        /// </summary>
        public IEnumerable<MenuTree> Menus
        {
            get { return _menus; }
            set
            {
                _menus = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11195));
            }
        }

        public ObservableCollection<FrameworkElement> ToolBars
        {
            get { return _toolBars; }
        }

        /// <summary>
        ///     Список колонок и их размеров.
        /// </summary>
        public ObservableCollection<ExtendedColumnDefinition> GridColumns
        {
            get { return _gridColumns; }
            set
            {
                _gridColumns = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11206));
            }
        }

        /// <summary>
        ///     Список строк и их размеров.
        /// </summary>
        public ObservableCollection<ExtendedRowDefinition> GridRows
        {
            get { return _gridRows; }
            set
            {
                _gridRows = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11229));
            }
        }
    }

    /// <summary>
    /// One menu entry that sends a view to a single dock position; its Caption, icon and target
    /// Dock are all derived from ViewDockPosition, and running its command hands the work to the
    /// owning ViewFactoryMenuItem.
    /// </summary>
    internal sealed class ViewTransferMenuItem : ExtendedNotifyPropertyChanged
    {
        /// <summary>
        /// Relay-команда закрытия выпадающего списка.
        /// </summary>
        private ICommand _newViewCommand;

        /// <summary> 
        ///     Доступен для создания вида.
        /// </summary>
        private bool _isEnabled;
        private ViewDockPosition _viewDockPosition;

        /// <summary>
        /// Shared by every entry in the owner's TransfersList, so PlaceView can enable or disable
        /// the sibling entries after a move.
        /// </summary>
        private readonly ViewFactoryMenuItem _owner;

        /// <summary>
        /// The owner receives the PlaceView call when the command runs, so it must not be
        /// null by then.
        /// </summary>
        public ViewTransferMenuItem(ViewFactoryMenuItem owner)
        {
            _owner = owner;
        }

        public string Caption
        {
            get
            {
                // Only Left, Right and Bottom have a caption. Any other position, for example
                // Divided, throws here, and so do IconUrl and TransferView, which read Caption.
                switch (ViewDockPosition)
                {
                    case ViewDockPosition.Left:
                        return Resources.ViewModelTab_MenuCaptionManagementTabSendLeftTab_Content;

                    case ViewDockPosition.Right:
                        return Resources.ViewModelTab_MenuCaptionManagementTabSendRightTab_Content;

                    case ViewDockPosition.Bottom:
                        return Resources.ViewModelTab_MenuCaptionManagementTabSendBottonTab_Content;
                }

                throw DockingPaneTokenTreeNodeEditor.FreeDatabase();
            }
        }

        public ViewDockPosition ViewDockPosition
        {
            get { return _viewDockPosition; }
            set
            {
                _viewDockPosition = value;
                RaisePropertyChanged(() => ViewDockPosition);
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        /// <summary>
        /// Chooses the icon by testing Caption against the Left, Right and Bottom captions in that
        /// order, passing a different lookup result to WindowProviderTreeNodeEditor.FreeDatabase
        /// for each; Caption is read up to three times per call.
        /// </summary>
        public Uri IconUrl
        {
            get
            {
                if (MethodResolverTreeNodeEditor.FreeDatabase(Caption, Resources.ViewModelTab_MenuCaptionManagementTabSendLeftTab_Content))
                {
                    return WindowProviderTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(11246));
                }
                if (MethodResolverTreeNodeEditor.FreeDatabase(Caption, Resources.ViewModelTab_MenuCaptionManagementTabSendRightTab_Content))
                {
                    return WindowProviderTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(11396));
                }
                if (MethodResolverTreeNodeEditor.FreeDatabase(Caption, Resources.ViewModelTab_MenuCaptionManagementTabSendBottonTab_Content))
                {
                    return WindowProviderTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(11548));
                }

                // Reached only when none of the three tests passes; the exception is built from
                // the current Caption and a looked-up text.
                throw ViewSiteClientScope.FreeDatabase(AssistantTableTreeNodeEditor.FreeDatabase(Caption, MemoryTreeTreeNodeEditor.FreeDatabase(11698)));
            }
        }

        public ICommand NewViewCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _newViewCommand ?? (_newViewCommand = new DelegateCommand(TransferView, null));
            }
        }

        /// <summary>
        /// Maps the caption back to a WPF Dock: the Right caption gives Dock.Right, Left gives
        /// Dock.Left and Bottom gives Dock.Bottom. Any other caption throws before the owner is
        /// called.
        /// </summary>
        private void TransferView()
        {
            Dock dockDockingPane;
            if (MethodResolverTreeNodeEditor.FreeDatabase(Caption, Resources.ViewModelTab_MenuCaptionManagementTabSendRightTab_Content))
            {
                dockDockingPane = Dock.Right;
            }
            else if (MethodResolverTreeNodeEditor.FreeDatabase(Caption, Resources.ViewModelTab_MenuCaptionManagementTabSendLeftTab_Content))
            {
                dockDockingPane = Dock.Left;
            }
            else if (MethodResolverTreeNodeEditor.FreeDatabase(Caption, Resources.ViewModelTab_MenuCaptionManagementTabSendBottonTab_Content))
            {
                dockDockingPane = Dock.Bottom;
            }
            else
            {
                throw DockingPaneTokenTreeNodeEditor.FreeDatabase();
            }

            // Both the derived Dock and the raw ViewDockPosition are passed, because the owner
            // uses the position to find which entries to disable.
            _owner.PlaceView(dockDockingPane, ViewDockPosition);
        }
    }

    /// <summary>
    /// Menu item for one view factory that owns the list of transfer entries. It decides whether a
    /// transfer creates a new view through IUserInterface or moves an existing child view of
    /// ModelTab. The branch depends on whether ModelTab is null.
    /// </summary>
    internal sealed class ViewFactoryMenuItem : ExtendedNotifyPropertyChanged
    {
        /// <summary>
        ///     Выпадающий список доступно для добевления нового вида.
        /// </summary>
        private bool _isAdd;
        private readonly IUserInterface _userInterface;
        private IViewFactory _viewFactory;
        private GarsaVik.Client.UIX.States.Models.ModelTab _modelTab;
        /// <summary>
        /// Assigned once in the constructor. Its entries' IsEnabled flags are the state this class
        /// keeps in step with where views are placed.
        /// </summary>
        private List<ViewTransferMenuItem> _transfersList;

        public ViewFactoryMenuItem(IViewFactory viewFactory, 
            List<ViewTransferMenuItem> transfersList, 
            GarsaVik.Client.UIX.States.Models.ModelTab modelTab, IUserInterface userInterface)
        {
            ViewFacory = viewFactory;
            TransfersList = transfersList;
            ModelTab = modelTab;
            _userInterface = userInterface;
        }

        private IViewFactory ViewFacory
        {
            get { return _viewFactory; }
            set
            {
                _viewFactory = value;
            }
        }

        public string Caption
        {
            // Delegates to the factory, so the factory must be set before Caption is read;
            // IsCurrentFactory and IsCurrentView both match against this value.
            get { return ViewFacory.Caption; }
        }

        /// <summary>
        ///     Модель данных вкладки.
        /// </summary>
        public GarsaVik.Client.UIX.States.Models.ModelTab ModelTab
        {
            private get { return _modelTab; }
            set { _modelTab = value; }
        }

        /// <summary>
        ///     Возможно добавить вид.
        /// </summary>
        public bool IsAdd
        {
            private get
            {
                return _isAdd;
            }
            set
            {
                _isAdd = value;

                // Clearing ModelTab sends the next PlaceView call down the factory path. All
                // disabled entries become available again. Setting true leaves both unchanged.
                if (!_isAdd)
                {
                    ModelTab = null;

                    foreach (var item in TransfersList.Where(item => !item.IsEnabled))
                    {
                        item.IsEnabled = true;
                    }
                }

                RaisePropertyChanged(() => IsAdd);
                RaisePropertyChanged(() => VisibilityAddIcon);
            }
        }

        /// <summary>
        /// Видимость иконки добавления вида.
        /// </summary>
        public Visibility VisibilityAddIcon
        {
            // Hidden rather than Collapsed, so in WPF the icon keeps its layout space while
            // invisible.
            get { return !IsAdd ? Visibility.Hidden : Visibility.Visible; }
        }

        /// <summary>
        ///     упровляет доступными в данный момент пымпунктами меню для добавления нового вида.
        /// </summary>
        public List<ViewTransferMenuItem> TransfersList
        {
            get { return _transfersList; }
            private set
            {
                _transfersList = value;
            }
        }

        /// <summary>
        /// With no ModelTab, a new view state is created from the first matching factory and shown
        /// at the given position and dock. With a ModelTab, the child view with this caption is
        /// moved instead, and nothing happens if no child view matches.
        /// </summary>
        internal void PlaceView(Dock dock, ViewDockPosition position)
        {
            if (ModelTab == null)
            {
                // Enumerable.First throws InvalidOperationException when no factory in
                // IUserInterface.ViewFactories passes IsCurrentFactory.
                var viewState = _userInterface.ViewFactories.First(IsCurrentFactory).CreateViewState();
                _userInterface.ShowView(viewState, position, dock);
                
                // Only the first entry with this position is disabled; the others keep their
                // state, unlike the ModelTab branch, which re-enables them.
                var cell = TransfersList.FirstOrDefault(item => item.ViewDockPosition == position);
                if (cell != null)
                {
                    cell.IsEnabled = false;
                }
            }
            else
            {
                // Child views are matched by caption through
                // ActionTokenTreeNodeEditor.FreeDatabase, a different test from the one
                // IsCurrentFactory uses.
                var childView = ModelTab.ChildViews.FirstOrDefault(IsCurrentView);
                if (childView != null)
                {
                    // The entries are updated before the view is moved, so the target side's entry
                    // is already disabled when ExchangePartViewWithFileTab runs.
                    UpdateTransferEntries(position);

                    ModelTab.ExchangePartViewWithFileTab(childView, position);
                }
            }
        }

        /// <summary>
        /// Afterwards every entry at the given position is disabled and every other entry is
        /// enabled. For example, with Left disabled and a call for Right, the Right entry is
        /// disabled, Left is re-enabled and Bottom stays enabled. Entries that are already enabled
        /// are not set again, so they raise no notification.
        /// </summary>
        internal void UpdateTransferEntries(ViewDockPosition position)
        {
            foreach (var item in TransfersList)
            {
                if (item.ViewDockPosition == position)
                {
                    item.IsEnabled = false;
                }
                else if (!item.IsEnabled && item.ViewDockPosition != position)
                {
                    item.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Passed to First in PlaceView to pick the factory whose caption matches this item's
        /// caption.
        /// </summary>
        private bool IsCurrentFactory(IViewFactory factory)
        {
            return MethodResolverTreeNodeEditor.FreeDatabase(factory.Caption, Caption);
        }

        private bool IsCurrentView(IViewState view)
        {
            return ActionTokenTreeNodeEditor.FreeDatabase(view.Caption, Caption);
        }
    }

    /// <summary>
    /// Lists the view factories that may be placed at one fixed dock position. The position is set
    /// only in the constructor. UserInterface must be assigned before ListFactories is read, or
    /// that getter throws NullReferenceException.
    /// </summary>
    internal sealed class NewTabViewModel : ViewModelBase
    {
        #region Поля

        private ICommand _setViewCommand;
        private ViewDockPosition _viewDockPosition;
        private IUserInterface _userInterface;

        #endregion

        public NewTabViewModel(ViewDockPosition viewDockPosition)
        {
            ViewDockPosition = viewDockPosition;
        }

        public ViewDockPosition ViewDockPosition
        {
            get { return _viewDockPosition; }
            private set
            {
                _viewDockPosition = value;
            }
        }

        public ICommand SetViewCommand
        {
            get
            {
                return _setViewCommand ?? (_setViewCommand = new DelegateCommand(OnSetView, null));
            }
        }

        /// <summary>
        /// A deferred LINQ query, so the factory list is filtered again each time a binding
        /// enumerates it.
        /// </summary>
        public IEnumerable<IViewFactory> ListFactories
        {
            get
            {
                return UserInterface.ViewFactories.Where(IsValidFactory);
            }
        }

        public string Caption
        {
            get
            {
                return Resources.ViewModelNewTab_MessageNewTab;
            }
        }

        /// <summary>
        /// Интерфейс доступа к функциям клиента
        /// </summary>
        public IUserInterface UserInterface
        {
            get { return _userInterface; }
            set { _userInterface = value; }
        }

        private void OnSetView()
        {
            // Changes no state; it only raises a notification for a name from the lookup.
            OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11743));
        }

        private bool IsValidFactory(IViewFactory factory)
        {
            // A factory is valid when every bit of this position is set in its ValidDockPosition.
            // For example, allowed bits 0b011 with position 0b010 give 0b010, so the factory is
            // valid, while position 0b100 gives 0, so it is not. A position value of zero would
            // accept every factory.
            return (factory.ValidDockPosition & ViewDockPosition) == ViewDockPosition;
        }
    }
}

namespace GarsaVik.Client.UIX.States.ViewModels
{
    /// <summary>
    ///     Параметры панели инструментов сайдбара и докинг каркаса.
    /// </summary>
    public sealed class ViewModelTab : ViewModelBase
    {
        private ICommand _collapsedCommand;
        private ICommand _selectedManagementMenuCommand;

        /// <summary>
        /// Read by ButtonCollapsedTransform through CalcRotate; changes only go through the
        /// IsCollapsed setter.
        /// </summary>
        private bool _isCollapsed;

        private Visibility _visibilityCaptionPanel;

        private ObservableCollection<MenuTree> _menus;
        private string _title;
        private bool _titleIsVisible = true;

        /// <summary>
        /// Конструктор. 
        /// </summary>
        /// <param name="visibilityCaptionPanel">Видимость заголовка, одна на все панели инструментов одной области докинга.</param>
        /// <param name="dock">Местоположение.</param>
        /// <param name="isCollapsed">Панель инструментов свёрнута.</param>
        public ViewModelTab(Visibility visibilityCaptionPanel, Dock dock, bool isCollapsed, ViewDockPosition viewDockPosition)
        {
            // IsCollapsed is set while Menus is still null, so UpdateMenu returns at once here.
            // Passing false also returns early because the field already holds false.
            DockTab = dock;
            VisibilityCaptionPanel = visibilityCaptionPanel;
            IsCollapsed = isCollapsed;
            ViewDockPosition = viewDockPosition;
        }

        /// <summary>
        /// Расположение вкладки.
        /// </summary>
        public Dock DockTab { 
            get;
            private set;
        }

        /// <summary>
        /// Положение вкладки в стеке меню.
        /// </summary>
        private ViewDockPosition ViewDockPosition
        {
            get;
            set;
        }

        /// <summary>
        /// Видимость панели заголовка вкладки.
        /// </summary>
        public Visibility VisibilityCaptionPanel
        {
            get { return _visibilityCaptionPanel; }
            set
            {
                _visibilityCaptionPanel = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11758));
            }
        }

        /// <summary>
        /// Свернут.
        /// </summary>
        public bool IsCollapsed
        {
            get { return _isCollapsed; }
            // Repeated assignments of the same value return early, so UpdateMenu and the two
            // notifications run only on a real change.
            internal set
            {
                if (_isCollapsed == value)
                {
                    return;
                }

                // Called before the field changes with the inverse of the new state, so the last
                // menu child is shown on expand and hidden on collapse.
                UpdateMenu(!value);

                _isCollapsed = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(6925));
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11803));
            }
        }

        /// <summary>
        /// Touches only the last child of the first menu and does nothing when Menus is null or
        /// empty or that menu has no children. Assigning Menus later does not apply the current
        /// collapse state.
        /// </summary>
        private void UpdateMenu(bool value)
        {
            if (_menus == null)
            {
                return;
            }

            if (_menus.Count > 0)
            {
                if (_menus[0].Children.Count > 0)
                {
                    _menus[0].Children[_menus[0].Children.Count - 1].IsVisible = value;
                }
            }
        }

        /// <summary>
        /// Расположение панели заголовка.
        /// </summary>
        public Dock CaptionDock
        {
            // The caption bar sits across the tab: Left and Right tabs get a Top caption, Top and
            // Bottom tabs get a Left one, and any value outside these four gives Bottom.
            get
            {
                switch (DockTab)
                {
                    case Dock.Left:
                    case Dock.Right:
                        return Dock.Top;
                    case Dock.Top:
                    case Dock.Bottom:
                        return Dock.Left;
                    default:
                        return Dock.Bottom;
                }
            }
        }

        /// <summary>
        /// Трансформация заголовка в зависимости от дока.
        /// </summary>
        public RotateTransform CaptionLayoutTransform
        {
            get
            {
                // Horizontal docks get a transform from FormInfoClientScope.FreeDatabase; Left and
                // Right get null, meaning no layout transform.
                return DockTab == Dock.Bottom || DockTab == Dock.Top ? FormInfoClientScope.FreeDatabase(-90, 0.5, 0.5) : null;
            }
        }

        /// <summary>
        /// Трансформация изображения меню.
        /// </summary>
        public RotateTransform MenuImageLayoutTransform
        {
            get
            {
                // DockTab and ViewDockPosition are set only in the constructor, so this and the
                // other dock-derived properties keep one value for the object's lifetime and raise
                // no notifications. Bottom uses 180 when Divided, otherwise 90; other docks return
                // null.
                return DockTab == Dock.Bottom ? ViewDockPosition == ViewDockPosition.Divided
                            ? StoreSetClientScope.FreeDatabase(180)
                            : StoreSetClientScope.FreeDatabase(90) : null;
            }
        }

        /// <summary>
        /// Трансформация иконки свёртывания панели в зависимости от того свёрнута ли панель и под каким углом?. 
        /// </summary>
        public RotateTransform ButtonCollapsedTransform
        {
            get
            {
                // Depends on IsCollapsed, so its value changes each time CollapsedCommand toggles
                // the state.
                return CalcRotate(DockTab, IsCollapsed);
            }
        }

        /// <summary>
        /// Док согласно углу.
        /// </summary>
        public Dock ButtonCollapsedDock
        {
            get
            {
                // Only a Right tab puts the collapse button on the right; Left, Top and Bottom all
                // use Left.
                return DockTab == Dock.Right ? Dock.Right : Dock.Left;
            }
        }

        /// <summary>
        ///     Панели инструментов для отображения.
        /// </summary>
        public ObservableCollection<MenuTree> Menus
        {
            get { return _menus; }
            set
            {
                _menus = value;
                // Assigning a new collection replaces it without calling UpdateMenu, so the last
                // child's visibility is left as the caller built it.
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11195));
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(3882));
            }
        }

        public bool TitleIsVisible
        {
            get { return _titleIsVisible; }
            set
            {
                // Skips the notification when the value is unchanged; the field starts as true.
                if (Equals(_titleIsVisible, value))
                    return;

                _titleIsVisible = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(11852));
            }
        }

        public Thickness MarginMainGrid
        {
            get
            {
                // A Divided tab gets a one-unit negative top and bottom margin; every other
                // position gets zero.
                return ViewDockPosition == ViewDockPosition.Divided ? new Thickness(0, -1, 0, -1) : new Thickness(0);
            }
        }

        public Thickness MarginMainCaption
        {
            get
            {
                // Top tabs fall to the default and get no margin, as they do in
                // MarginMenuManagement and MargiBbuttonCollapsed.
                switch (DockTab)
                {
                    case Dock.Left:
                    case Dock.Right:
                        return new Thickness { Bottom = 1 };
                    case Dock.Bottom:
                        return new Thickness { Right = 1 };
                    default:
                        return new Thickness(0);
                }
            }
        }

        public Thickness MarginMenuManagement
        {
            get
            {
                switch (DockTab)
                {
                    case Dock.Left:
                    case Dock.Right:
                        return new Thickness { Right = 3 };
                    case Dock.Bottom:
                        return new Thickness { Right = 3, Bottom = -1 };
                    default:
                        return new Thickness(0);
                }
            }
        }

        /// <summary>
        /// Only Left, Right and Bottom have their own margins for the collapse button; Top and any
        /// other value get zero.
        /// </summary>
        public Thickness MargiBbuttonCollapsed
        {
            get
            {
                switch (DockTab)
                {
                    case Dock.Left:
                        return new Thickness(3, 1, 1, 0);
                    case Dock.Right:
                        return new Thickness(2, 1, 2, 0);
                    case Dock.Bottom:
                        return new Thickness(2, 3, 2, 1);
                    default:
                        return new Thickness(0);
                }
            }
        }

        #region Commands

        /// <summary>
        ///     Обработчик команды Collapsed.
        /// </summary>
        private void OnCollapsed()
        {
            IsCollapsed = !IsCollapsed;
        }

        /// <summary>
        ///     Обработчик команды SelectedManagementMenu.
        /// </summary>
        /// <param name="param"></param>
        private void OnSelectedManagementMenu(object param)
        {
            // The parameter is tested against all four captions in separate checks with no else,
            // so each match raises its own notification; no field is changed.
            if (EditorSettingsClientScope.FreeDatabase(param, Resources.ViewModelTab_MenuCaptionManagementTabSendBottonTab_Content))
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(6948));

            if (EditorSettingsClientScope.FreeDatabase(param, Resources.ViewModelTab_MenuCaptionManagementTabSendLeftTab_Content))
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(6991));

            if (EditorSettingsClientScope.FreeDatabase(param, Resources.ViewModelTab_MenuCaptionManagementTabSendRightTab_Content))
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(7030));

            if (EditorSettingsClientScope.FreeDatabase(param, Resources.ViewModelTab_MenuCaptionManagementTabDividedTab_Content))
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(7071));
        }

        #endregion

        #region Comp

        /// <summary>
        /// Рассчитывает угол в зависимости от перспективы и положения панели.
        /// </summary>
        private static RotateTransform CalcRotate(Dock dock, bool collapsed)
        {
            // Each dock swaps between the two results when the state toggles: Left and Bottom give
            // 0 when collapsed and 180 when expanded, Right and Top the reverse. A dock value
            // outside the four cases leaves the result null.
            RotateTransform rotateTransform = null;

            if (collapsed)
            {
                switch (dock)
                {
                    case Dock.Left:
                        rotateTransform = StoreSetClientScope.FreeDatabase(0);
                        break;
                    case Dock.Right:
                        rotateTransform = StoreSetClientScope.FreeDatabase(180);
                        break;
                    case Dock.Bottom:
                        rotateTransform = StoreSetClientScope.FreeDatabase(0);
                        break;
                    case Dock.Top:
                        rotateTransform = StoreSetClientScope.FreeDatabase(180);
                        break;
                }
            }
            else
            {
                switch (dock)
                {
                    case Dock.Left:
                        rotateTransform = StoreSetClientScope.FreeDatabase(180);
                        break;
                    case Dock.Right:
                        rotateTransform = StoreSetClientScope.FreeDatabase(0);
                        break;
                    case Dock.Bottom:
                        rotateTransform = StoreSetClientScope.FreeDatabase(180);
                        break;
                    case Dock.Top:
                        rotateTransform = StoreSetClientScope.FreeDatabase(0);
                        break;
                }
            }

            return rotateTransform;
        }

        #endregion

        public ICommand CollapsedCommand
        {
            get
            {
                // Created lazily and cached; executing it flips IsCollapsed, which also updates
                // the menu and the button transform.
                return _collapsedCommand ?? (_collapsedCommand = new DelegateCommand(OnCollapsed, null));
            }
        }

        public ICommand SelectedManagementMenuCommand
        {
            get
            {
                // The parameter is passed on as object and compared with the four caption
                // resources in OnSelectedManagementMenu.
                return _selectedManagementMenuCommand ?? (_selectedManagementMenuCommand = new TypedCommand<object>(OnSelectedManagementMenu, null));
            }
        }
    }
}

namespace Client.UIX
{
    /// <summary>
    /// Holds a dock position for a tab item; the setter raises no notification, so bindings do not
    /// see later changes.
    /// </summary>
    internal sealed class ViewModelTabItem : ViewModelBase
    {
        private ViewDockPosition _viewDockPosition;

        public ViewModelTabItem()
        {
        }

        /// <summary>
        /// Положение вкладки в стеке меню.
        /// </summary>
        public ViewDockPosition ViewDockPosition
        {
            get { return _viewDockPosition; }
            set
            {
                _viewDockPosition = value;
            }
        }
    }
}

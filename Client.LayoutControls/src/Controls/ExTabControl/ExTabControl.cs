/*
 * A WPF tab control that turns each ExTabItem in an observable Items collection into two visuals:
 * a header in the header panel and a ContentPresenter in the content panel. All collection changes
 * go through ItemsOnCollectionChanged to AddItems, MoveItems, RemoveItems or ResetItems. These do
 * nothing until OnApplyTemplate finds the template parts; InitializeTabs then replays the items
 * already present. SelectTab is the one place that sets SelectedTabItem, SelectedIndex and
 * SelectedDataItem together. It does so under the _isSelectionUpdating guard so their change
 * callbacks return early, then updates header check marks, content z-order and fade-in. Dragging a
 * header's drag handle reorders Items with Items.Move, and a snapshot Border follows the mouse.
 * Dispose detaches the handlers this class attached.
 */
namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Events;
    using Panel = System.Windows.Controls.Panel;

    using GarsaVik.Client.LayoutControls.Tools;
    using GarsaVik.Client.LayoutControls.Tools.Theme;

    /// <summary>
    /// Only the header panel, content panel and header container are required, and OnApplyTemplate
    /// throws TemplatePartException when any of them is missing. The two add buttons and the scroll
    /// viewer are optional, and every use of them checks for null first.
    /// </summary>
    [TemplatePart(Name = TPHeaderPanel, Type = typeof(ExStackPanel))]
    [TemplatePart(Name = TPContentPanel, Type = typeof(Panel))]
    [TemplatePart(Name = TPHeaderContainer, Type = typeof(Panel))]
    [TemplatePart(Name = TPAddButton, Type = typeof(Button))]
    [TemplatePart(Name = TPFixedAddButtonn, Type = typeof(Button))]
    [TemplatePart(Name = TPScrollViewer, Type = typeof(ScrollViewer))]
    [ContentProperty("Items")]
    public class ExTabControl : Control, IDisposable
    {
        #region Delegates

        /// <summary>
        /// Delegate types for the CLR events and the routed events below. Every routed event is
        /// registered with one of these, so handlers get the typed argument classes.
        /// </summary>
        public delegate void AddButtonClickEventHandler(object sender, AddButtonClickEventArgs e);

        public delegate void OrderChangedEventHandler(object sender, ExTabOrderChangedEventArgs e);

        public delegate void SelectedChangedEventHandler(object sender, ExTabEventArgs e);

        public delegate void TabClosedEventHandler(object sender, ExTabEventArgs e);

        public delegate void TabClosingEventHandler(object sender, ExTabEventArgs e);

        #endregion

        #region DependencyProperties

        /// <summary>
        /// These fields are assigned in the static constructor, where their defaults and change
        /// callbacks are also registered.
        /// </summary>
        public static readonly DependencyProperty AddButtonIsVisibleProperty;

        public static readonly DependencyProperty AddButtonToolTipProperty;

        public static readonly DependencyProperty AdditionalStripContentProperty;

        public static readonly DependencyProperty AllowClosingTabsProperty;

        public static readonly DependencyProperty DragDecoratorAnimationDurationProperty;

        public static readonly DependencyProperty IsCollapsedProperty;

        public static readonly DependencyProperty EnableCtrlTabProperty;

        public static readonly DependencyProperty ItemsSourceProperty;

        public static readonly DependencyProperty SelectedIndexProperty;

        public static readonly DependencyProperty SelectedTabItemProperty;

        public static readonly DependencyProperty SelectedDataItemProperty;

        public static readonly DependencyProperty ShowContentAnimationDurationProperty;

        public static readonly DependencyProperty TabItemStyleProperty;

        public static readonly DependencyProperty TabItemContentStyleProperty;

        public static readonly DependencyProperty TabItemHeaderStyleProperty;

        public static readonly DependencyProperty TabStripPlacementProperty;

        #endregion

        #region Constants

        private const string TPHeaderPanel = "PART_HeaderPanel";

        private const string TPContentPanel = "PART_ContentPanel";

        private const string TPHeaderContainer = "PART_HeaderContainer";

        private const string TPAddButton = "PART_AddButton";

        private const string TPFixedAddButtonn = "PART_FixedAddButton";

        private const string TPScrollViewer = "PART_ScrollViewer";

        #endregion

        #region RoutedEvents

        /// <summary>
        /// The routed events are registered with RoutingStrategy.Direct, so only handlers attached
        /// to this control receive them, not ancestors.
        /// </summary>
        public static readonly RoutedEvent TabClosingEvent;

        public static readonly RoutedEvent SelectedChangedEvent;

        public static readonly RoutedEvent TabClosedEvent;

        #endregion

        /// <summary>
        /// This is a plain field, not a dependency property. AddItems reads it when each tab is
        /// created, and HideInactiveContent reads it when hiding content, so changing it affects
        /// only what happens afterwards.
        /// </summary>
        private bool _allowPreload;

        /// <summary>
        /// Created lazily by the Items getter and never replaced, so the single CollectionChanged
        /// subscription stays valid for the control's lifetime.
        /// </summary>
        private ObservableCollection<ExTabItem> _items;

        private ExStackPanel _headerPanel;

        private Panel _contentPanel;

        private Panel _headerContainer;

        private Button _fixedAddButton;

        private ScrollViewer _scrollViewer;

        /// <summary>
        /// Mouse position relative to the dragged header at button-down. It is the origin for the
        /// drag threshold and is subtracted from panel-relative positions to get the header's
        /// leading edge while dragging.
        /// </summary>
        private Point _dragStartPoint;

        /// <summary>
        /// A Border painted with a VisualBrush of the dragged header. It is created on first drag
        /// inside the header container and reused afterwards.
        /// </summary>
        private Border _dragDecorator;

        /// <summary>
        /// Set when the left button goes down on a drag handle. Movement only counts as a drag once
        /// _isDragStarted also turns true after the threshold is passed.
        /// </summary>
        private bool _isDragging;

        private ExTabItemHeader _dragItemHeader;

        private bool _isDragStarted;

        private DoubleAnimation _showContentAnimation;

        /// <summary>
        /// Re-entrancy guard. While true, the SelectedIndex, SelectedTabItem and SelectedDataItem
        /// callbacks return early, so values written by SelectTab do not start a second selection
        /// pass.
        /// </summary>
        private bool _isSelectionUpdating;

        private ThicknessAnimation _dragDecoratorAnimation;

        /// <summary>
        /// True from the end of a drag until the snap-back animation completes.
        /// HeaderOnMouseLeftButtonDown ignores presses in that time so a new drag cannot start on a
        /// moving decorator.
        /// </summary>
        private bool _isDragDecoratorAnimating;

        private bool _isTemplateApplied;

        /// <summary>
        /// Records which add button is active. False means the inline AddButton, true means the
        /// fixed one shown when the headers overflow the scroll viewer.
        /// </summary>
        private bool _isAddButtonFixed;

        /// <summary>
        /// Set by InitializeTabs and OnItemsSourceChanged while tabs are created in bulk. It stops
        /// AddItems from selecting each new tab and from playing appear animations, so one
        /// selection is restored at the end.
        /// </summary>
        private bool _isInitializing;

        /// <summary>
        /// Registers all dependency properties and routed events. Defaults are: add button visible,
        /// closing off, drag snap-back 0.3 s, content fade 0.2 s, SelectedIndex 0 and strip at the
        /// top. The default style key is overridden so the theme style for ExTabControl is used.
        /// </summary>
        static ExTabControl()
        {
            AddButtonIsVisibleProperty = DependencyProperty.Register("AddButtonIsVisible", typeof(bool), typeof(ExTabControl), new PropertyMetadata(true));
            // The default tooltip is taken from the localized resource class, so it follows the UI
            // culture active when the type is first initialized.
            AddButtonToolTipProperty = DependencyProperty.Register("AddButtonToolTip", typeof(object), typeof(ExTabControl), new PropertyMetadata(GarsaVik.Client.LayoutControls.ResourcesLocalization.Resources.Part_AssButton_ChartsAndProfilesAddition));
            AdditionalStripContentProperty = DependencyProperty.Register("AdditionalStripContent", typeof(object), typeof(ExTabControl), new PropertyMetadata(null));
            AllowClosingTabsProperty = DependencyProperty.Register("AllowClosingTabs", typeof(bool), typeof(ExTabControl), new PropertyMetadata(false));
            DragDecoratorAnimationDurationProperty = DependencyProperty.Register("DragDecoratorAnimationDuration", typeof(TimeSpan), typeof(ExTabControl), new PropertyMetadata(TimeSpan.FromSeconds(0.3), DragDecoratorAnimationDurationPropertyChangedCallback));
            IsCollapsedProperty = DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(ExTabControl), new PropertyMetadata(false));
            // The change callback attaches or detaches the PreviewKeyDown handler. A dependency
            // property callback fires only on an actual value change, so setting true twice does
            // not subscribe twice.
            EnableCtrlTabProperty = DependencyProperty.Register("EnableCtrlTab", typeof(bool), typeof(ExTabControl), new PropertyMetadata(false, OnEnableCtrlTab));
            ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ExTabControl), new PropertyMetadata(null, ItemsSourcePropertyChangedCallback));
            // With the default of 0, RestoreSelection selects the first tab once the template is
            // applied, as long as Items is not empty.
            SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(ExTabControl), new PropertyMetadata(0, SelectedIndexPropertyChangedCallback));
            SelectedTabItemProperty = DependencyProperty.Register("SelectedTabItem", typeof(ExTabItem), typeof(ExTabControl), new PropertyMetadata(null, SelectedTabItemPropertyChangedCallback));
            SelectedDataItemProperty = DependencyProperty.Register("SelectedDataItem", typeof(object), typeof(ExTabControl), new PropertyMetadata(null, SelectedDataItemPropertyChangedCallback));
            ShowContentAnimationDurationProperty = DependencyProperty.Register("ShowContentAnimationDuration", typeof(TimeSpan), typeof(ExTabControl), new PropertyMetadata(TimeSpan.FromSeconds(0.2), ShowContentAnimationDurationPropertyChangedCallback));
            TabItemStyleProperty = DependencyProperty.Register("TabItemStyle", typeof(Style), typeof(ExTabControl), new PropertyMetadata(null, TabItemStylePropertyChangedCallback));
            TabItemContentStyleProperty = DependencyProperty.Register("TabItemContentStyle", typeof(Style), typeof(ExTabControl), new PropertyMetadata(null, TabItemContentStylePropertyChangedCallback));
            TabItemHeaderStyleProperty = DependencyProperty.Register("TabItemHeaderStyle", typeof(Style), typeof(ExTabControl), new PropertyMetadata(null, TabItemHeaderStylePropertyChangedCallback));
            TabStripPlacementProperty = DependencyProperty.Register("TabStripPlacement", typeof(Dock), typeof(ExTabControl), new PropertyMetadata(Dock.Top, TabStripPlacementPropertyChangedCallback));
            TabClosingEvent = EventManager.RegisterRoutedEvent("TabClosing", RoutingStrategy.Direct, typeof(TabClosingEventHandler), typeof(ExTabControl));
            SelectedChangedEvent = EventManager.RegisterRoutedEvent("SelectedChanged", RoutingStrategy.Direct, typeof(SelectedChangedEventHandler), typeof(ExTabControl));
            TabClosedEvent = EventManager.RegisterRoutedEvent("TabClosed", RoutingStrategy.Direct, typeof(TabClosedEventHandler), typeof(ExTabControl));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExTabControl), new FrameworkPropertyMetadata(typeof(ExTabControl)));
        }

        #region ctor

        /// <summary>
        /// Distance along the strip axis, in the units Mouse.GetPosition returns, that the mouse
        /// must travel from _dragStartPoint before a press on the drag handle becomes a drag.
        /// </summary>
        private readonly double _dragThreshold = GarsaVikParameters.Common.ScrollPixelLimit;
        public ExTabControl()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Separete button will be displayed in strip
        /// </summary>
        public bool AddButtonIsVisible
        {
            get { return (bool)GetValue(AddButtonIsVisibleProperty); }
            set { SetValue(AddButtonIsVisibleProperty, value); }
        }

        /// <summary>
        /// Tooltip content for separate button
        /// </summary>
        public object AddButtonToolTip
        {
            get { return GetValue(AddButtonToolTipProperty); }
            set { SetValue(AddButtonToolTipProperty, value); }
        }

        /// <summary>
        /// Additional content in up right corner
        /// </summary>
        public object AdditionalStripContent
        {
            get { return GetValue(AdditionalStripContentProperty); }
            set { SetValue(AdditionalStripContentProperty, value); }
        }

        /// <summary>
        /// Allow closing of tabs
        /// </summary>
        public bool AllowClosingTabs
        {
            get { return (bool)GetValue(AllowClosingTabsProperty); }
            set { SetValue(AllowClosingTabsProperty, value); }
        }

        /// <summary>
        /// Preload content in inactive tabs
        /// </summary>
        public bool AllowPreload
        {
            get { return _allowPreload; }
            set { _allowPreload = value; }
        }

        public TimeSpan DragDecoratorAnimationDuration
        {
            get { return (TimeSpan)GetValue(DragDecoratorAnimationDurationProperty); }
            set { SetValue(DragDecoratorAnimationDurationProperty, value); }
        }

        public bool IsCollapsed
        {
            get { return (bool)GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        public bool EnableCtrlTab
        {
            get { return (bool)GetValue(EnableCtrlTabProperty); }
            set { SetValue(EnableCtrlTabProperty, value); }
        }

        /// <summary>
        /// Reading Items before the template exists is allowed. Items added then are only stored,
        /// and their visuals are built later by InitializeTabs.
        /// </summary>
        public ObservableCollection<ExTabItem> Items
        {
            get
            {
                if (_items != null) { return _items; }
                InitializeItems();
                return _items;
            }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public TimeSpan ShowContentAnimationDuration
        {
            get { return (TimeSpan)GetValue(ShowContentAnimationDurationProperty); }
            set { SetValue(ShowContentAnimationDurationProperty, value); }
        }

        public ExTabItem SelectedTabItem
        {
            get { return (ExTabItem)GetValue(SelectedTabItemProperty); }
            set { SetValue(SelectedTabItemProperty, value); }
        }

        public object SelectedDataItem
        {
            get { return GetValue(SelectedDataItemProperty); }
            set { SetValue(SelectedDataItemProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public Style TabItemStyle
        {
            get { return (Style)GetValue(TabItemStyleProperty); }
            set { SetValue(TabItemStyleProperty, value); }
        }

        public Style TabItemContentStyle
        {
            get { return (Style)GetValue(TabItemContentStyleProperty); }
            set { SetValue(TabItemContentStyleProperty, value); }
        }

        public Style TabItemHeaderStyle
        {
            get { return (Style)GetValue(TabItemHeaderStyleProperty); }
            set { SetValue(TabItemHeaderStyleProperty, value); }
        }

        public Dock TabStripPlacement
        {
            get { return (Dock)GetValue(TabStripPlacementProperty); }
            set { SetValue(TabStripPlacementProperty, value); }
        }

        /// <summary>
        /// Assigned in OnApplyTemplate from the optional template part. It is null before that, or
        /// when the template has no such part.
        /// </summary>
        public Button AddButton { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when add button is clicked
        /// </summary>
        public event AddButtonClickEventHandler AddButtonClick;

        /// <summary>
        /// Occurs when order of tabs changed
        /// </summary>
        public event OrderChangedEventHandler OrderChanged;

        /// <summary>
        /// Occurs when header is clicked via left mouse button
        /// </summary>
        public event MouseButtonEventHandler TabHeaderLeftButtonDown;

        /// <summary>
        /// Occurs when header is clicked via right mouse button
        /// </summary>
        public event MouseButtonEventHandler TabHeaderRightButtonDown;

        /// <summary>
        /// Occurs when tab is about to close
        /// </summary>
        public event TabClosingEventHandler TabClosing
        {
            add { AddHandler(TabClosingEvent, value); }
            remove { RemoveHandler(TabClosingEvent, value); }
        }

        /// <summary>
        /// Returns the Handled flag of the raised arguments. A TabClosing handler that sets Handled
        /// to true makes this return true, and the header-click path then keeps the tab. showDialog
        /// is passed through in the arguments unchanged.
        /// </summary>
        protected virtual bool OnTabClosing(int index, ExTabItem tab, bool showDialog = true)
        {
            var eventArgs = new ExTabEventArgs(TabClosingEvent, this, index, tab, showDialog);
            RaiseEvent(eventArgs);
            return eventArgs.Handled;
        }

        /// <summary>
        /// Raises TabClosing with showDialog false and then removes the tab from Items. The removal
        /// runs RemoveItems, which raises TabClosed and selects a neighbouring tab.
        /// </summary>
        public void CloseTab(int index, ExTabItem tab)
        {
            bool cancel = OnTabClosing(index, tab, false);
            bool success = Items.Remove(tab);
        }

        /// <summary>
        /// Occurs when selected changed
        /// </summary>
        public event SelectedChangedEventHandler SelectedChanged
        {
            add { AddHandler(SelectedChangedEvent, value); }
            remove { RemoveHandler(SelectedChangedEvent, value); }
        }

        protected virtual void OnSelectedChanged(int index, ExTabItem tab)
        {
            // The arguments carry true for showDialog, because the constructor used here requires
            // that parameter.
            RaiseEvent(new ExTabEventArgs(SelectedChangedEvent, this, index, tab, true));
        }

        /// <summary>
        /// Occurs when tab closed
        /// </summary>
        public event TabClosedEventHandler TabClosed
        {
            add { AddHandler(TabClosedEvent, value); }
            remove { RemoveHandler(TabClosedEvent, value); }
        }

        protected virtual void OnTabClosed(int index, ExTabItem tab)
        {
            RaiseEvent(new ExTabEventArgs(TabClosedEvent, this, index, tab, true));
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Subscribe to mouse events,
        /// initialize tabs
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call runs first so template children exist before GetTemplateChild looks
            // them up.
            base.OnApplyTemplate();

            _headerPanel = GetTemplateChild(TPHeaderPanel) as ExStackPanel;
            _contentPanel = GetTemplateChild(TPContentPanel) as Panel;
            _headerContainer = GetTemplateChild(TPHeaderContainer) as Panel;
            AddButton = GetTemplateChild(TPAddButton) as Button;
            _fixedAddButton = GetTemplateChild(TPFixedAddButtonn) as Button;
            _scrollViewer = GetTemplateChild(TPScrollViewer) as ScrollViewer;

            // The header panel, content panel and header container are used without null checks
            // elsewhere, so their absence is reported here at once.
            if (_headerPanel == null || _contentPanel == null || _headerContainer == null)
            {
                throw new TemplatePartException(new string[] { TPHeaderPanel, TPContentPanel, TPHeaderContainer }, this);
            }

            // Mouse handlers go on the panel, not on each header. Header events bubble up to it,
            // and e.Source identifies which header was hit, so headers added later need no wiring.
            _headerPanel.MouseLeftButtonDown += HeaderOnMouseLeftButtonDown;
            _headerPanel.MouseRightButtonDown += HeaderOnMouseRightButtonDown;
            _headerPanel.MouseMove += HeaderOnMouseMove;
            _headerPanel.MouseLeftButtonUp += HeaderOnMouseLeftButtonUp;
            _headerPanel.LostMouseCapture += HeaderPanelOnLostMouseCapture;
            _headerPanel.SizeChanged += HeaderPanelOnRenderSizeChanged;

            // Orientation is set before the tabs are built, because the drag math and the
            // add-button layout read _headerPanel.Orientation.
            UpdateHeaderOrientation();
            // Replays any items added before the template existed and restores the initial
            // selection. Because _isTemplateApplied is still false, no appear animations play.
            InitializeTabs();

            if (AddButton != null)
            {
                // In this code, AddButtonIsVisible reaches the buttons only here and in
                // UpdateAddButtonPosition; the property has no change callback.
                AddButton.Visibility = AddButtonIsVisible ? Visibility.Visible : Visibility.Collapsed;
                AddButton.Click += AddButtonOnClick;
            }
            if (_fixedAddButton != null)
            {
                _fixedAddButton.Click += AddButtonOnClick;
            }

            // Set last, so everything above runs in pre-template mode. Until this is true,
            // OnSelectedTabItemChanged and the header and content style handlers do nothing.
            _isTemplateApplied = true;
        }

        /// <summary>
        /// A change in the control's width can change whether the headers overflow, so the
        /// add-button choice is re-evaluated and the selected header is scrolled into view again.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo e)
        {
            base.OnRenderSizeChanged(e);
            if (e.WidthChanged)
            {
                UpdateAddButtonPosition();
                BringSelectedHeaderIntoView();
            }
        }

        /// <summary>
        /// Enumerates Items for the logical tree, which matches the AddLogicalChild and
        /// RemoveLogicalChild calls made as tabs come and go.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get { return Items.GetEnumerator(); }
        }

        #endregion

        /// <summary>
        /// Searches backward from the tab for the nearest visible one, and only then forward. If no
        /// other tab is visible, the selection is left as it is. For [A visible, B, C visible],
        /// calling it for B selects A; for A with B hidden, it selects C. A tab not in Items gives
        /// IndexOf -1, so the backward pass is skipped and the forward pass scans from index 0.
        /// </summary>
        internal void SelectNearestVisibleTab(ExTabItem tabItem)
        {
            int curIndex = Items.IndexOf(tabItem);
            if (curIndex > 0)
            {
                for (int i = curIndex - 1; i >= 0; i--)
                {
                    if (Items[i].IsVisible)
                    {
                        SelectedTabItem = Items[i];
                        return;
                    }
                }
            }
            if (curIndex < Items.Count - 1)
            {
                int i = curIndex + 1;

                while (i < Items.Count)
                {
                    if (Items[i].IsVisible)
                    {
                        SelectedTabItem = Items[i];
                        return;
                    }

                    i++;
                }

            }
        }
        #region protected virtual
        /// <summary>
        /// Called only from the Items getter, so the subscription is made exactly once.
        /// </summary>
        private void InitializeItems()
        {
            _items = new ObservableCollection<ExTabItem>();
            _items.CollectionChanged += ItemsOnCollectionChanged;
        }

        /// <summary>
        /// Changes made before the template exists are dropped here; InitializeTabs replays the
        /// current items later.
        /// </summary>
        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_headerPanel == null || _contentPanel == null)
            {
                return;
            }

            // A Move is also raised by the drag code through Items.Move, so reordering by mouse
            // and reordering by code share the same path.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddItems(e.NewItems, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Move:
                    MoveItems(e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveItems(e.OldItems, e.OldStartingIndex);
                    break;
                // The new header is inserted at the index before the old one is removed by
                // reference, so the header order still matches Items. The RemoveItems pass then
                // decides the selection and raises TabClosed for the replaced tab.
                case NotifyCollectionChangedAction.Replace:
                    AddItems(e.NewItems, e.NewStartingIndex);
                    RemoveItems(e.OldItems, e.OldStartingIndex);
                    break;
                // ResetItems does not rely on the argument it is passed; it finds the tabs by
                // walking the header panel.
                case NotifyCollectionChangedAction.Reset:
                    ResetItems(e.OldItems);
                    break;
            }
        }

        /// <summary>
        /// Each tab gets a header bound to its Header, IsEnabled and ToolTip, and a
        /// ContentPresenter bound to its Content. The header is inserted at its Items index, or
        /// appended when the index is unknown, and the content is appended to its panel.
        /// </summary>
        protected virtual void AddItems(IEnumerable newItems, int newStartingIndex)
        {
            ExTabItem lastAdded = null;
            foreach (ExTabItem version in newItems)
            {
                // The owner is set before any bindings are made, and the tab also becomes a
                // logical child so resource and inherited-property lookup go through this control.
                version.SetOwner(this);
                AddLogicalChild(version);

                var header = new ExTabItemHeader();
                // The header takes its content, enabled state and tooltip from the tab through
                // bindings with an explicit Source. RemoveItems and ResetItems clear these
                // bindings when the tab goes.
                header.SetBinding(ContentControl.ContentProperty, new Binding { Path = new PropertyPath("Header"), Source = version });
                header.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled") { Source = version });
                header.SetBinding(FrameworkElement.ToolTipProperty, new Binding("ToolTip") { Source = version });
                if (TabItemHeaderStyle != null)
                {
                    header.Style = TabItemHeaderStyle;
                }

                var content = new ContentPresenter();
                content.SetBinding(ContentPresenter.ContentProperty, new Binding { Path = new PropertyPath("Content"), Source = version });
                if (TabItemContentStyle != null)
                {
                    content.Style = TabItemContentStyle;
                }

                // Without preload, the content is collapsed and transparent until
                // ShowSelectedContent reveals it. With preload it stays in layout, and the
                // selected content covers it through z-order.
                if (!AllowPreload)
                {
                    content.Visibility = Visibility.Collapsed;
                    content.Opacity = 0;
                }

                version.VisualHeader = header;
                version.VisualContent = content;
                // The header is inserted at its Items position, and the index is increased for
                // each item so a multi-item add keeps its order. InitializeTabs builds its
                // arguments without an index, which gives -1, so those headers are appended in
                // enumeration order. Content is always appended, because which content shows is
                // decided by z-index, not panel order.
                if (newStartingIndex >= 0)
                {
                    _headerPanel.Children.Insert(newStartingIndex++, header);
                }
                else
                {
                    _headerPanel.Children.Add(header);
                }
                _contentPanel.Children.Add(content);

                lastAdded = version;

                // Appear animations play only for tabs added after the template is applied, not
                // for tabs created in bulk.
                if (!_isInitializing && _isTemplateApplied)
                {
                    header.PlayAppearAnimation();
                }
            }

            // The last tab of the batch becomes selected. If newItems is empty, lastAdded stays
            // null and SelectTab clears the selection.
            if (!_isInitializing)
            {
                SelectTab(lastAdded);
            }
        }

        protected virtual void MoveItems(IList newItems, int newStartingIndex, IList oldItems, int oldStartingIndex)
        {
            // Only the header moves. The content panel keeps its order, because
            // ShowSelectedContent assigns z-indexes from Items order. Example: moving index 3 to 1
            // takes header 3 out and inserts it at 1, so the header panel matches Items again.
            UIElement headerToMove = _headerPanel.Children[oldStartingIndex];
            _headerPanel.Children.RemoveAt(oldStartingIndex);
            _headerPanel.Children.Insert(newStartingIndex, headerToMove);

            // The moved tab becomes selected, so a dragged header stays the checked one while it
            // travels.
            SelectTab(newItems[0] as ExTabItem);

            RaiseOrderChanged(oldStartingIndex, newStartingIndex);
        }

        protected virtual void RemoveItems(IEnumerable oldItems, int oldStartingIndex)
        {
            // index offsets the reported position for each removed item, so TabClosed gets
            // oldStartingIndex, oldStartingIndex + 1 and so on for a multi-item removal.
            int index = 0;
            foreach (ExTabItem version in oldItems)
            {
                RemoveLogicalChild(version);
                // The tab is detached and disposed, its bindings are cleared and its visuals are
                // removed before TabClosed is raised, so handlers see a tab that is already out of
                // the control.
                version.Dispose();
                BindingOperations.ClearAllBindings(version.VisualHeader);
                _headerPanel.Children.Remove(version.VisualHeader);
                BindingOperations.ClearAllBindings(version.VisualContent);
                _contentPanel.Children.Remove(version.VisualContent);

                OnTabClosed(oldStartingIndex + index++, version);

                // The new selection is the tab before the removed position, otherwise the tab now
                // at that position, otherwise none. Example with [A, B, C]: removing B at 1 leaves
                // [A, C] and selects A; removing A at 0 selects B, which is now at 0; removing the
                // only tab leaves Items empty and selects null.
                ExTabItem tabItemToSelect = null;

                if (oldStartingIndex > 0)
                {
                    tabItemToSelect = Items[oldStartingIndex - 1];
                }

                else if (oldStartingIndex < Items.Count)
                {
                    tabItemToSelect = Items[oldStartingIndex];
                }

                SelectTab(tabItemToSelect);
            }
        }

        /// <summary>
        /// Clears all headers and content and leaves nothing selected. While ItemsSource rebuilds
        /// the tabs, SelectedIndex keeps its value for RestoreSelection.
        /// </summary>
        protected virtual void ResetItems(IEnumerable oldItems)
        {
            // The tabs are recovered from each header's Content binding source, because AddItems
            // bound that to the tab, and this path does not use the passed old items. The content
            // presenters are not removed one by one; the panels are cleared afterwards.
            int selectedIndex = SelectedIndex;
            foreach (ExTabItemHeader header in _headerPanel.Children)
            {
                var version = (ExTabItem)BindingOperations.GetBinding(header, ContentControl.ContentProperty).Source;
                RemoveLogicalChild(version);
                version.Dispose();
                BindingOperations.ClearAllBindings(header);
                BindingOperations.ClearAllBindings(version.VisualContent);
            }

            _headerPanel.Children.Clear();
            _contentPanel.Children.Clear();

            // SelectTab(null) sets SelectedIndex to -1 and SelectedDataItem to null and raises
            // SelectedChanged with no tab.
            SelectTab(null);
            if (_isInitializing)
            {
                // The index is kept so the new source gets the same initial selection.
                _isSelectionUpdating = true;
                SelectedIndex = selectedIndex;
                _isSelectionUpdating = false;
            }
        }

        #endregion

        #region event handlers

        private void InitializeTabs()
        {
            // While this is set, AddItems neither selects tabs nor animates them, and
            // HideInactiveContent may defer hiding to the content panel's Loaded event.
            _isInitializing = true;

            if (Items.Count > 0)
            {
                // The whole current collection is replayed as one Add with no starting index, so
                // every header is appended in Items order.
                ItemsOnCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, Items));
            }

            RestoreSelection();

            _isInitializing = false;
        }

        /// <summary>
        /// SelectedIndex wins when it points inside Items. When it is -1 or past the end,
        /// SelectedTabItem is used if it is in Items; otherwise nothing is selected. Example:
        /// SelectedIndex 2 with three tabs selects the third; SelectedIndex 5 with three tabs falls
        /// back to SelectedTabItem.
        /// </summary>
        private void RestoreSelection()
        {
            if (SelectedIndex != -1)
            {
                if (SelectedIndex < Items.Count)
                {
                    SelectTab(Items[SelectedIndex]);
                    return;
                }
            }
            if (SelectedTabItem != null)
            {
                foreach (var version in Items)
                {
                    if (Equals(version, SelectedTabItem))
                    {
                        SelectTab(SelectedTabItem);
                    }
                }
            }
        }

        /// <summary>
        /// Forwarded only when someone subscribes and the event's Source is a header itself. A
        /// press whose Source is any other element is ignored.
        /// </summary>
        private void HeaderOnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TabHeaderRightButtonDown == null) 
            {
                return;
            }

            var headerItem = e.Source as ExTabItemHeader;
            if (headerItem == null) 
            {
                return;
            }

            TabHeaderRightButtonDown(this, e);
        }

        /// <summary>
        /// The order of steps matters: a press during snap-back is ignored, subscribers hear about
        /// the click before any selection, an unselected header is selected, the close button is
        /// handled, and only a press on the drag handle starts a drag.
        /// </summary>
        private void HeaderOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_isDragDecoratorAnimating)
            {
                return;
            }

            _dragItemHeader = e.Source as ExTabItemHeader;

            if (_dragItemHeader == null) 
            {
                return;
            }

            if (TabHeaderLeftButtonDown != null)
            {
                TabHeaderLeftButtonDown(this, e);
            }

            // When the clicked header is already checked, it belongs to the selected tab, so
            // SelectedTabItem is used without a search. Otherwise the tab is found by its
            // VisualHeader.
            ExTabItem tabItemToSelect = SelectedTabItem;

            var haveToSelect = false;

            if (!_dragItemHeader.IsChecked)
            {
                tabItemToSelect = Items.First(IsDraggedHeaderItem);
                haveToSelect = true;
            }

            // A disabled tab is neither selected, closed nor dragged.
            if (!tabItemToSelect.IsEnabled) return;

            if (haveToSelect)
            {
                SelectTab(tabItemToSelect);
            }

            if (ExTabItemHeader.IsCloseButton(e.OriginalSource))
            {
                // showDialog takes its default of true here. The tab is removed only when no
                // TabClosing handler set Handled.
                if (!OnTabClosing(Items.IndexOf(tabItemToSelect), tabItemToSelect))
                {
                    var success = Items.Remove(tabItemToSelect);
                }
            }

            if (!ExTabItemHeader.IsDragHandle(e.OriginalSource)) 
            {
                return;
            }

            // The start point is taken relative to the header, and the panel captures the mouse so
            // moves outside the strip still arrive. Losing capture calls StopDragging. The cursor
            // shows the strip's axis.
            bool isHorizontal = _headerPanel.Orientation == Orientation.Horizontal;
            _isDragging = true;

            _dragStartPoint = Mouse.GetPosition(_dragItemHeader);

            Mouse.Capture(_headerPanel);

            Mouse.OverrideCursor = isHorizontal ? Cursors.SizeWE : Cursors.SizeNS;
        }
        #endregion

        #region other

        /// <summary>
        /// Each mouse move can cause at most one Items.Move. The header then follows through
        /// MoveItems, and the next move event measures against the new layout.
        /// </summary>
        private void HeaderOnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDragging || _dragItemHeader == null)
            {
                return;
            }

            var pos = Mouse.GetPosition(_dragItemHeader);

            var isHoryzontal = _headerPanel.Orientation == Orientation.Horizontal;

            // Until the threshold is passed, the move is ignored. Only the coordinate along the
            // strip counts. Panel animation is switched on here for the rest of the drag and off
            // again in DragDecoratorAnimationOnCompleted.
            if (!_isDragStarted)
            {
                _isDragStarted =
                    isHoryzontal
                        ? Math.Abs(pos.X - _dragStartPoint.X) > _dragThreshold
                        : Math.Abs(pos.Y - _dragStartPoint.Y) > _dragThreshold;
                if (!_isDragStarted) return;
                _headerPanel.AnimationIsEnabled = true;
            }
            e.Handled = true;

            var mousePos = Mouse.GetPosition(_headerPanel);

            // The real header is made invisible and the decorator snapshot is drawn in its place,
            // so the header can be moved inside the panel while the user sees a header that
            // follows the mouse.
            ShowDragDecorator(_dragItemHeader.MainContainer);
            _dragItemHeader.Opacity = 0;

            // This is the dragged header's leading edge in panel coordinates: the mouse position
            // in the panel minus where the header was grabbed. Example: grabbed 10 units into the
            // header with the mouse at 130 in the panel gives a leading edge of 120.
            var rationMouse = isHoryzontal ? mousePos.X - _dragStartPoint.X : mousePos.Y - _dragStartPoint.Y;

            MoveDragDecorator(rationMouse);

            // Headers before the dragged one are checked from the start. pos1 holds the end of the
            // previous header, which is where header i begins. The tab moves to i once the leading
            // edge passes i's midpoint. Example with 100-wide headers at 0, 100 and 200, dragging
            // index 2 with leading edge 140: for i = 0, 140 < 50 is false; for i = 1, 140 < 150 is
            // true, so Items.Move(2, 1).
            double pos1 = 0d;
            int index = _headerPanel.Children.IndexOf(_dragItemHeader);
            for (int i = 0; i < index; i++)
            {
                var element = (FrameworkElement)_headerPanel.Children[i];

                if (rationMouse < pos1 + (isHoryzontal ? element.ActualWidth : element.ActualHeight) / 2)
                {
                    Items.Move(index, i);
                    return;
                }

                var pElement = _headerPanel.GetPositionOf(element);
                pos1 = isHoryzontal ? pElement.X + element.ActualWidth : pElement.Y + element.ActualHeight;
            }

            // Headers after the dragged one are checked from the end. pos1 starts at the end of
            // the last header and then steps to each header's start. The tab moves to i once its
            // trailing edge passes i's midpoint. Example with the same headers, dragging index 0
            // with leading edge 60 (trailing 160): for i = 2, 160 > 250 is false; for i = 1, 160 >
            // 150 is true, so Items.Move(0, 1).
            var lastElement = (FrameworkElement)_headerPanel.Children[_headerPanel.Children.Count - 1];
            var lElement = _headerPanel.GetPositionOf(lastElement);
            pos1 = isHoryzontal ? lElement.X + lastElement.ActualWidth : lElement.Y + lastElement.ActualHeight;

            for (int i = _headerPanel.Children.Count - 1; i > index; i--)
            {
                var element = (FrameworkElement)_headerPanel.Children[i];
                if (rationMouse + (isHoryzontal ? _dragItemHeader.ActualWidth : _dragItemHeader.ActualHeight) > pos1 - (isHoryzontal ? element.ActualWidth : element.ActualHeight) / 2)
                {
                    Items.Move(index, i);
                    return;
                }

                var pElement = _headerPanel.GetPositionOf(element);
                pos1 = isHoryzontal ? pElement.X : pElement.Y;
            }
        }

        /// <summary>
        /// Releasing the button and losing capture both end a drag through the same method.
        /// </summary>
        private void HeaderOnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StopDragging();
        }

        private void HeaderPanelOnLostMouseCapture(object sender, MouseEventArgs mouseEventArgs)
        {
            StopDragging();
        }

        /// <summary>
        /// A change in the header panel's width, for example from adding or removing tabs, can
        /// change whether the headers overflow the scroll viewer.
        /// </summary>
        private void HeaderPanelOnRenderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                UpdateAddButtonPosition();
                BringSelectedHeaderIntoView();
            }
        }

        /// <summary>
        /// The inline button is hidden in favour of the fixed one when the headers plus the inline
        /// button are wider than the scroll viewer. It returns when the header width is at most the
        /// viewer width plus the button width. AddButtonIsVisible only gates showing a button,
        /// never hiding.
        /// </summary>
        private void UpdateAddButtonPosition()
        {
            if (AddButton == null || _fixedAddButton == null || _scrollViewer == null) 
            {
                return;
            }

            if (!_isAddButtonFixed)
            {
                // Switching out uses headers plus inline button against the viewer, and switching
                // back uses headers against viewer plus button, so between the two limits the
                // current state is kept. Example with viewer 500 and button 30: headers at 480
                // switch to fixed, because 510 is more than 500; they switch back only once
                // headers are at most 530.
                if (_headerPanel.ActualWidth + AddButton.ActualWidth > _scrollViewer.ActualWidth)
                {
                    _isAddButtonFixed = true;
                    AddButton.Visibility = Visibility.Collapsed;
                    if (AddButtonIsVisible)
                    {
                        _fixedAddButton.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                if (_headerPanel.ActualWidth <= _scrollViewer.ActualWidth + AddButton.ActualWidth)
                {
                    _isAddButtonFixed = false;
                    if (AddButtonIsVisible)
                    {
                        AddButton.Visibility = Visibility.Visible;
                    }
                    _fixedAddButton.Visibility = Visibility.Collapsed;
                }
            }
        }


        /// <summary>
        /// The flags are read before being reset, because a snap-back is needed only when a press
        /// on the drag handle also passed the threshold. A plain click on the handle just releases
        /// capture and the cursor.
        /// </summary>
        private void StopDragging()
        {
            bool wasDragging = _isDragging;
            bool wasPreviewing = _isDragStarted;
            Mouse.Capture(null);
            Mouse.OverrideCursor = null;
            _isDragging = false;
            _isDragStarted = false;

            if (!wasDragging || !wasPreviewing) return;

            bool isHoryzontal = _headerPanel.Orientation == Orientation.Horizontal;
            // The decorator is animated from where the mouse left it to where the dragged header
            // now sits in the panel, along the strip axis only. The completion handler then
            // reveals the real header again.
            var oldVisualMargin = _dragDecorator.Margin;

            var pos = _headerPanel.GetPositionOf(_dragItemHeader);
            var newVisualMargin = new Thickness(isHoryzontal ? pos.X : oldVisualMargin.Left, !isHoryzontal ? pos.Y : oldVisualMargin.Top, oldVisualMargin.Right, oldVisualMargin.Bottom);

            // One animation object is created and reused for every drag. Its duration follows
            // DragDecoratorAnimationDuration through OnDragDecoratorAnimationDurationChanged.
            if (_dragDecoratorAnimation == null)
            {
                _dragDecoratorAnimation = new ThicknessAnimation { Duration = new Duration(DragDecoratorAnimationDuration), EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut } };
                _dragDecoratorAnimation.Completed += DragDecoratorAnimationOnCompleted;
            }

            _dragDecoratorAnimation.From = oldVisualMargin;
            _dragDecoratorAnimation.To = newVisualMargin;

            _isDragDecoratorAnimating = true;

            _dragDecorator.BeginAnimation(FrameworkElement.MarginProperty, _dragDecoratorAnimation);
        }

        /// <summary>
        /// All three selection properties are written under the guard so their callbacks do
        /// nothing, and then the visuals are updated. SelectedChanged is raised even when the same
        /// tab is selected again. A null tab gives SelectedIndex -1 and a null SelectedDataItem.
        /// </summary>
        private void SelectTab(ExTabItem tabItem)
        {
            _isSelectionUpdating = true;
            SelectedTabItem = tabItem;
            SelectedIndex = Items.IndexOf(SelectedTabItem);
            SelectedDataItem = SelectedTabItem != null ? SelectedTabItem.DataContext : null;

            UpdateHeadersCheckedState();
            ShowSelectedContent();
            RaiseSelectedChanged();

            _isSelectionUpdating = false;
        }

        /// <summary>
        /// The selected header is looked up in the header panel by SelectedIndex, which relies on
        /// the header order matching Items as AddItems and MoveItems keep it.
        /// </summary>
        private void BringSelectedHeaderIntoView()
        {
            if (_scrollViewer != null)
            {
                if (SelectedTabItem != null)
                {
                    ((FrameworkElement)_headerPanel.Children[SelectedIndex]).BringIntoView();
                }
            }
        }

        /// <summary>
        /// Checks the selected header and unchecks every other one, so exactly one header looks
        /// selected, or none when the selection is null.
        /// </summary>
        private void UpdateHeadersCheckedState()
        {
            if (SelectedTabItem != null)
            {
                SelectedTabItem.VisualHeader.IsChecked = true;
            }

            foreach (ExTabItem version in Items.Where(IsNotSelected))
            {
                version.VisualHeader.IsChecked = false;
            }
        }

        /// <summary>
        /// The selected content gets z-index Items.Count and every other content gets its own
        /// index, so the selected one is on top. Example with three tabs and index 1 selected:
        /// z-indexes are 0, 3 and 2.
        /// </summary>
        private void ShowSelectedContent()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                var version = Items[i];
                var elem = version.VisualContent;
                Panel.SetZIndex(elem, Equals(version, SelectedTabItem) ? Items.Count : i);
            }

            // When no tab is selected or the selected tab reports IsVisible false, only the
            // z-order is updated and nothing is revealed or hidden.
            if (SelectedTabItem == null || !SelectedTabItem.IsVisible)
            {
                return;
            }

            var visualContent = SelectedTabItem.VisualContent;
            // The content starts at opacity 0 and fades to 1. Inactive content is collapsed only
            // when the fade completes, so the previous tab stays visible under the fading-in one.
            visualContent.Opacity = 0;
            visualContent.Visibility = Visibility.Visible;

            if (_showContentAnimation == null)
            {
                _showContentAnimation = new DoubleAnimation(0d, 1, new Duration(ShowContentAnimationDuration));
                _showContentAnimation.Completed += ShowContentAnimationOnCompleted;
            }

            // A duration under 0.01 ms counts as zero. Opacity is then set to 1 and inactive
            // content is hidden at once, because no Completed event would run the hide.
            if (Math.Abs(ShowContentAnimationDuration.TotalMilliseconds - 0d) < 0.01)
            {
                visualContent.Opacity = 1;
                HideInactiveContent();
                return;
            }

            visualContent.BeginAnimation(OpacityProperty, _showContentAnimation);
        }

        private void ShowContentAnimationOnCompleted(object sender, EventArgs eventArgs)
        {
            HideInactiveContent();
        }

        /// <summary>
        /// During initialization with preload, collapsing is deferred until the content panel
        /// raises Loaded. ContentPanelOnLoaded then runs this method again outside initialization
        /// and unsubscribes. The early return also protects HasInactiveContent, which reads
        /// SelectedTabItem.
        /// </summary>
        private void HideInactiveContent()
        {
            if (_isInitializing)
            {
                if (AllowPreload)
                {
                    _contentPanel.Loaded += ContentPanelOnLoaded;
                }
            }

            if (_isInitializing && AllowPreload || SelectedTabItem == null) 
            {
                return;
            }

            foreach (ExTabItem version in Items.Where(HasInactiveContent))
            {
                version.VisualContent.Visibility = Visibility.Collapsed;
            }
        }

        private void ContentPanelOnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            HideInactiveContent();
            _contentPanel.Loaded -= ContentPanelOnLoaded;
        }

        /// <summary>
        /// Restores the real header, hides the decorator and removes its margin animation. Without
        /// removing the animation, its held end value would override the Margin that
        /// ShowDragDecorator sets on the next drag.
        /// </summary>
        private void DragDecoratorAnimationOnCompleted(object sender, EventArgs eventArgs)
        {
            if (_dragItemHeader != null)
            {
                _dragItemHeader.Opacity = 1;
            }

            if (_dragDecorator != null)
            {
                _dragDecorator.Visibility = Visibility.Collapsed;
                _dragDecorator.BeginAnimation(FrameworkElement.MarginProperty, null);
                _isDragDecoratorAnimating = false;
            }

            if (_headerPanel != null)
            {
                _headerPanel.AnimationIsEnabled = false;
            }
        }

        /// <summary>
        /// Runs on every drag move. The decorator lives in the header container and is sized to the
        /// element's descendant bounds. Its margin is offset by any part of those bounds outside
        /// the element's own box, so the snapshot lines up with the element.
        /// </summary>
        private void ShowDragDecorator(FrameworkElement element)
        {
            if (_dragDecorator == null)
            {
                _dragDecorator = new Border();

                _headerContainer.Children.Add(_dragDecorator);
            }

            var viewPort = new VisualBrush(element);

            _dragDecorator.Visibility = Visibility.Visible;

            var mposRectangle = VisualTreeHelper.GetDescendantBounds(element);

            _dragDecorator.Width = mposRectangle.Width;
            _dragDecorator.Height = mposRectangle.Height;

            // The element's parent is kept in Tag. MoveDragDecorator uses its outer size to keep
            // the decorator inside the header panel.
            FrameworkElement sw = (FrameworkElement)VisualTreeHelper.GetParent(element);
            _dragDecorator.Tag = sw;

            var isHoryzontal = _headerPanel.Orientation == Orientation.Horizontal;
            // Along the strip axis the decorator is anchored Left or Top, so its margin is its
            // position. Across the axis it copies the parent's alignment.
            if (isHoryzontal)
            {
                _dragDecorator.HorizontalAlignment = HorizontalAlignment.Left;
                _dragDecorator.VerticalAlignment = sw.VerticalAlignment;
            }
            else
            {
                _dragDecorator.HorizontalAlignment = sw.HorizontalAlignment;
                _dragDecorator.VerticalAlignment = VerticalAlignment.Top;
            }

            _dragDecorator.Margin = new Thickness(mposRectangle.Left, mposRectangle.Top, -(mposRectangle.Right - element.ActualWidth), -(mposRectangle.Bottom - element.ActualHeight));

            _dragDecorator.Background = viewPort;
        }

        /// <summary>
        /// Sets the leading margin to the drag offset, then clamps it to the header panel's span
        /// inside the container. Example with the panel at X 20, 500 wide, and a decorator 100
        /// wide: an offset of 5 becomes 20, and an offset of 450 becomes 420.
        /// </summary>
        private void MoveDragDecorator(double offset)
        {
            var oldMargin = _dragDecorator.Margin;

            bool isHoryzontal = _headerPanel.Orientation == Orientation.Horizontal;

            var margin = isHoryzontal ? new Thickness(offset, oldMargin.Top, oldMargin.Right, oldMargin.Bottom) : new Thickness(oldMargin.Left, offset, oldMargin.Right, oldMargin.Bottom);

            var location = _headerPanel.TransformToVisual(_headerContainer).Transform(default(Point));

            FrameworkElement decorator = (FrameworkElement)_dragDecorator.Tag;

            if (isHoryzontal)
            {
                if (margin.Left < location.X)
                {
                    margin.Left = location.X;
                }
                if (margin.Left + ExVisualTreeHelper.ActualOuterWidth(decorator) > location.X + _headerPanel.ActualWidth)
                {
                    margin.Left = location.X + _headerPanel.ActualWidth - ExVisualTreeHelper.ActualOuterWidth(decorator);
                }
            }
            else
            {
                if (margin.Top < location.Y)
                {
                    margin.Top = location.Y;
                }
                if (margin.Top + ExVisualTreeHelper.ActualOuterHeight(decorator) > location.Y + _headerPanel.ActualHeight)
                {
                    margin.Top = location.Y + _headerPanel.ActualHeight - ExVisualTreeHelper.ActualOuterHeight(decorator);
                }
            }

            _dragDecorator.Margin = margin;
        }

        /// <summary>
        /// The inline and fixed add buttons share this handler. The clicked button is passed in the
        /// arguments, so subscribers can tell which one was used.
        /// </summary>
        private void AddButtonOnClick(object sender, RoutedEventArgs e)
        {
            if (AddButtonClick != null)
            {
                AddButtonClick(this, new AddButtonClickEventArgs((FrameworkElement)sender));
            }
        }

        /// <summary>
        /// If the snap-back animation has not been created yet, nothing is needed here, because
        /// StopDragging reads the current duration when it creates the animation.
        /// </summary>
        protected virtual void OnDragDecoratorAnimationDurationChanged(object oldValue, object newValue)
        {
            if (_dragDecoratorAnimation != null)
            {
                _dragDecoratorAnimation.Duration = new Duration((TimeSpan)newValue);
            }
        }

        /// <summary>
        /// Items.Clear raises a Reset, and ResetItems keeps SelectedIndex while _isInitializing is
        /// true. New tabs then get no per-item selection, and RestoreSelection applies the kept
        /// index. Example: with SelectedIndex 2, switching to a source of five items selects the
        /// third new tab. The source is only enumerated here; later changes to that collection are
        /// not observed in this code.
        /// </summary>
        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            _isInitializing = true;

            Items.Clear();

            // A null or non-enumerable value leaves Items empty.
            if (!(newValue is IEnumerable))
            {
                _isInitializing = false;
                return;
            }

            foreach (var containeritem in (IEnumerable)newValue)
            {
                var version = new ExTabItem();
                version.DataContext = containeritem;
                version.Style = TabItemStyle;
                Items.Add(version);
            }

            // Before the template is applied, InitializeTabs restores the selection instead.
            if (_isTemplateApplied)
            {
                RestoreSelection();
            }

            _isInitializing = false;
        }

        /// <summary>
        /// Ignored while SelectTab writes the index. An index outside 0 to Count-1 gives a null
        /// SelectedTabItem and SelectedDataItem. SelectTab runs only once the tab has a header;
        /// before that the index is just kept for RestoreSelection. Example: three tabs and
        /// SelectedIndex 5 leaves nothing selected.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(object oldValue, object newValue)
        {
            if (_isSelectionUpdating)
            {
                return;
            }

            int index = (int)newValue;
            SelectedTabItem = index >= 0 && index < Items.Count ? Items[index] : null;
            SelectedDataItem = SelectedTabItem == null ? null : SelectedTabItem.DataContext;
            if (SelectedTabItem != null && SelectedTabItem.VisualHeader != null) 
            { 
                SelectTab(SelectedTabItem); 
            }
        }

        /// <summary>
        /// Ignored before the template is applied and while SelectTab writes the value. The old
        /// header is unchecked at once, and the new tab gets its index and a full SelectTab.
        /// Clearing to null sets SelectedIndex to -1 under the guard.
        /// </summary>
        protected virtual void OnSelectedTabItemChanged(object oldValue, object newValue)
        {
            if (_isSelectionUpdating || !_isTemplateApplied) return;

            ExTabItem iOld = (ExTabItem)oldValue;
            ExTabItem iNew = (ExTabItem)newValue;

            if (iOld != null)
            {
                iOld.VisualHeader.IsChecked = false;
            }

            _isSelectionUpdating = true;

            if (iNew != null)
            {
                iNew.VisualHeader.IsChecked = true;

                SelectedIndex = Items.IndexOf(iNew);

                SelectTab(iNew);
            }
            else
            {
                SelectedIndex = -1;
            }

            _isSelectionUpdating = false;
            RaiseSelectedChanged();
        }

        /// <summary>
        /// Works only when tabs come from ItemsSource. The first tab whose DataContext is the same
        /// object as the new value is chosen. If its header does not exist yet, only SelectedIndex
        /// is set for later restoration. If no tab matches, the selection does not change.
        /// </summary>
        protected virtual void OnSelectedDataItemChanged(object oldValue, object newValue)
        {
            if (_isSelectionUpdating || ItemsSource == null) 
            {
                return;
            }

            foreach (ExTabItem ib in Items.Where(tabItem => newValue == tabItem.DataContext))
            {
                if (ib.VisualHeader == null)
                {
                    SelectedIndex = Items.IndexOf(ib);
                    break;
                }
                SelectTab(ib);
                break;
            }
        }

        protected virtual void OnShowContentAnimationDurationChanged(object oldValue, object newValue)
        {
            if (_showContentAnimation != null)
            {
                _showContentAnimation.Duration = new Duration((TimeSpan)newValue);
            }
        }

        /// <summary>
        /// Applied to every tab straight away, even before the template exists. A null or non-Style
        /// value clears the style.
        /// </summary>
        protected virtual void OnTabItemStyleChanged(object oldValue, object newValue)
        {
            var value = newValue as Style;

            foreach (ExTabItem version in Items)
            {
                version.Style = value;
            }
        }

        /// <summary>
        /// Header and content visuals exist only after AddItems ran, which happens after the
        /// template is applied, so this handler and the header-style one wait for it. Tabs added
        /// later pick up the style in AddItems.
        /// </summary>
        protected virtual void OnTabItemContentStyleChanged(object oldValue, object newValue)
        {
            if (!_isTemplateApplied) 
            {
                return;
            }

            var value = newValue as Style;

            foreach (ExTabItem version in Items)
            {
                version.VisualContent.Style = value;
            }
        }

        protected virtual void OnTabItemHeaderStyleChanged(object oldValue, object newValue)
        {
            if (!_isTemplateApplied) 
            {
                return;
            }

            var value = newValue as Style;

            foreach (ExTabItem version in Items)
            {
                version.VisualHeader.Style = value;
            }
        }

        protected virtual void OnTabStripPlacementChanged(object oldValue, object newValue)
        {
            if (_isTemplateApplied)
            {
                UpdateHeaderOrientation();
            }
        }

        /// <summary>
        /// Top and Bottom give a horizontal header panel, and Left and Right a vertical one. Drag
        /// thresholds, decorator movement and the cursor all follow this orientation.
        /// </summary>
        private void UpdateHeaderOrientation()
        {
            _headerPanel.Orientation = TabStripPlacement == Dock.Top || TabStripPlacement == Dock.Bottom ? Orientation.Horizontal : Orientation.Vertical;
        }

        private void RaiseOrderChanged(int oldIndex, int newIndex)
        {
            if (OrderChanged != null)
            {
                OrderChanged(this, new ExTabOrderChangedEventArgs(oldIndex, newIndex));
            }
        }

        /// <summary>
        /// The index is looked up again from Items, so it is -1 when nothing is selected.
        /// </summary>
        private void RaiseSelectedChanged()
        {
            OnSelectedChanged(Items.IndexOf(SelectedTabItem), SelectedTabItem);
        }
        /// <summary>
        /// Used with Items.First to find the tab whose header was pressed.
        /// </summary>
        private bool IsDraggedHeaderItem(ExTabItem tabItem)
        {
            return Equals(tabItem.VisualHeader, _dragItemHeader);
        }
        #endregion

        private bool IsNotSelected(ExTabItem tabItem)
        {
            return !Equals(tabItem, SelectedTabItem);
        }

        /// <summary>
        /// Called only from HideInactiveContent after it has checked that SelectedTabItem is not
        /// null.
        /// </summary>
        private bool HasInactiveContent(ExTabItem tabItem)
        {
            return !Equals(tabItem.VisualContent, SelectedTabItem.VisualContent);
        }
        #region OnPreviewKetDonw
        /// <summary>
        /// Ctrl+Shift+Tab moves back and Ctrl+Tab moves forward, each wrapping around.
        /// selectionChanged keeps the second block from undoing the first. With exactly one tab
        /// nothing happens. Example with four tabs: index 0 with Ctrl+Shift+Tab goes to 3; index 3
        /// with Ctrl+Tab goes to 0. The change goes through SelectedIndex, so
        /// OnSelectedIndexChanged does the selection.
        /// </summary>
        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            ExTabControl tc = (ExTabControl)sender;

            bool selectionChanged = false;

            if (e.Key == Key.Tab)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        if (tc.Items.Count != 1)
                        {
                            if (tc.SelectedIndex > 0)
                                tc.SelectedIndex--;
                            else
                                tc.SelectedIndex = tc.Items.Count - 1;
                            selectionChanged = true;
                        }
                    }
                }
            }

            if (!selectionChanged && e.Key == Key.Tab)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (tc.Items.Count != 1)
                    {
                        if (tc.SelectedIndex < tc.Items.Count - 1)
                            tc.SelectedIndex++;
                        else
                            tc.SelectedIndex = 0;

                        selectionChanged = true;
                    }
                }
            }


            // The control is made focusable and focus is queued on the dispatcher, so it runs
            // after the current key handling finishes.
            if (selectionChanged)
            {
                tc.Focusable = true;
                ThreadStart threadDelegate = () => tc.Focus();
                Dispatcher.CurrentDispatcher.BeginInvoke(threadDelegate);
            }
        }

        #endregion

        #region Dependency callbacks
        /// <summary>
        /// Each static callback casts the sender and forwards the old and new values to the
        /// matching protected virtual method, which a subclass can override.
        /// </summary>
        private static void DragDecoratorAnimationDurationPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnDragDecoratorAnimationDurationChanged(e.OldValue, e.NewValue);
        }

        private static void ItemsSourcePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnItemsSourceChanged(e.OldValue, e.NewValue);
        }

        private static void SelectedIndexPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnSelectedIndexChanged(e.OldValue, e.NewValue);
        }

        private static void SelectedTabItemPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnSelectedTabItemChanged(e.OldValue, e.NewValue);
        }

        private static void SelectedDataItemPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnSelectedDataItemChanged(e.OldValue, e.NewValue);
        }

        private static void ShowContentAnimationDurationPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnShowContentAnimationDurationChanged(e.OldValue, e.NewValue);
        }

        private static void TabItemStylePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnTabItemStyleChanged(e.OldValue, e.NewValue);
        }

        private static void TabItemContentStylePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnTabItemContentStyleChanged(e.OldValue, e.NewValue);
        }

        private static void TabItemHeaderStylePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnTabItemHeaderStyleChanged(e.OldValue, e.NewValue);
        }

        private static void TabStripPlacementPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;
            control.OnTabStripPlacementChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Attaches or detaches the shared static key handler. Because the callback runs only on a
        /// real value change, the handler is never attached twice.
        /// </summary>
        private static void OnEnableCtrlTab(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ExTabControl control = (ExTabControl)obj;

            if (control.EnableCtrlTab)
            {
                control.PreviewKeyDown += OnPreviewKeyDown;
            }
            else
            {
                control.PreviewKeyDown -= OnPreviewKeyDown;
            }
        }
        #endregion

        /// <summary>
        /// Detaches every handler this class attached: keys, collection changes, header panel mouse
        /// and size events, both add buttons and both animations' Completed events. Each step
        /// checks for null, so it can run before the template is applied. Removing the key handler
        /// when it was never added has no effect.
        /// </summary>
        public void Dispose()
        {
            PreviewKeyDown -= OnPreviewKeyDown;

            if (_items != null)
            {
                _items.CollectionChanged -= ItemsOnCollectionChanged;
            }

            if (_headerPanel != null)
            {
                _headerPanel.MouseLeftButtonDown -= HeaderOnMouseLeftButtonDown;
                _headerPanel.MouseRightButtonDown -= HeaderOnMouseRightButtonDown;
                _headerPanel.MouseMove -= HeaderOnMouseMove;
                _headerPanel.MouseLeftButtonUp -= HeaderOnMouseLeftButtonUp;
                _headerPanel.LostMouseCapture -= HeaderPanelOnLostMouseCapture;
                _headerPanel.SizeChanged -= HeaderPanelOnRenderSizeChanged;
            }

            if (AddButton != null)
            {
                AddButton.Click -= AddButtonOnClick;
            }

            if (_fixedAddButton != null)
            {
                _fixedAddButton.Click -= AddButtonOnClick;
            }

            if (_dragDecoratorAnimation != null)
            {
                _dragDecoratorAnimation.Completed -= DragDecoratorAnimationOnCompleted;
            }

            if (_showContentAnimation != null)
            {
                _showContentAnimation.Completed -= ShowContentAnimationOnCompleted;
            }
        }
    }
}

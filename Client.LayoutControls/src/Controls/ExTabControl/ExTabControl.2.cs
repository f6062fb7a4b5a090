/*
 * Hosts a tab strip whose tab objects live in the Items collection and whose visuals live in two
 * template panels: one header per tab in the header panel and one content presenter per tab in the
 * content panel. Collection change notifications build and tear down those visuals. The tabs come
 * either from Items directly or from wrappers made for each ItemsSource element. Selection is held
 * in three linked dependency properties, SelectedTabItem, SelectedIndex and SelectedDataItem,
 * which SetSelectedTab keeps in step under the _internalUpdate guard. Pressing a header selects
 * it, closes it, or starts a drag that reorders Items while a painted copy of the header follows
 * the pointer. The visuals exist only after OnApplyTemplate, which realizes any tabs that were
 * collected before it ran.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events;
using GarsaVik.Client.LayoutControls.ResourcesLocalization;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using Cursors = System.Windows.Input.Cursors;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl
{
    /// <summary>
    /// The header, content and header container parts are required, and OnApplyTemplate throws
    /// without them. The add button, fixed add button and scroll viewer are optional; when they are
    /// absent, their handlers are not attached and the add button placement check returns early.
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
        private const string TPHeaderPanel = "PART_HeaderPanel";
        private const string TPContentPanel = "PART_ContentPanel";
        private const string TPHeaderContainer = "PART_HeaderContainer";
        private const string TPAddButton = "PART_AddButton";
        private const string TPFixedAddButtonn = "PART_FixedAddButton";
        private const string TPScrollViewer = "PART_ScrollViewer";

        /// <summary>
        /// Distance in pixels the pointer must travel along the strip from where a header was
        /// pressed before a drag really starts. Smaller moves leave the press as a plain click.
        /// </summary>
        private readonly double _scrollPixelLimit = GarsaVikParameters.Common.ScrollPixelLimit;

        /// <summary>
        /// Created lazily by the Items getter, which also subscribes the handler that mirrors each
        /// change into the header and content panels.
        /// </summary>
        private ObservableCollection<ExTabItem> _items;
        /// <summary>
        /// Fade-in used for the selected content. It is frozen once created, so a duration change
        /// discards it and the next selection builds a new one.
        /// </summary>
        private DoubleAnimation _showContentAnimation;

        /// <summary>
        /// Set while the control itself writes the selection properties, so their change callbacks
        /// return early instead of re-entering the selection logic.
        /// </summary>
        private bool _internalUpdate;
        /// <summary>
        /// Becomes true at the end of OnApplyTemplate. Before that the header and content visuals
        /// do not exist, and several callbacks only store values.
        /// </summary>
        private bool _templateIsApplied;

        /// <summary>
        /// Tracks whether the fixed add button outside the scrolling area is in use rather than the
        /// inline one after the headers.
        /// </summary>
        private bool _isAddButtonFixed;
        /// <summary>
        /// Marks bulk population, during template application or a new ItemsSource. While it is
        /// set, adds skip the open animation and per-add selection, a reset keeps the old
        /// SelectedIndex, and preloaded content stays visible.
        /// </summary>
        private bool _populateItems;

        private ExStackPanel _headerPanel;
        private Panel _contentPanel;
        private Panel _headerContainer;
        private Button _fixedAddButton;
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// Pointer position inside the dragged header at the moment of the press. Subtracting it
        /// from later pointer positions in the panel gives where the header's leading edge should
        /// be.
        /// </summary>
        private Point _relativeMousePosition;
        /// <summary>
        /// Border painted with a VisualBrush of the dragged header and floated in the header
        /// container. It is created on the first drag and reused after that.
        /// </summary>
        private Border _dragDecorator;

        /// <summary>
        /// Set when a press lands on a header's drag element; the move handler does nothing until
        /// it is set.
        /// </summary>
        private bool _dragIsEnabled;
        /// <summary>
        /// Header under the last left press. It stays set after release so the decorator
        /// animation's Completed handler can restore its opacity.
        /// </summary>
        private ExTabItemHeader _dragItemHeader;

        /// <summary>
        /// Stays false until the pointer has moved farther than _scrollPixelLimit, so small jitters
        /// during a click do not move tabs.
        /// </summary>
        private bool _dragAllowedByPixelLimit;

        /// <summary>
        /// Slides the decorator back onto the header's final position on release. It is created on
        /// first use and reused, with its Completed handler attached once.
        /// </summary>
        private ThicknessAnimation _dragDecoratorAnimation;
        /// <summary>
        /// True while that slide runs; new left presses on headers are ignored until the animation
        /// completes.
        /// </summary>
        private bool _dragDecoratorWaitAnimationEnd;

        #region Dependency Properties

        /// <summary>
        /// Read when the template is applied and when the add button placement is rechecked. There
        /// is no change callback, so a later change shows only at those points.
        /// </summary>
        public static readonly DependencyProperty AddButtonIsVisibleProperty = DependencyProperty.Register("AddButtonIsVisible", typeof (bool), typeof (ExTabControl),
            new PropertyMetadata(true));

        public static readonly DependencyProperty AddButtonToolTipProperty = DependencyProperty.Register("AddButtonToolTip", typeof (object), typeof (ExTabControl),
            new PropertyMetadata(ResourcesLocalization.Resources.Part_AssButton_ChartsAndProfilesAddition));

        public static readonly DependencyProperty AdditionalStripContentProperty = DependencyProperty.Register("AdditionalStripContent", typeof(object), typeof(ExTabControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty AllowClosingTabsProperty = DependencyProperty.Register("AllowClosingTabs", typeof (bool), typeof (ExTabControl),
            new PropertyMetadata(false));

        /// <summary>
        /// A change updates the drag decorator animation in place if that animation already exists.
        /// </summary>
        public static readonly DependencyProperty DragDecoratorAnimationDurationProperty =
            DependencyProperty.Register("DragDecoratorAnimationDuration", typeof (TimeSpan), typeof (ExTabControl),
                new PropertyMetadata(TimeSpan.FromSeconds(0.3), DragDecoratorAnimationDurationPropertyChangedCallback));

        public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(ExTabControl),
            new PropertyMetadata(false));

        /// <summary>
        /// A change attaches or detaches the Ctrl+Tab keyboard handler on this control.
        /// </summary>
        public static readonly DependencyProperty EnableCtrlTabProperty = DependencyProperty.Register("EnableCtrlTab", typeof (bool), typeof (ExTabControl),
            new PropertyMetadata(false, OnEnableCtrlTab));

        /// <summary>
        /// A new value replaces every tab in Items with wrappers built from the source's elements.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof (IEnumerable), typeof (ExTabControl),
            new PropertyMetadata(null, ItemsSourcePropertyChangedCallback));

        /// <summary>
        /// Defaults to 0, so the first tab is selected when tabs are realized unless another index
        /// or tab was set. A value of -1 means no selection.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof (int), typeof (ExTabControl),
            new PropertyMetadata(0, SelectedIndexPropertyChangedCallback));

        /// <summary>
        /// Before the template is applied this is only stored; ActivateFirstTimeSelectedItem uses
        /// it later if SelectedIndex does not point at a tab and the stored tab is in Items.
        /// </summary>
        public static readonly DependencyProperty SelectedTabItemProperty = DependencyProperty.Register("SelectedTabItem", typeof (ExTabItem), typeof (ExTabControl),
            new PropertyMetadata(null, SelectedTabItemPropertyChangedCallback));

        /// <summary>
        /// Matched by reference against each tab's DataContext, and only while ItemsSource is set.
        /// </summary>
        public static readonly DependencyProperty SelectedDataItemProperty = DependencyProperty.Register("SelectedDataItem", typeof (object), typeof (ExTabControl),
            new PropertyMetadata(null, SelectedDataItemPropertyChangedCallback));

        /// <summary>
        /// Fade-in length for newly selected content. Below 0.01 seconds the content is shown at
        /// once without animation.
        /// </summary>
        public static readonly DependencyProperty ShowContentAnimationDurationProperty = DependencyProperty.Register("ShowContentAnimationDuration", typeof (TimeSpan),
            typeof (ExTabControl), new PropertyMetadata(TimeSpan.FromSeconds(0.2), ShowContentAnimationDurationPropertyChangedCallback));

        /// <summary>
        /// Applied to tabs created from ItemsSource and, on change, to every tab currently in
        /// Items.
        /// </summary>
        public static readonly DependencyProperty TabItemStyleProperty = DependencyProperty.Register("TabItemStyle", typeof (Style), typeof (ExTabControl),
            new PropertyMetadata(null, TabItemStylePropertyChangedCallback));

        /// <summary>
        /// Used for content presenters created later. Once the template is applied, a change also
        /// reassigns it to all existing presenters.
        /// </summary>
        public static readonly DependencyProperty TabItemContentStyleProperty = DependencyProperty.Register("TabItemContentStyle", typeof (Style), typeof (ExTabControl),
            new PropertyMetadata(null, TabItemContentStylePropertyChangedCallback));

        /// <summary>
        /// Used for headers created later. Once the template is applied, a change also reassigns it
        /// to all existing headers.
        /// </summary>
        public static readonly DependencyProperty TabItemHeaderStyleProperty = DependencyProperty.Register("TabItemHeaderStyle", typeof (Style), typeof (ExTabControl),
            new PropertyMetadata(null, TabItemHeaderStylePropertyChangedCallback));

        /// <summary>
        /// Top and Bottom lay headers out horizontally, Left and Right vertically. Dragging,
        /// clamping and hit tests follow that orientation.
        /// </summary>
        public static readonly DependencyProperty TabStripPlacementProperty = DependencyProperty.Register("TabStripPlacement", typeof (Dock), typeof (ExTabControl),
            new PropertyMetadata(Dock.Top, TabStripPlacementPropertyChangedCallback));

        public bool AddButtonIsVisible
        {
            get { return (bool) GetValue(AddButtonIsVisibleProperty); }
            set { SetValue(AddButtonIsVisibleProperty, value); }
        }

        public object AddButtonToolTip
        {
            get { return GetValue(AddButtonToolTipProperty); }
            set { SetValue(AddButtonToolTipProperty, value); }
        }

        public object AdditionalStripContent
        {
            get { return GetValue(AdditionalStripContentProperty); }
            set { SetValue(AdditionalStripContentProperty, value); }
        }

        public bool AllowClosingTabs
        {
            get { return (bool) GetValue(AllowClosingTabsProperty); }
            set { SetValue(AllowClosingTabsProperty, value); }
        }

        /// <summary>
        /// When true, content presenters start visible instead of collapsed, so every tab's content
        /// is built during population. The contents are hidden only once the content panel has
        /// loaded.
        /// </summary>
        public bool AllowPreload { get; set; }

        public TimeSpan DragDecoratorAnimationDuration
        {
            get { return (TimeSpan) GetValue(DragDecoratorAnimationDurationProperty); }
            set { SetValue(DragDecoratorAnimationDurationProperty, value); }
        }

        public bool IsCollapsed
        {
            get { return (bool)GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        public bool EnableCtrlTab
        {
            get { return (bool) GetValue(EnableCtrlTabProperty); }
            set { SetValue(EnableCtrlTabProperty, value); }
        }

        /// <summary>
        /// XAML children land here through the ContentProperty attribute. The getter creates the
        /// collection on first access, so it never returns null.
        /// </summary>
        public ObservableCollection<ExTabItem> Items
        {
            get
            {
                if (_items != null)
                {
                    return _items;
                }
                CreateItemsCollection();
                return _items;
            }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public TimeSpan ShowContentAnimationDuration
        {
            get { return (TimeSpan) GetValue(ShowContentAnimationDurationProperty); }
            set { SetValue(ShowContentAnimationDurationProperty, value); }
        }

        public ExTabItem SelectedTabItem
        {
            get { return (ExTabItem) GetValue(SelectedTabItemProperty); }
            set { SetValue(SelectedTabItemProperty, value); }
        }

        public object SelectedDataItem
        {
            get { return GetValue(SelectedDataItemProperty); }
            set { SetValue(SelectedDataItemProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int) GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public Style TabItemStyle
        {
            get { return (Style) GetValue(TabItemStyleProperty); }
            set { SetValue(TabItemStyleProperty, value); }
        }

        public Style TabItemContentStyle
        {
            get { return (Style) GetValue(TabItemContentStyleProperty); }
            set { SetValue(TabItemContentStyleProperty, value); }
        }

        public Style TabItemHeaderStyle
        {
            get { return (Style) GetValue(TabItemHeaderStyleProperty); }
            set { SetValue(TabItemHeaderStyleProperty, value); }
        }

        public Dock TabStripPlacement
        {
            get { return (Dock) GetValue(TabStripPlacementProperty); }
            set { SetValue(TabStripPlacementProperty, value); }
        }

        /// <summary>
        /// Inline add button taken from the template, or null when the template lacks it.
        /// </summary>
        public Button AddButton { get; private set; }

        #endregion Dependency Properties


        #region Delegates

        public delegate void AddButtonClickEventHandler(object sender, AddButtonClickEventArgs e);

        public delegate void OrderChangedEventHandler(object sender, ExTabOrderChangedEventArgs e);

        public delegate void SelectedChangedEventHandler(object sender, ExTabEventArgs e);

        public delegate void TabClosedEventHandler(object sender, ExTabEventArgs e);

        public delegate void TabClosingEventHandler(object sender, ExTabEventArgs e);

        #endregion Delegates

        #region Events

        /// <summary>
        /// Plain delegate fields back the custom events below. They are invoked directly, not
        /// routed, and a null field means there is no subscriber.
        /// </summary>
        private AddButtonClickEventHandler AddButtonClickHandler;
        private OrderChangedEventHandler OrderChangedHandler;
        private MouseButtonEventHandler TabHeaderLeftButtonDownHandler;
        private MouseButtonEventHandler TabHeaderRightButtonDownHandler;

        public event AddButtonClickEventHandler AddButtonClick
        {
            add { AddButtonClickHandler += value; }
            remove { AddButtonClickHandler -= value; }
        }

        public event OrderChangedEventHandler OrderChanged
        {
            add { OrderChangedHandler += value; }
            remove { OrderChangedHandler -= value; }
        }

        public event MouseButtonEventHandler TabHeaderLeftButtonDown
        {
            add { TabHeaderLeftButtonDownHandler += value; }
            remove { TabHeaderLeftButtonDownHandler -= value; }
        }

        public event MouseButtonEventHandler TabHeaderRightButtonDown
        {
            add { TabHeaderRightButtonDownHandler += value; }
            remove { TabHeaderRightButtonDownHandler -= value; }
        }

        #endregion

        #region Routed Events

        #region TabClosingEvent

        /// <summary>
        /// With Direct routing, only handlers attached to this control receive the event. A handler
        /// vetoes the close by setting Handled.
        /// </summary>
        public static readonly RoutedEvent TabClosingEvent = EventManager.RegisterRoutedEvent("TabClosing", RoutingStrategy.Direct, typeof (TabClosingEventHandler), typeof (ExTabControl));

        /// <summary>
        ///    Добавляет или удаляет обработчик события TabClosingEvent
        /// </summary>
        public event TabClosingEventHandler TabClosing
        {
            add { AddHandler(TabClosingEvent, value); }
            remove { RemoveHandler(TabClosingEvent, value); }
        }

        /// <summary>
        /// Returns Handled from the raised arguments, so true means some handler refused the close.
        /// showDialog travels in the arguments for handlers to read.
        /// </summary>
        protected virtual bool OnTabClosing(int index, ExTabItem tab, bool showDialog = true)
        {
            var evArgs = new ExTabEventArgs(TabClosingEvent, this, index, tab, showDialog);
            RaiseEvent(evArgs);
            return evArgs.Handled;
        }

        /// <summary>
        /// Программное закрытие вкладки
        /// </summary>
        public void CloseTab(int index, ExTabItem tab)
        {
            // The result of the closing event is not consulted here, so handlers are notified but
            // the tab is removed either way. The removal then raises TabClosed through
            // RemoveItems.
            OnTabClosing(index, tab, false);
            Items.Remove(tab);
        }
        #endregion

        #region SelectedChangedEvent

        /// <summary>
        /// Raised from SetSelectedTab and OnSelectedTabItemChanged with the current index and tab,
        /// which may be -1 and null.
        /// </summary>
        public static readonly RoutedEvent SelectedChangedEvent = EventManager.RegisterRoutedEvent("SelectedChanged", RoutingStrategy.Direct, typeof (SelectedChangedEventHandler),
            typeof (ExTabControl));

        public event SelectedChangedEventHandler SelectedChanged
        {
            add { AddHandler(SelectedChangedEvent, value); }
            remove { RemoveHandler(SelectedChangedEvent, value); }
        }

        protected virtual void OnSelectedChanged(int index, ExTabItem tab)
        {
            RaiseEvent(new ExTabEventArgs(SelectedChangedEvent, this, index, tab, true));
        }

        #endregion SelectedChangedEvent

        #region TabCloseEvent

        /// <summary>
        /// Raised by RemoveItems once per removed tab, after that tab's visuals are gone. A reset
        /// of the collection does not raise it.
        /// </summary>
        public static readonly RoutedEvent TabClosedEvent = EventManager.RegisterRoutedEvent("TabClosed", RoutingStrategy.Direct, typeof (TabClosedEventHandler), typeof (ExTabControl));

        /// <summary>
        ///   Occurs after a tab item is removed.
        /// </summary>
        /// <internalonly/>
        public event TabClosedEventHandler TabClosed
        {
            add { AddHandler(TabClosedEvent, value); }
            remove { RemoveHandler(TabClosedEvent, value); }
        }

        /// <summary>
        ///   Raises an TabClosed event.
        /// </summary>
        /// <param name="index">The index of the removed tab item.</param>
        /// <param name="tab">The removed tab item.</param>
        /// <internalonly/>
        protected virtual void OnTabClosed(int index, ExTabItem tab)
        {
            RaiseEvent(new ExTabEventArgs(TabClosedEvent, this, index, tab, true));
        }

        #endregion TabCloseEvent

        #endregion Routed Events

        /// <summary>
        /// Points the default style key at this type so that the theme's ExTabControl style and
        /// template apply.
        /// </summary>
        static ExTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (ExTabControl), new FrameworkPropertyMetadata(typeof (ExTabControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each part is looked up by name and cast with as, so a part of the wrong type counts
            // as missing.
            _headerPanel = GetTemplateChild(TPHeaderPanel) as ExStackPanel;
            _contentPanel = GetTemplateChild(TPContentPanel) as Panel;
            _headerContainer = GetTemplateChild(TPHeaderContainer) as Panel;
            AddButton = GetTemplateChild(TPAddButton) as Button;
            _fixedAddButton = GetTemplateChild(TPFixedAddButtonn) as Button;
            _scrollViewer = GetTemplateChild(TPScrollViewer) as ScrollViewer;

            if (_headerPanel == null || _contentPanel == null || _headerContainer == null)
            {
                throw new TemplatePartException(new[] {TPHeaderPanel, TPContentPanel, TPHeaderContainer}, this);
            }

            // Preview (tunneling) events let the panel see presses and moves before the header
            // controls inside it can handle them.
            _headerPanel.PreviewMouseLeftButtonDown += HeaderOnMouseLeftButtonDown;
            _headerPanel.PreviewMouseRightButtonDown += HeaderOnMouseRightButtonDown;
            _headerPanel.PreviewMouseMove += HeaderOnMouseMove;
            _headerPanel.PreviewMouseLeftButtonUp += HeaderOnMouseLeftButtonUp;
            _headerPanel.LostMouseCapture += HeaderPanelOnLostMouseCapture;
            _headerPanel.SizeChanged += HeaderPanelOnRenderSizeChanged;

            // Orientation is set before tabs are realized, and _templateIsApplied is raised only
            // at the end, so this population runs without open animations.
            SetHeaderPanelOrientation();
            PopulateItems();

            if (AddButton != null)
            {
                // Both buttons raise the same AddButtonClick. After this point the visibility of
                // the two buttons is switched by CheckAddButtonPlacement.
                AddButton.Visibility = (AddButtonIsVisible) ? Visibility.Visible : Visibility.Collapsed;
                AddButton.Click += AddButtonOnClick;
            }

            if (_fixedAddButton != null)
            {
                _fixedAddButton.Click += AddButtonOnClick;
            }

            _templateIsApplied = true;
        }

        /// <summary>
        /// Only width changes matter here: they may push the headers past the scroll viewer, which
        /// moves the add button and scrolls the selected header back into view.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo e)
        {
            base.OnRenderSizeChanged(e);
            if (e.WidthChanged)
            {
                CheckAddButtonPlacement();
                BringSelectedTabIntoView();
            }
        }

        /// <summary>
        /// Each tab was registered with AddLogicalChild when it was realized, so the logical
        /// children are the tabs themselves, not their header and content visuals.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get { return Items.GetEnumerator(); }
        }

        /// <summary>
        /// Selects the nearest visible tab before the given one, and failing that the nearest
        /// visible tab after it. For Items A, B, C with item B and A hidden, C is chosen. If no
        /// other tab is visible, the selection is left unchanged.
        /// </summary>
        internal void FindAndSetNearTab(ExTabItem item)
        {
            var i = Items.IndexOf(item);
            if (i > 0)
            {
                for (var j = i - 1; j >= 0; j--)
                {
                    if (Items[j].IsVisible)
                    {
                        SelectedTabItem = Items[j];
                        return;
                    }
                }
            }
            if (i < Items.Count - 1)
            {
                for (var j = i + 1; j < Items.Count; j++)
                {
                    if (Items[j].IsVisible)
                    {
                        SelectedTabItem = Items[j];
                        return;
                    }
                }
            }
        }

        private void CreateItemsCollection()
        {
            _items = new ObservableCollection<ExTabItem>();
            // Every change to the collection, including the first adds made from XAML, goes
            // through ItemsOnCollectionChanged.
            _items.CollectionChanged += ItemsOnCollectionChanged;
        }

        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Before the template is applied both panels are null and changes are ignored here;
            // PopulateItems later replays all of Items as one Add.
            if (_headerPanel == null || _contentPanel == null)
            {
                return;
            }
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
                // A replace realizes the new tab before tearing down the old one, so the selection
                // step in RemoveItems runs last.
                case NotifyCollectionChangedAction.Replace:
                    AddItems(e.NewItems, e.NewStartingIndex);
                    RemoveItems(e.OldItems, e.OldStartingIndex);
                    break;
                // Clear raises Reset with a null OldItems, so ResetItems finds the tabs through
                // the header bindings instead.
                case NotifyCollectionChangedAction.Reset:
                    ResetItems(e.OldItems);
                    break;
            }
        }

        /// <summary>
        /// Headers are inserted at their Items index, or appended when the index is unknown, and
        /// content is appended at the end of its panel. Each header binds the tab's
        /// Header, IsEnabled and ToolTip, and each content presenter binds Content.
        /// </summary>
        protected virtual void AddItems(IEnumerable newItems, int newStartingIndex)
        {
            // Remembers the last tab of the batch, which becomes the selection after a normal add.
            ExTabItem newTab = null;

            foreach (ExTabItem tab in newItems)
            {
                tab.SetControl(this);
                AddLogicalChild(tab);

                var header = new ExTabItemHeader();
                header.SetBinding(ContentControl.ContentProperty, new Binding {Path = new PropertyPath("Header"), Source = tab});
                header.SetBinding(IsEnabledProperty, new Binding("IsEnabled") {Source = tab});
                header.SetBinding(ToolTipProperty, new Binding("ToolTip") {Source = tab});
                if (TabItemHeaderStyle != null)
                {
                    header.Style = TabItemHeaderStyle;
                }

                var content = new ContentPresenter();
                content.SetBinding(ContentPresenter.ContentProperty, new Binding {Path = new PropertyPath("Content"), Source = tab});
                if (TabItemContentStyle != null)
                {
                    content.Style = TabItemContentStyle;
                }
                if (AllowPreload == false)
                {
                    content.Visibility = Visibility.Collapsed;
                    content.Opacity = 0d;
                }

                tab.VisualHeader = header;
                tab.VisualContent = content;

                // With a known index, headers go in at consecutive positions that match Items.
                // PopulateItems passes -1, so its headers are appended in collection order.
                if (newStartingIndex >= 0)
                {
                    _headerPanel.Children.Insert(newStartingIndex++, header);
                }
                else
                {
                    _headerPanel.Children.Add(header);
                }
                // Content order in its panel does not matter, because ShowSelectedTabContent
                // stacks the presenters by ZIndex.
                _contentPanel.Children.Add(content);

                newTab = tab;

                // The open animation runs only for tabs added after the template is applied,
                // outside bulk population.
                if (_populateItems == false && _templateIsApplied)
                {
                    header.RunOpenAnimation();
                }
            }

            // After a normal add the last added tab becomes selected. During population the
            // selection is left to ActivateFirstTimeSelectedItem.
            if (_populateItems == false)
            {
                SetSelectedTab(newTab);
            }
        }

        protected virtual void MoveItems(IList newItems, int newStartingIndex, IList oldItems, int oldStartingIndex)
        {
            // Only the header moves; the content presenter stays where it is, because visibility
            // and ZIndex, not panel order, pick the content shown. Header order has to match Items
            // order, since BringSelectedTabIntoView and the drag code index headers with Items
            // indexes.
            var header = _headerPanel.Children[oldStartingIndex];
            _headerPanel.Children.RemoveAt(oldStartingIndex);
            _headerPanel.Children.Insert(newStartingIndex, header);

            // The moved tab becomes selected, so a dragged tab stays the active one.
            SetSelectedTab(newItems[0] as ExTabItem);

            OnOrderChanged(oldStartingIndex, newStartingIndex);
        }

        /// <summary>
        /// Unhooks and disposes each removed tab, clears the bindings on its two visuals and
        /// removes them, then raises TabClosed and picks a new selection.
        /// </summary>
        protected virtual void RemoveItems(IEnumerable oldItems, int oldStartingIndex)
        {
            var i = 0;
            foreach (ExTabItem tab in oldItems)
            {
                RemoveLogicalChild(tab);

                tab.Dispose();

                BindingOperations.ClearAllBindings(tab.VisualHeader);
                _headerPanel.Children.Remove(tab.VisualHeader);

                BindingOperations.ClearAllBindings(tab.VisualContent);
                _contentPanel.Children.Remove(tab.VisualContent);

                // Indexes count up from the starting index, so a batch removed from position 2
                // reports 2, 3 and so on.
                OnTabClosed(oldStartingIndex + i++, tab);
                // Items already lacks the removed tab here. For A, B, C, D with C removed at 2,
                // Items is A, B, D and Items[1] (B) is selected. When index 0 is removed the new
                // first tab is chosen, and an empty Items gives null.
                ExTabItem newSelectedTab = null;
                if (oldStartingIndex > 0)
                {
                    newSelectedTab = Items[oldStartingIndex - 1];
                }
                else if (oldStartingIndex < Items.Count)
                {
                    newSelectedTab = Items[oldStartingIndex];
                }
                SetSelectedTab(newSelectedTab);
            }
        }

        /// <summary>
        /// Tears down every realized tab, then clears both panels and the selection.
        /// </summary>
        protected virtual void ResetItems(IEnumerable oldItems)
        {
            var selectedIndex = SelectedIndex;
            foreach (ExTabItemHeader header in _headerPanel.Children)
            {
                // Each tab is recovered from the Source of its header's Content binding, which
                // AddItems set to the tab.
                var item = (ExTabItem) BindingOperations.GetBinding(header, ContentControl.ContentProperty).Source;
                RemoveLogicalChild(item);
                item.Dispose();
                BindingOperations.ClearAllBindings(header);
                BindingOperations.ClearAllBindings(item.VisualContent);
            }

            _headerPanel.Children.Clear();
            _contentPanel.Children.Clear();
            SetSelectedTab(null);
            // SetSelectedTab(null) has just set SelectedIndex to -1, so during population the old
            // value is put back. For example, an index of 2 survives a new ItemsSource and selects
            // the third new tab.
            if (_populateItems)
            {
                // The index is kept so the new source gets the same initial selection.
                _internalUpdate = true;
                SelectedIndex = selectedIndex;
                _internalUpdate = false;
            }
        }

        /// <summary>
        /// Realizes the tabs collected before the template existed and then applies the initial
        /// selection, all in bulk mode.
        /// </summary>
        private void PopulateItems()
        {
            _populateItems = true;

            if (Items.Count > 0)
            {
                // This constructor leaves the starting index at -1, so AddItems appends each
                // header.
                ItemsOnCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, Items));
            }

            ActivateFirstTimeSelectedItem();

            _populateItems = false;
        }

        /// <summary>
        /// SelectedIndex wins when it points at a tab. Otherwise a stored SelectedTabItem is used
        /// only if that very instance is in Items. With SelectedIndex 5 and three tabs, and no
        /// stored tab, nothing is selected.
        /// </summary>
        private void ActivateFirstTimeSelectedItem()
        {
            if (SelectedIndex != -1 && SelectedIndex < Items.Count)
            {
                SetSelectedTab(Items[SelectedIndex]);
            }
            else if (SelectedTabItem != null)
            {
                foreach (var item in Items)
                {
                    if (ReferenceEquals(item, SelectedTabItem))
                    {
                        SetSelectedTab(SelectedTabItem);
                    }
                }
            }
        }

        private void HeaderOnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right presses are only forwarded to subscribers; they do not change the selection or
            // start a drag.
            if (TabHeaderRightButtonDownHandler == null)
            {
                return;
            }

            var header = e.Source as ExTabItemHeader;
            if (header == null)
            {
                return;
            }
            TabHeaderRightButtonDownHandler(this, e);
        }

        private void HeaderOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Presses are ignored while the decorator slides back, so a new drag cannot start on
            // top of the old one.
            if (_dragDecoratorWaitAnimationEnd)
            {
                return;
            }

            // e.Source is the header control when the press happened inside a header; presses on
            // empty panel space leave this null and end here.
            _dragItemHeader = e.Source as ExTabItemHeader;
            if (_dragItemHeader == null)
            {
                return;
            }

            if (TabHeaderLeftButtonDownHandler != null)
            {
                TabHeaderLeftButtonDownHandler(this, e);
            }

            var tab = SelectedTabItem;
            var setSelectedTab = false;
            // An unchecked header is not the selected one, so its tab is looked up through
            // VisualHeader. A checked header is taken to belong to SelectedTabItem.
            if (_dragItemHeader.IsChecked == false)
            {
                tab = Items.First(x => ReferenceEquals(x.VisualHeader, _dragItemHeader));
                setSelectedTab = true;
            }
            // A disabled tab cannot be selected, closed or dragged.
            if (tab.IsEnabled == false)
            {
                return;
            }

            if (setSelectedTab)
            {
                SetSelectedTab(tab);
            }

            // A press on the close button asks the TabClosing handlers with showDialog true and
            // removes the tab only if none of them set Handled.
            if (ExTabItemHeader.VerifyCloseButton(e.OriginalSource) && OnTabClosing(Items.IndexOf(tab), tab, true) == false)
            {
                Items.Remove(tab);
            }

            // Only presses on the header's drag element go on to start a drag.
            if (ExTabItemHeader.VerifyDragElement(e.OriginalSource) == false)
            {
                return;
            }

            var horizontal = _headerPanel.Orientation == Orientation.Horizontal;

            _dragIsEnabled = true;

            // The press point is stored relative to the header so later moves can keep that same
            // grip point under the pointer.
            _relativeMousePosition = Mouse.GetPosition(_dragItemHeader);

            // Capturing the mouse on the panel keeps move and release events coming even when the
            // pointer leaves the strip. The cursor override shows the drag direction.
            Mouse.Capture(_headerPanel);
            Mouse.OverrideCursor = horizontal ? Cursors.SizeWE : Cursors.SizeNS;
        }

        /// <summary>
        /// Runs a drag once the pointer has moved past the threshold. The floating decorator
        /// follows the pointer, and whenever it crosses the midpoint of a neighbour, the tab moves
        /// in Items; the resulting Move event reorders the header panel.
        /// </summary>
        private void HeaderOnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragIsEnabled || _dragItemHeader == null)
            {
                return;
            }

            var currentMouseRelativeToItemPos = Mouse.GetPosition(_dragItemHeader);

            var horizontal = _headerPanel.Orientation == Orientation.Horizontal;

            // For example, with a limit of 5, moving 6 pixels along the strip from the press point
            // starts the drag. Movement across the strip does not count.
            if (!_dragAllowedByPixelLimit)
            {
                var value = false;
                if (horizontal)
                {
                    if (Math.Abs(currentMouseRelativeToItemPos.X - _relativeMousePosition.X) > _scrollPixelLimit)
                    {
                        value = true;
                    }
                }
                else if (Math.Abs(currentMouseRelativeToItemPos.Y - _relativeMousePosition.Y) > _scrollPixelLimit)
                {
                    value = true;
                }
                _dragAllowedByPixelLimit = value;
                if (!_dragAllowedByPixelLimit)
                {
                    return;
                }
                // Header panel animations are on only during a real drag; the decorator
                // animation's Completed handler turns them off again.
                _headerPanel.AnimationIsEnabled = true;
            }

            // Marking the move handled stops the header's own controls from reacting while a drag
            // is in progress.
            e.Handled = true;

            var currentMousePos = Mouse.GetPosition(_headerPanel);

            ShowDragDecorator(_dragItemHeader.MainContainer);

            // The real header is hidden while its painted copy is shown, so only one of them is
            // visible.
            _dragItemHeader.Opacity = 0;

            // This is where the dragged header's leading edge would sit. A header pressed 20
            // pixels from its left edge with the pointer at 160 in the panel gives 140.
            var curMouseOffset = horizontal
                ? currentMousePos.X - _relativeMousePosition.X
                : currentMousePos.Y - _relativeMousePosition.Y;

            SetOffset(curMouseOffset);

            // Scans the headers before the dragged one, keeping the trailing edge of the last
            // header checked. With two 100-wide headers before it and an offset of 140: for header
            // 0, 140 is not under 50; for header 1, 140 is under 100 + 50, so the tab moves to
            // index 1.
            var totalOffset = 0.0;
            var headerIndex = _headerPanel.Children.IndexOf(_dragItemHeader);

            for (int i = 0; i < headerIndex; i++)
            {
                var header = (FrameworkElement) _headerPanel.Children[i];
                if (curMouseOffset < totalOffset + (horizontal ? header.ActualWidth : header.ActualHeight)/2)
                {
                    Items.Move(headerIndex, i);
                    return;
                }

                var headerOffset = _headerPanel.GetPositionOf(header);
                totalOffset = (horizontal ? headerOffset.X + header.ActualWidth : headerOffset.Y + header.ActualHeight);
            }

            // The backward scan starts from the trailing edge of the last header.
            var lastHeader = (FrameworkElement) _headerPanel.Children[_headerPanel.Children.Count - 1];
            var lastHeaderOffset = _headerPanel.GetPositionOf(lastHeader);
            totalOffset = (horizontal ? lastHeaderOffset.X + lastHeader.ActualWidth : lastHeaderOffset.Y + lastHeader.ActualHeight);

            // Scans the headers after the dragged one from the end, comparing the dragged header's
            // trailing edge with each header's midpoint. A 100-wide tab at 0, with headers at 100
            // to 200 and 200 to 300 and an offset of 160, gives 260, which is over 300 - 50, so
            // the tab moves to index 2.
            for (var i = _headerPanel.Children.Count - 1; i > headerIndex; i--)
            {
                var header = (FrameworkElement) _headerPanel.Children[i];
                if (curMouseOffset + (horizontal ? _dragItemHeader.ActualWidth : _dragItemHeader.ActualHeight) > totalOffset - (horizontal ? header.ActualWidth : header.ActualHeight)/2)
                {
                    Items.Move(headerIndex, i);
                    return;
                }
                var headerOffset = _headerPanel.GetPositionOf(header);
                totalOffset = (horizontal ? headerOffset.X : headerOffset.Y);
            }
        }

        private void HeaderOnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button ends the drag and lets the decorator slide onto the header's
            // new place.
            CancelDrag();
        }

        private void HeaderPanelOnLostMouseCapture(object sender, MouseEventArgs mouseEventArgs)
        {
            // Losing capture, for example to another window, ends the drag the same way.
            CancelDrag();
        }

        private void HeaderPanelOnRenderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                CheckAddButtonPlacement();
                BringSelectedTabIntoView();
            }
        }

        /// <summary>
        /// Switches between the inline add button after the headers and the fixed one outside the
        /// scrolling area as the header panel grows or shrinks against the scroll viewer.
        /// AddButtonIsVisible still decides whether the active button is shown.
        /// </summary>
        private void CheckAddButtonPlacement()
        {
            if (AddButton == null || _fixedAddButton == null || _scrollViewer == null)
            {
                return;
            }

            if (_isAddButtonFixed == false)
            {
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
            else if (_headerPanel.ActualWidth <= _scrollViewer.ActualWidth + AddButton.ActualWidth)
            {
                _isAddButtonFixed = false;
                if (AddButtonIsVisible)
                {
                    AddButton.Visibility = Visibility.Visible;
                }
                _fixedAddButton.Visibility = Visibility.Collapsed;
            }
        }

        private void CancelDrag()
        {
            // The flags are copied before they are reset, so the slide-back decision reflects the
            // drag that was in progress.
            var dragEnabledFlag = _dragIsEnabled;
            var dragAllowedFlag = _dragAllowedByPixelLimit;

            Mouse.Capture(null);
            Mouse.OverrideCursor = null;
            _dragIsEnabled = false;
            _dragAllowedByPixelLimit = false;

            // A press that never passed the pixel limit has shown no decorator, so there is
            // nothing to animate.
            if (!dragEnabledFlag || !dragAllowedFlag)
            {
                return;
            }

            var horizontal = _headerPanel.Orientation == Orientation.Horizontal;

            // Only the coordinate along the strip moves to the header's final position; the
            // cross-axis margin stays as it is.
            var margin = _dragDecorator.Margin;
            var itemPos = _headerPanel.GetPositionOf(_dragItemHeader);

            var newMargin = new Thickness(horizontal ? itemPos.X : margin.Left,
                !horizontal ? itemPos.Y : margin.Top, margin.Right, margin.Bottom);

            if (_dragDecoratorAnimation == null)
            {
                _dragDecoratorAnimation = new ThicknessAnimation
                {
                    Duration = new Duration(DragDecoratorAnimationDuration),
                    EasingFunction = new CubicEase {EasingMode = EasingMode.EaseOut}
                };
                _dragDecoratorAnimation.Completed += DragDecoratorAnimationOnCompleted;
            }

            _dragDecoratorAnimation.From = margin;
            _dragDecoratorAnimation.To = newMargin;

            // The flag blocks new presses until DragDecoratorAnimationOnCompleted clears it.
            _dragDecoratorWaitAnimationEnd = true;
            _dragDecorator.BeginAnimation(MarginProperty, _dragDecoratorAnimation);
        }

        /// <summary>
        /// The single path that applies a selection: it writes all three selection properties under
        /// the guard, updates header check states and content visibility, and raises
        /// SelectedChanged.
        /// </summary>
        private void SetSelectedTab(ExTabItem selectedTab)
        {
            _internalUpdate = true;

            SelectedTabItem = selectedTab;
            // IndexOf returns -1 for null or for a tab not in Items.
            SelectedIndex = Items.IndexOf(SelectedTabItem);
            // The data item is the tab's DataContext, which holds the source element for tabs made
            // from ItemsSource.
            SelectedDataItem = SelectedTabItem == null ? null : SelectedTabItem.DataContext;

            ShowSelectedTabHeader();
            ShowSelectedTabContent();
            OnSelectedChanged();

            _internalUpdate = false;
        }

        private void BringSelectedTabIntoView()
        {
            // Headers are indexed by SelectedIndex, which relies on the header panel order
            // matching Items.
            if (_scrollViewer != null && SelectedTabItem != null)
            {
                ((FrameworkElement)_headerPanel.Children[SelectedIndex]).BringIntoView();
            }
        }

        /// <summary>
        /// Checks the selected header and unchecks all others, so exactly one header looks
        /// selected, or none when nothing is selected.
        /// </summary>
        private void ShowSelectedTabHeader()
        {
            if (SelectedTabItem != null)
            {
                SelectedTabItem.VisualHeader.IsChecked = true;
            }
            foreach (var item in Items.Where(item => ReferenceEquals(item, SelectedTabItem) == false))
            {
                item.VisualHeader.IsChecked = false;
            }
        }

        private void ShowSelectedTabContent()
        {
            // Unselected presenters get their Items index as ZIndex and the selected one gets
            // Items.Count, which is above all of them. With three tabs and index 1 selected, the
            // ZIndex values are 0, 3 and 2.
            for (var index = 0; index < Items.Count; index++)
            {
                var tab = Items[index];
                Panel.SetZIndex(tab.VisualContent, ReferenceEquals(tab, SelectedTabItem) == false ? index : Items.Count);
            }

            // A hidden tab still gets the top ZIndex but is not faded in.
            if (SelectedTabItem == null || SelectedTabItem.IsVisible == false)
            {
                return;
            }

            var content = SelectedTabItem.VisualContent;
            content.Opacity = 0;
            content.Visibility = Visibility.Visible;

            // Created and frozen on first use, and again after the duration changes.
            if (_showContentAnimation == null)
            {
                _showContentAnimation = new DoubleAnimation(0, 1, new Duration(ShowContentAnimationDuration));
                _showContentAnimation.Completed += ShowContentAnimationOnCompleted;
                _showContentAnimation.Freeze();
            }

            // A duration under 0.01 seconds counts as zero. The content is then shown fully and
            // the other contents are hidden straight away instead of after the fade.
            if (Math.Abs(ShowContentAnimationDuration.TotalSeconds - (0)) < 0.01)
            {
                content.Opacity = 1;
                HideNotSelectedContent();
            }
            else
            {
                content.BeginAnimation(OpacityProperty, _showContentAnimation);
            }
        }

        /// <summary>
        /// Other contents are collapsed only when the fade has finished, so the previous content
        /// stays behind the new one during the fade.
        /// </summary>
        private void ShowContentAnimationOnCompleted(object sender, EventArgs eventArgs)
        {
            HideNotSelectedContent();
        }

        private void HideNotSelectedContent()
        {
            // During a preloading population the hiding is deferred until the content panel has
            // loaded, so every content gets built first.
            if (_populateItems && AllowPreload)
            {
                _contentPanel.Loaded += ContentPanelOnLoaded;
            }

            if (_populateItems && AllowPreload || SelectedTabItem == null)
            {
                return;
            }

            // Collapses every content except the selected one's.
            foreach (var item in Items.Where(item => ReferenceEquals(item.VisualContent, SelectedTabItem.VisualContent) == false))
            {
                item.VisualContent.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs once, after population has finished, so the preload guard no longer blocks the
        /// hiding. The handler then removes itself.
        /// </summary>
        private void ContentPanelOnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            HideNotSelectedContent();
            _contentPanel.Loaded -= ContentPanelOnLoaded;
        }

        /// <summary>
        /// Ends the slide-back: shows the real header again, hides the decorator, removes the
        /// animation from its margin so later direct margin writes apply, and allows new presses.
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
                _dragDecorator.BeginAnimation(MarginProperty, null);
                _dragDecoratorWaitAnimationEnd = false;
            }
            if (_headerPanel != null)
            {
                _headerPanel.AnimationIsEnabled = false;
            }
        }

        /// <summary>
        /// Sizes the decorator to the element's descendant bounds, which include anything drawn
        /// outside its layout box. The negative right and bottom margins offset that overhang. The
        /// templated parent is kept in Tag so SetOffset can clamp by its outer size.
        /// </summary>
        private void ShowDragDecorator(FrameworkElement el)
        {
            if (_dragDecorator == null)
            {
                _dragDecorator = new Border();
                _headerContainer.Children.Add(_dragDecorator);
            }

            var visualBrush = new VisualBrush(el);
            _dragDecorator.Visibility = Visibility.Visible;
            var relativeBounds = VisualTreeHelper.GetDescendantBounds(el);

            _dragDecorator.Width = relativeBounds.Width;
            _dragDecorator.Height = relativeBounds.Height;

            // el is the header's MainContainer, whose templated parent is the header control
            // itself.
            var templeteParent = (FrameworkElement) el.TemplatedParent;
            _dragDecorator.Tag = templeteParent;

            var horizontal = _headerPanel.Orientation == Orientation.Horizontal;
            // Along the strip the decorator is aligned to the start so its margin acts as a
            // position; across the strip it copies the header's alignment.
            if (horizontal)
            {
                _dragDecorator.HorizontalAlignment = HorizontalAlignment.Left;
                _dragDecorator.VerticalAlignment = templeteParent.VerticalAlignment;
            }
            else
            {
                _dragDecorator.HorizontalAlignment = templeteParent.HorizontalAlignment;
                _dragDecorator.VerticalAlignment = VerticalAlignment.Top;
            }
            _dragDecorator.Margin = new Thickness(relativeBounds.Left, relativeBounds.Top,
                                                 -(relativeBounds.Right - el.ActualWidth),
                                                 -(relativeBounds.Bottom - el.ActualHeight));
            _dragDecorator.Background = visualBrush;
        }

        /// <summary>
        /// Moves the decorator to the given offset along the strip, clamped to the header panel's
        /// span inside the container. With the panel at X 10, 300 wide and a header 100 wide, Left
        /// stays between 10 and 210.
        /// </summary>
        private void SetOffset(double offset)
        {
            var margin = _dragDecorator.Margin;

            var horizontal = _headerPanel.Orientation == Orientation.Horizontal;
            var newMargin = horizontal
                ? new Thickness(offset, margin.Top, margin.Right, margin.Bottom)
                : new Thickness(margin.Left, offset, margin.Right, margin.Bottom);

            // The panel's origin in container coordinates, since the decorator lives in the
            // container while the offset is measured in the panel.
            var panelPos = _headerPanel.TransformToAncestor(_headerContainer).Transform(new Point());
            var templeteParent = (FrameworkElement) _dragDecorator.Tag;
            if (horizontal)
            {
                if (newMargin.Left < panelPos.X)
                {
                    newMargin.Left = panelPos.X;
                }
                if (newMargin.Left + ExVisualTreeHelper.ActualOuterWidth(templeteParent) > panelPos.X + _headerPanel.ActualWidth)
                {
                    newMargin.Left = panelPos.X + _headerPanel.ActualWidth - ExVisualTreeHelper.ActualOuterWidth(templeteParent);
                }
            }
            else
            {
                if (newMargin.Top < panelPos.Y)
                {
                    newMargin.Top = panelPos.Y;
                }
                if (newMargin.Top + ExVisualTreeHelper.ActualOuterHeight(templeteParent) > panelPos.Y + _headerPanel.ActualHeight)
                {
                    newMargin.Top = panelPos.Y + _headerPanel.ActualHeight - ExVisualTreeHelper.ActualOuterHeight(templeteParent);
                }
            }

            _dragDecorator.Margin = newMargin;
        }

        private void AddButtonOnClick(object sender, RoutedEventArgs e)
        {
            if (AddButtonClickHandler != null)
            {
                // The button that was clicked, inline or fixed, is passed in the arguments.
                AddButtonClickHandler(this, new AddButtonClickEventArgs((FrameworkElement) sender));
            }
        }

        protected virtual void OnDragDecoratorAnimationDurationChanged(object oldValue, object newValue)
        {
            if (_dragDecoratorAnimation != null)
            {
                _dragDecoratorAnimation.Duration = new Duration((TimeSpan) newValue);
            }
        }

        private static void DragDecoratorAnimationDurationPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnDragDecoratorAnimationDurationChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Empties Items, then wraps each source element in a new ExTabItem whose DataContext is
        /// that element and whose style is TabItemStyle. The source is enumerated once here, and
        /// adding to it later does not create tabs through this method.
        /// </summary>
        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            _populateItems = true;

            // Clearing under _populateItems makes ResetItems keep the current SelectedIndex for
            // the new tabs.
            Items.Clear();

            var items = newValue as IEnumerable;
            // A null source leaves Items empty, with no selection.
            if (items == null)
            {
                _populateItems = false;
                return;
            }
            foreach (var item in items)
            {
                var tabItem = new ExTabItem {DataContext = item, Style = TabItemStyle};
                // Each add is realized at once if the template is applied, but without animation
                // or selection because of the population flag.
                Items.Add(tabItem);
            }

            // Without a template the tabs wait for PopulateItems, which applies the initial
            // selection itself.
            if (_templateIsApplied)
            {
                ActivateFirstTimeSelectedItem();
            }

            _populateItems = false;
        }

        private static void ItemsSourcePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnItemsSourceChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnSelectedIndexChanged(object oldValue, object newValue)
        {
            // Values written by SetSelectedTab or ResetItems are ignored here.
            if (_internalUpdate)
            {
                return;
            }
            var index = (int) newValue;
            // An out-of-range index selects nothing. With the guard clear, the two assignments
            // below run their own change callbacks.
            SelectedTabItem = index >= 0 && index < Items.Count ? Items[index] : null;
            SelectedDataItem = SelectedTabItem == null ? null : SelectedTabItem.DataContext;

            // A tab without a VisualHeader is not realized yet. The stored properties then wait
            // for ActivateFirstTimeSelectedItem when the template is applied.
            if (SelectedTabItem != null && (SelectedTabItem.VisualHeader != null))
            {
                SetSelectedTab(SelectedTabItem);
            }
        }

        private static void SelectedIndexPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnSelectedIndexChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnSelectedTabItemChanged(object oldValue, object newValue)
        {
            // Before the template exists the headers are missing, so the value is only stored.
            if (_internalUpdate || !_templateIsApplied)
            {
                return;
            }

            var tabItem = (ExTabItem)oldValue;
            var newSelectedTab = (ExTabItem)newValue;
            if (tabItem != null)
            {
                tabItem.VisualHeader.IsChecked = false;
            }
            // The guard keeps the SelectedIndex write below from re-entering
            // OnSelectedIndexChanged.
            _internalUpdate = true;
            if (newSelectedTab != null)
            {
                newSelectedTab.VisualHeader.IsChecked = true;
                SelectedIndex = Items.IndexOf(newSelectedTab);
                SetSelectedTab(newSelectedTab);
            }
            else
            {
                SelectedIndex = -1;
            }
            _internalUpdate = false;

            OnSelectedChanged();
        }

        private static void SelectedTabItemPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnSelectedTabItemChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnSelectedDataItemChanged(object oldValue, object newValue)
        {
            // Only tabs built from ItemsSource carry the data items, so without a source nothing
            // is looked up.
            if (_internalUpdate || ItemsSource == null)
            {
                return;
            }

            // The first tab whose DataContext is the same instance wins; equal but distinct
            // objects do not match, and no match changes nothing.
            foreach (var item in Items.Where(item => ReferenceEquals(newValue, item.DataContext)))
            {
                if (item.VisualHeader == null)
                {
                    // For an unrealized tab only the index is stored, for
                    // ActivateFirstTimeSelectedItem to use later.
                    SelectedIndex = Items.IndexOf(item);
                    break;
                }
                SetSelectedTab(item);
                break;
            }
        }

        private static void SelectedDataItemPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnSelectedDataItemChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnShowContentAnimationDurationChanged(object oldValue, object newValue)
        {
            if (_showContentAnimation != null)
            {
                // Dropping the frozen animation makes ShowSelectedTabContent build a new one with
                // the new duration.
                _showContentAnimation = null;
            }
        }

        private static void ShowContentAnimationDurationPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnShowContentAnimationDurationChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnTabItemStyleChanged(object oldValue, object newValue)
        {
            var style = newValue as Style;
            // A null or non-Style value clears the style of every tab.
            foreach (var tab in Items)
            {
                tab.Style = style;
            }
        }

        private static void TabItemStylePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnTabItemStyleChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnTabItemContentStyleChanged(object oldValue, object newValue)
        {
            // Headers and content presenters exist only after the template is applied, so earlier
            // changes take effect when they are created.
            if (!_templateIsApplied)
            {
                return;
            }
            var style = newValue as Style;
            foreach (var tab in Items)
            {
                tab.VisualContent.Style = style;
            }
        }

        private static void TabItemContentStylePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnTabItemContentStyleChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnTabItemHeaderStyleChanged(object oldValue, object newValue)
        {
            if (!_templateIsApplied)
            {
                return;
            }
            var style = newValue as Style;
            foreach (var tab in Items)
            {
                tab.VisualHeader.Style = style;
            }
        }

        private static void TabItemHeaderStylePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnTabItemHeaderStyleChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnTabStripPlacementChanged(object oldValue, object newValue)
        {
            // Before the template is applied the header panel is null; OnApplyTemplate sets the
            // orientation then.
            if (_templateIsApplied)
            {
                SetHeaderPanelOrientation();
            }
        }

        private void SetHeaderPanelOrientation()
        {
            _headerPanel.Orientation = TabStripPlacement == Dock.Top || TabStripPlacement == Dock.Bottom
                ? Orientation.Horizontal
                : Orientation.Vertical;
        }

        private static void TabStripPlacementPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            tc.OnTabStripPlacementChanged(e.OldValue, e.NewValue);
        }

        private void OnOrderChanged(int i1, int i2)
        {
            if (OrderChangedHandler != null)
            {
                // The event reports the old and new index of the moved tab.
                OrderChangedHandler(this, new ExTabOrderChangedEventArgs(i1, i2));
            }
        }

        private void OnSelectedChanged()
        {
            // The index is looked up again, so it is -1 when nothing is selected.
            OnSelectedChanged(Items.IndexOf(SelectedTabItem), SelectedTabItem);
        }

        /// <summary>
        /// Ctrl+Shift+Tab selects the previous tab and Ctrl+Tab the next, each wrapping around:
        /// with four tabs, index 0 goes back to 3, and index 3 goes forward to 0. A single tab is
        /// left alone.
        /// </summary>
        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var tc = (ExTabControl)sender;
            var handled = false;

            if (e.Key == Key.Tab &&
                (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) &&
                (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) &&
                tc.Items.Count != 1)
            {
                if (tc.SelectedIndex > 0)
                {
                    tc.SelectedIndex = tc.SelectedIndex - 1;
                }
                else
                {
                    tc.SelectedIndex = tc.Items.Count - 1;
                }
                handled = true;
            }

            if (handled == false && e.Key == Key.Tab &&
            (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && 
            tc.Items.Count != 1)
            {
                if (tc.SelectedIndex < tc.Items.Count - 1)
                {
                    tc.SelectedIndex = tc.SelectedIndex + 1;
                }
                else
                {
                    tc.SelectedIndex = 0;
                }
                handled = true;
            }

            // The control is made focusable and focused through a later dispatcher call, so focus
            // moves after the current key handling has finished.
            if (handled)
            {
                tc.Focusable = true;
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                    new System.Threading.ThreadStart(() => tc.Focus()));
            }
        }

        /// <summary>
        /// The handler is static and shared, so attaching and detaching go through the instance's
        /// PreviewKeyDown event.
        /// </summary>
        private static void OnEnableCtrlTab(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tc = (ExTabControl) obj;
            if (tc.EnableCtrlTab)
            {
                tc.PreviewKeyDown += OnPreviewKeyDown;
            }
            else
            {
                tc.PreviewKeyDown -= OnPreviewKeyDown;
            }
        }

        /// <summary>
        /// Detaches the handlers this control attached to its own event, the collection, the
        /// template parts and the drag animation. The tabs themselves are not disposed here.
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
                _headerPanel.PreviewMouseLeftButtonDown -= HeaderOnMouseLeftButtonDown;
                _headerPanel.PreviewMouseRightButtonDown -= HeaderOnMouseRightButtonDown;
                _headerPanel.PreviewMouseMove -= HeaderOnMouseMove;
                _headerPanel.PreviewMouseLeftButtonUp -= HeaderOnMouseLeftButtonUp;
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
            if (_showContentAnimation != null && !_showContentAnimation.IsFrozen)
            {
                _showContentAnimation.Completed -= ShowContentAnimationOnCompleted;
            }
        }
    }
}

/*
 * Keeps one tab's child views and lays them out as panes in a WPF Grid, with GridSplitters between
 * them. Panes are stacked in rows when the tab is docked left or right, and placed side by side in
 * columns when docked top or bottom. The visuals are built lazily the first time Control is read,
 * and Add rebuilds them after that. The pane sizes, selection flag, selected index and dock side
 * are serialized through DataContract. Splitter drags write the resized grid definitions back into
 * _sizeChildren, whose slots match the grid's definitions one to one. Child focus changes are
 * re-raised as this tab's IsFocused, and activation makes the selected chart the active one in its
 * view manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Runtime.Serialization;
using Client.UIX;
using GarsaVik.Client.Chart;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.UIX.States.Views;

namespace GarsaVik.Client.UIX.States.Models
{
    [DataContract]
    internal sealed class ModelTabItem : ViewStateBase<ViewModelTabItem>, INotifyPropertyChanged, OutlineProviderTreeNodeEditor
    {
        /// <summary>
        /// Set by Activate and cleared by Deactivate. It is read back as IsFocused, and when the
        /// control is first built it decides whether the selected chart is made active.
        /// </summary>
        [DataMember] private bool _isSelected;
        /// <summary>
        /// Built once by the Control getter and not serialized, so a deserialized tab recreates its
        /// visuals the first time Control is read.
        /// </summary>
        private FrameworkElement _control;
        /// <summary>
        /// Star sizes in grid-slot order. Even indices are panes and odd ones are splitter
        /// placeholders; the code here never reads an odd slot as a size, because splitter slots
        /// are Auto-sized.
        /// </summary>
        [DataMember] private readonly List<double> _sizeChildren = new List<double>();
        /// <summary>
        /// Index into ChildViewList of the selected child, where -1 means none. Add points it at
        /// the newly added child, and Remove clamps it to the last remaining index.
        /// </summary>
        [DataMember] private int _selectedIndex = -1;

        /// <summary>
        /// The dock side given here fixes the pane orientation for every later BuildView call.
        /// </summary>
        public ModelTabItem(Dock dockPanel)
            : base(null)
        {
            DockLayout = dockPanel;
        }

        [DataMember]
        private Dock DockLayout { get; set; }

        /// <summary>
        /// This value is only passed to the view model that the Control getter creates, so it must
        /// be set before Control is first read to have any effect.
        /// </summary>
        internal ViewDockPosition ViewDockPosition { private get; set; }

        /// <summary>
        /// Add calls this once the control exists. With dirtyState it first grows _sizeChildren for
        /// the new child, then replaces the content of _gridMain with a freshly built layout.
        /// </summary>
        private void RebuildLayout(bool dirtyState)
        {
            if (dirtyState)
            {
                // Each extra pane halves the last pane's share and appends a splitter slot plus
                // the other half, so the list tracks grid slots as pane, splitter, pane. For
                // example [100] becomes [50, 1, 50]. A tab whose first view came before its
                // control has no sizes yet, so that view gets [100] first.
                if (_sizeChildren.Count() == 0)
                {
                    _sizeChildren.Add(100);
                }
                if (ChildViewList.Count() > 1)
                {
                    // A third child turns [50, 1, 50] into [50, 1, 25, 1, 25]; only the last pane
                    // gives up space.
                    double item = _sizeChildren[_sizeChildren.Count()-1]/2;
                    _sizeChildren[_sizeChildren.Count()-1] = item;
                    _sizeChildren.Add(1);
                    _sizeChildren.Add(item);
                }
            }
            UIElement newControl = BuildView(DockLayout);
            if (newControl != null)
            {
                int num = ((TabItemControl)Control)._gridMain.Children.Add(newControl);
            }
        }

        /// <summary>
        /// Clears _gridMain and returns the element to put in it. That is either the only child's
        /// control itself, or a new Grid holding the first child without a header and each later
        /// child in a header panel behind a splitter. With three children and sizes [50, 1, 25, 1,
        /// 25], the grid gets slots 0 to 4 (pane 50*, splitter Auto, pane 25*, splitter Auto, pane
        /// 25*), and zIndex ends at 5.
        /// </summary>
        private UIElement BuildView(Dock dockLayout)
        {
            ((TabItemControl)Control)._gridMain.Children.Clear();
            UIElement element;
            Grid grid1;
            if (ChildViewList.Count() == 1)
            {
                element = ChildViewList[0].Control;
            }
            else
            {
                element = grid1 = new Grid();
                // With no stored sizes no pane can be sized, so an empty grid is returned.
                if (_sizeChildren.Count() == 0)
                {
                    return grid1;
                }
                // zIndex is the next free row or column. Each AddSplitView call advances it by
                // two, one for the splitter and one for the pane.
                int zIndex = 0;
                GridLength gridLength = new GridLength(_sizeChildren[0], GridUnitType.Star);
                switch (dockLayout)
                {
                    case Dock.Left:
                    case Dock.Right:
                        RowDefinition rowDefinition = new RowDefinition();
                        rowDefinition.Height = gridLength;
                        rowDefinition.MinHeight = 40;
                        grid1.RowDefinitions.Add(rowDefinition);
                        ChildViewList[zIndex].Control.SetValue(Grid.RowProperty, zIndex);
                        break;
                    case Dock.Top:
                    case Dock.Bottom:
                        ColumnDefinition columnDefinition1 = new ColumnDefinition();
                        columnDefinition1.Width = gridLength;
                        columnDefinition1.MinWidth = 40;
                        grid1.ColumnDefinitions.Add(columnDefinition1);
                        ChildViewList[zIndex].Control.SetValue(Grid.ColumnProperty, zIndex);
                        break;
                }
                // A WPF element can have only one logical parent, so the first child's control is
                // detached from any panel left by an earlier build before it is added here. Doing
                // so clears every child of that old panel.
                Panel panel = LogicalTreeHelper.GetParent(ChildViewList[zIndex].Control) as Panel;
                if (panel != null)
                {
                    panel.Children.Clear();
                }
                int num = grid1.Children.Add(ChildViewList[zIndex].Control);
                ++zIndex;
                // Middle child i takes the pane size stored at slot 2*i. The last child is handled
                // after the loop so that it takes the final slot, and with two children the loop
                // body never runs.
                for (int index = 1; index <= ChildViewList.Count() - 2; ++index)
                {
                    AddSplitView((ChildViewList[index - 1]), (ChildViewList[index]), dockLayout, grid1, ref zIndex, new GridLength(_sizeChildren[2 * index], GridUnitType.Star));
                }
                AddSplitView((ChildViewList[ChildViewList.Count() - 2]), (ChildViewList[ChildViewList.Count() - 1]), dockLayout, grid1, ref zIndex, new GridLength(_sizeChildren[_sizeChildren.Count() - 1], GridUnitType.Star));
                element = grid1;
            }
            return element;
        }

        /// <summary>
        /// Appends a splitter slot and then a pane slot to grid1 starting at zIndex, leaving zIndex
        /// just past the new pane. The pane is a DockPanel with the child's caption header on its
        /// top edge (rows) or its left edge (columns), and the child's control filling the rest.
        /// </summary>
        private void AddSplitView(IViewState changedChild, IViewState childViewState, Dock dockPanel, Grid grid1,
            ref int zIndex, GridLength sizeNew)
        {
            // Detaches the control from its previous panel so it can be reparented into the new
            // DockPanel.
            Panel panel = LogicalTreeHelper.GetParent(childViewState.Control) as Panel;
            if (panel != null)
            {
                panel.Children.Remove(childViewState.Control);
            }
            GridSplitter gridSplitter = new GridSplitter();
            gridSplitter.ShowsPreview = true;
            DragCompletedEventHandler completedEventHandler = this.OnSplitterDragCompleted;
            // The tag carries the grid so the drag handler can read the resized definitions back
            // from it.
            SplitViewStates tag1 = new SplitViewStates(changedChild, childViewState, grid1);
            gridSplitter.Tag = tag1;
            gridSplitter.DragCompleted += completedEventHandler;
            UIElement element = CreateHeader(childViewState.Caption, dockPanel);
            DockPanel dockPanel1 = new DockPanel();
            dockPanel1.LastChildFill = true;
            DockPanel panel2 = dockPanel1;
            switch (dockPanel)
            {
                case Dock.Left:
                case Dock.Right:
                    gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gridSplitter.VerticalAlignment = VerticalAlignment.Center;
                    // A 3-pixel splitter stretched across an Auto row, so that row is only as tall
                    // as the splitter.
                    gridSplitter.Height = 3.0;
                    RowDefinition rowDefinition1 = new RowDefinition();
                    rowDefinition1.Height = new GridLength(1.0, GridUnitType.Auto);
                    RowDefinition row = rowDefinition1;
                    grid1.RowDefinitions.Add(row);
                    gridSplitter.SetValue(Grid.RowProperty, zIndex);
                    ++zIndex;
                    DockPanel.SetDock(element, Dock.Top);
                    int num = panel2.Children.Add(element);
                    int num1 = panel2.Children.Add(childViewState.Control);
                    RowDefinition rowDefinition2 = new RowDefinition();
                    rowDefinition2.Height = sizeNew;
                    // The grid keeps a pane from being dragged below 40 pixels; the same limit
                    // applies to columns below.
                    rowDefinition2.MinHeight = 40;
                    RowDefinition row1 = rowDefinition2;
                    grid1.RowDefinitions.Add(row1);
                    panel2.SetValue(Grid.RowProperty, zIndex);
                    break;
                case Dock.Top:
                case Dock.Bottom:
                    gridSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                    gridSplitter.HorizontalAlignment = HorizontalAlignment.Center;
                    gridSplitter.Width = 3.0;
                    ColumnDefinition columnDefinition1 = new ColumnDefinition();
                    columnDefinition1.Width = new GridLength(1.0, GridUnitType.Auto);
                    ColumnDefinition column = columnDefinition1;
                    grid1.ColumnDefinitions.Add(column);
                    gridSplitter.SetValue(Grid.ColumnProperty, zIndex);
                    ++zIndex;
                    DockPanel.SetDock(element, Dock.Left);
                    int num2 = panel2.Children.Add(element);
                    int num3 = panel2.Children.Add(childViewState.Control);
                    ColumnDefinition columnDefinition2 = new ColumnDefinition();
                    columnDefinition2.Width = sizeNew;
                    columnDefinition2.MinWidth = 40;
                    ColumnDefinition column1 = columnDefinition2;
                    grid1.ColumnDefinitions.Add(column1);
                    panel2.SetValue(Grid.ColumnProperty, zIndex);
                    break;
            }
            ++zIndex;
            int num4 = grid1.Children.Add(gridSplitter);
            int num5 = grid1.Children.Add(panel2);
        }

        /// <summary>
        /// For Top and Bottom docking the panes sit side by side, so the header is rotated a
        /// quarter turn counterclockwise to run up the pane's left edge. Its text style is looked
        /// up by key in the application resources.
        /// </summary>
        private static UIElement CreateHeader(string caption, Dock childDockPanel)
        {
            DockPanel dockPanel1 = new DockPanel();
            dockPanel1.LastChildFill = false;
            DockPanel dockPanel2 = dockPanel1;
            TextBlock textBlock = new TextBlock();
            textBlock.Text = caption;
            textBlock.Style = (Style) Application.Current.Resources["SessionStateComboBox"];
            textBlock.Margin = new Thickness(5.0, -2.0, 5.0, 0.0);
            TextBlock element = textBlock;
            if (childDockPanel == Dock.Bottom || childDockPanel == Dock.Top)
                dockPanel2.LayoutTransform = new RotateTransform(-90.0);
            int num = dockPanel2.Children.Add(element);
            return dockPanel2;
        }
        /// <summary>
        /// Copies the new sizes of the two definitions on either side of the dragged splitter into
        /// the same indices of _sizeChildren, which relies on list indices matching grid
        /// definitions. A grid has columns only in Top and Bottom layouts, so the column count
        /// picks the axis. For a splitter in column 3 of five columns, slots 2 and 4 are updated
        /// and slot 3 keeps its placeholder.
        /// </summary>
        private void OnSplitterDragCompleted(object send, DragCompletedEventArgs e)
        {
            GridSplitter tag = (GridSplitter)e.Source;
            SplitViewStates splitterViewState = (SplitViewStates)tag.Tag;
            if (splitterViewState.Grid.ColumnDefinitions.Count > 0)
            {
                int index = (int)tag.GetValue(Grid.ColumnProperty);
                List<double> doubleList = _sizeChildren;
                int index1 = index + 1;
                ColumnDefinition columnDefinition = splitterViewState.Grid.ColumnDefinitions[index + 1];
                double width1 = columnDefinition.Width.Value;
                double total = width1;
                doubleList[index1] = total;
                List<double> doubleList1 = _sizeChildren;
                int index2 = index - 1;
                ColumnDefinition columnDefinition1 = splitterViewState.Grid.ColumnDefinitions[index - 1];
                double width2 = columnDefinition1.Width.Value;
                double total1 = width2;
                doubleList1[index2] = total1;
            }
            else
            {
                int index = (int)tag.GetValue(Grid.RowProperty);
                List<double> doubleList = _sizeChildren;
                int index1 = index + 1;
                RowDefinition rowDefinition = splitterViewState.Grid.RowDefinitions[index + 1];
                double height1 = rowDefinition.Height.Value;
                double total = height1;
                doubleList[index1] = total;
                List<double> doubleList1 = _sizeChildren;
                int index2 = index - 1;
                RowDefinition rowDefinition1 = splitterViewState.Grid.RowDefinitions[index - 1];
                double height2 = rowDefinition1.Height.Value;
                double total1 = height2;
                doubleList1[index2] = total1;
            }
        }

        /// <summary>
        /// Only IsFocused is forwarded. It is re-raised under this tab's name so that listeners on
        /// the tab see a child's focus change.
        /// </summary>
        private void OnChildPropertyChanged(object send, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, "IsFocused"))
                OnPropertyChanged("IsFocused");
        }

        /// <summary>
        /// Marks the tab selected and, when the control is visible and the selected child is a
        /// chart, makes that chart the manager's active view. Reading Control in the condition may
        /// build the visuals if they don't exist yet.
        /// </summary>
        public void Activate()
        {
            _isSelected = true;
            if (ChildViewList.Count() > _selectedIndex && Control.Visibility == Visibility.Visible && _selectedIndex >= 0)
            {
                ChartViewState chartViewState = ChildViewList[_selectedIndex] as ChartViewState;
                if (chartViewState != null)
                    chartViewState.ViewManager.ActiveChartView = chartViewState.View;
            }
        }

        /// <summary>
        /// Only clears the flag that IsFocused reads.
        /// </summary>
        public void Deactivate()
        {
            _isSelected = false;
        }

        public bool IsFocused
        {
            get { return _isSelected; }
        }

        #region GarsaVikElement

        /// <summary>
        /// Joins all child captions with ", ", so children A, B and C give "A, B, C". With no
        /// children the result is an empty string.
        /// </summary>
        public override string Caption
        {
            get
            {
                if (ChildViewList.Count() > 0)
                {
                    var returnString = "";

                    for (int i = 0; i < ChildViewList.Count() - 1; i++)
                    {
                        returnString = string.Concat(returnString, ChildViewList[i].Caption, ", ");
                    }
                    returnString = String.Concat(returnString, ChildViewList[(ChildViewList.Count() - 1)].Caption);

                    return returnString;
                }
                return "";
            }
        }

        /// <summary>
        /// Returns the selected child's name. This relies on _selectedIndex being in range whenever
        /// children exist, which Add and Remove maintain.
        /// </summary>
        public override string Name
        {
            get
            {
                if (ChildViewList.Count() > 0)
                {
                    return ChildViewList[_selectedIndex].Name;
                }
                return "";
            }
        }

        /// <summary>
        /// Builds the TabItemControl on first read and caches it. _control is assigned before
        /// BuildView runs because BuildView and the add below read Control again, which would
        /// otherwise re-enter the build path. This path does not resize _sizeChildren; it lays out
        /// whatever sizes are stored, such as ones restored by serialization.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;
              
                if (ViewModel == null)
                    ViewModel = new ViewModelTabItem { ViewDockPosition = this.ViewDockPosition };
                var tabItemControl = new TabItemControl();
                tabItemControl.DataContext = ViewModel;
                _control = tabItemControl;
                
                UIElement newControl = BuildView(DockLayout);
                if (newControl != null)
                {
                    int num = ((TabItemControl)Control)._gridMain.Children.Add(newControl);
                }
                // Subscribes to each child that raises change notifications, including children
                // added before the control existed.
                foreach (INotifyPropertyChanged propertyChanged in ChildViews.OfType<INotifyPropertyChanged>())
                    propertyChanged.PropertyChanged += OnChildPropertyChanged;

                // Repeats the chart step from Activate for a tab that was activated before its
                // visuals existed.
                if (_isSelected)
                {
                    if (ChildViewList.Count() > _selectedIndex && _selectedIndex >= 0)
                    {
                        ChartViewState chartViewState = ChildViewList[_selectedIndex] as ChartViewState;
                        if (chartViewState != null)
                            chartViewState.ViewManager.ActiveChartView = chartViewState.View;
                    }

                }
                return _control;
            }
        }

        /// <summary>
        /// _selectedIndex is set before base.Add, so it equals the new child's index; for example,
        /// it becomes 2 when two children already exist. Without a control, only the list,
        /// selection and subscription change, and the layout waits for the first Control read.
        /// </summary>
        public override void Add(IViewState viewState)
        {
            if (viewState == null)
                throw new ArgumentNullException("viewState");

            _selectedIndex = ChildViewList.Count();
            base.Add(viewState);
            INotifyPropertyChanged childViewState = viewState as INotifyPropertyChanged;
            if (childViewState != null)
                childViewState.PropertyChanged += OnChildPropertyChanged;
            if (_control != null)
            {
                RebuildLayout(true);
            }
        }

        /// <summary>
        /// Finds the child's index by reference before base.Remove changes the list, then drops
        /// that child's pane slot and one adjacent splitter slot from _sizeChildren.
        /// </summary>
        public override void Remove(IViewState viewState)
        {
            int removedIndex = -1;
            for (int i = 0; i < ChildViewList.Count(); i++)
            {
                if (ReferenceEquals(ChildViewList[i], viewState))
                {
                    removedIndex = i;
                    break;
                }
            }
            base.Remove(viewState);
            if (removedIndex >= 0 && _sizeChildren.Count() > 2 * removedIndex)
            {
                // A later child loses the splitter before it and its own pane, while the first
                // child loses its pane and the splitter after it. With [50, 1, 25, 1, 25],
                // removing child 1 drops slots 1 and 2 to leave [50, 1, 25], and removing child 0
                // leaves [25, 1, 25]. Math.Min stops at the list end, so [100] becomes empty when
                // child 0 is removed.
                int start = removedIndex > 0 ? 2 * removedIndex - 1 : 0;
                _sizeChildren.RemoveRange(start, Math.Min(2, _sizeChildren.Count() - start));
            }
            // Keeps the selection inside the shrunken list; with no children left it becomes -1.
            if (_selectedIndex >= ChildViewList.Count())
                _selectedIndex = ChildViewList.Count() - 1;
            
            
            // Unhooks the removed child so its events no longer reach this tab.
            INotifyPropertyChanged childViewState = viewState as INotifyPropertyChanged;
            if (childViewState != null)
                childViewState.PropertyChanged -= OnChildPropertyChanged;
        }

        /// <summary>
        /// Unhooks from every child before base disposal, so the children's events no longer hold a
        /// reference to this tab.
        /// </summary>
        protected override void OnDisposing()
        {
            foreach (IViewState childView in ChildViews)
            {
                var notifyPropertyChanged = childView as INotifyPropertyChanged;
                if (notifyPropertyChanged != null)
                {
                    notifyPropertyChanged.PropertyChanged -= OnChildPropertyChanged;
                }
            }
            base.OnDisposing();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [global::Client.Chart.NotifyPropertyChangedInvocatorAttribute]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to be invoked. CallerMemberName fills in the
            // calling member's name when no argument is given.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion GarsaVikElement
    }
}

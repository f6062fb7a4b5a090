// Stand-in for the DevExpress WPF controls: GridControl and its table view, on plain WPF controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.Native;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A data grid: ItemsSource gives the rows, Columns the columns, and View draws them.
    /// </summary>
    public partial class GridControl : SingleChildControl
    {
        public static readonly DependencyProperty ViewProperty =
            DependencyProperty.Register("View", typeof(DataViewBase), typeof(GridControl),
                new PropertyMetadata(null, (d, e) => ((GridControl)d).OnViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(GridControl),
                new PropertyMetadata(null, (d, e) => ((GridControl)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));

        public GridControl()
        {
            Columns = new GridColumnCollection();
            Columns.CollectionChanged += OnColumnsChanged;
        }

        public GridColumnCollection Columns { get; private set; }

        public DataViewBase View
        {
            get { return (DataViewBase)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get { return (View == null ? Columns.Cast<object>() : Columns.Cast<object>().Concat(new[] { View })).GetEnumerator(); }
        }

        /// <summary>
        /// Called after the rows have been rebuilt from ItemsSource.
        /// </summary>
        protected virtual void OnUpdateRowsCore()
        {
        }

        private void OnViewChanged(DataViewBase oldView, DataViewBase newView)
        {
            if (oldView != null)
                oldView.DataControl = null;
            Child = newView;
            if (newView != null)
                newView.DataControl = this;
            foreach (var column in Columns)
                column.View = newView;
            UpdateRows();
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (GridColumn column in e.OldItems)
                {
                    column.View = null;
                    RemoveLogicalChild(column);
                }
            }
            if (e.NewItems != null)
            {
                foreach (GridColumn column in e.NewItems)
                {
                    column.View = View;
                    AddLogicalChild(column);
                }
            }
            if (View != null)
                View.OnColumnsLayoutChanged();
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            var oldCollection = oldValue as INotifyCollectionChanged;
            if (oldCollection != null)
                CollectionChangedEventManager.RemoveHandler(oldCollection, OnItemsChanged);
            var newCollection = newValue as INotifyCollectionChanged;
            if (newCollection != null)
                CollectionChangedEventManager.AddHandler(newCollection, OnItemsChanged);
            UpdateRows();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateRows();
        }

        private void UpdateRows()
        {
            if (View == null)
                return;
            View.SetRows(GetShownRows());
            OnUpdateRowsCore();
        }
    }

    /// <summary>
    /// Draws the rows of a grid in a scroll viewer: DataPresenter holds the rows, one row per data
    /// item, one cell per shown column.
    /// </summary>
    public abstract partial class DataViewBase : SingleChildControl
    {
        private readonly ScrollViewer _scrollViewer;
        private readonly ItemsControl _rows;
        private RowData _focusedRow;

        protected DataViewBase()
        {
            _scrollViewer = new ScrollViewer
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };
            _rows = new ItemsControl { ItemTemplate = CreateRowTemplate() };
            _rows.PreviewMouseLeftButtonDown += OnRowsMouseDown;
            _scrollViewer.Content = new DataPresenter(_scrollViewer) { Content = _rows };
            Child = _scrollViewer;
        }

        public GridControl DataControl { get; internal set; }

        /// <summary>
        /// The presenter of the scroll viewer's content (a DataPresenter); null until the scroll
        /// viewer has its template.
        /// </summary>
        public FrameworkElement ScrollContentPresenter
        {
            get
            {
                return _scrollViewer.Template == null
                    ? null
                    : _scrollViewer.Template.FindName("PART_ScrollContentPresenter", _scrollViewer) as FrameworkElement;
            }
        }

        /// <summary>
        /// The shown columns, by VisibleIndex (columns without one keep their collection order).
        /// </summary>
        public IList<GridColumn> VisibleColumns
        {
            get
            {
                if (DataControl == null)
                    return new List<GridColumn>();
                var columns = DataControl.Columns;
                return columns.Where(c => c.Visible)
                    .OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex)
                    .ThenBy(c => columns.IndexOf(c))
                    .ToList();
            }
        }

        /// <summary>
        /// The row element that contains the given element, or null.
        /// </summary>
        public FrameworkElement GetRowElementByTreeElement(DependencyObject element)
        {
            return _rows.ContainerFromElement(element) as FrameworkElement;
        }

        internal void SetRows(IEnumerable items)
        {
            _focusedRow = null;
            _rows.ItemsSource = items == null ? null : items.Cast<object>().Select(item => new RowData(this, item)).ToList();
        }

        internal void OnColumnsLayoutChanged()
        {
            var rows = _rows.ItemsSource as IEnumerable<RowData>;
            if (rows == null)
                return;
            foreach (var row in rows)
                row.UpdateCellData();
        }

        private void OnRowsMouseDown(object sender, MouseButtonEventArgs e)
        {
            var container = GetRowElementByTreeElement((DependencyObject)e.OriginalSource);
            var row = container == null ? null : container.DataContext as RowData;
            if (row == null || row == _focusedRow)
                return;
            if (_focusedRow != null)
                _focusedRow.IsFocused = false;
            _focusedRow = row;
            row.IsFocused = true;
        }

        /// <summary>
        /// A row is a horizontal line of cells; a cell shows its column's CellTemplate, or the
        /// value's text when the column has none.
        /// </summary>
        private static DataTemplate CreateRowTemplate()
        {
            var cell = new FrameworkElementFactory(typeof(ContentControl));
            cell.SetBinding(ContentControl.ContentProperty, new Binding());
            cell.SetBinding(ContentControl.ContentTemplateProperty, new Binding("Column.CellTemplate"));
            cell.SetBinding(WidthProperty, new Binding("Column.ActualDataWidth"));

            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            var cells = new FrameworkElementFactory(typeof(ItemsControl));
            cells.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CellData"));
            cells.SetValue(ItemsControl.ItemsPanelProperty, new ItemsPanelTemplate(panel));
            cells.SetValue(ItemsControl.ItemTemplateProperty, new DataTemplate { VisualTree = cell });

            return new DataTemplate { VisualTree = cells };
        }
    }

    public partial class TableView : DataViewBase
    {
    }
}

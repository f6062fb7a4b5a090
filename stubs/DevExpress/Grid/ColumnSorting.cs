// Stand-in for the DevExpress WPF controls: what a column adds for sorting and grouping (its sort
// order, group index, sort mode and header), columns by field name, and the header and row
// elements of a table view.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.XtraGrid;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class ColumnBase
    {
        public static readonly DependencyProperty SortOrderProperty =
            DependencyProperty.Register("SortOrder", typeof(ColumnSortOrder), typeof(ColumnBase),
                new PropertyMetadata(ColumnSortOrder.None, (d, e) => ((ColumnBase)d).OnSortChanged()));

        public static readonly DependencyProperty GroupIndexProperty =
            DependencyProperty.Register("GroupIndex", typeof(int), typeof(ColumnBase),
                new PropertyMetadata(-1, (d, e) => ((ColumnBase)d).OnSortChanged()));

        public static readonly DependencyProperty SortModeProperty =
            DependencyProperty.Register("SortMode", typeof(ColumnSortMode), typeof(ColumnBase),
                new PropertyMetadata(ColumnSortMode.Default));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(ColumnBase), new PropertyMetadata(null));

        public ColumnSortOrder SortOrder
        {
            get { return (ColumnSortOrder)GetValue(SortOrderProperty); }
            set { SetValue(SortOrderProperty, value); }
        }

        /// <summary>
        /// The column's grouping level, or -1 when the rows are not grouped by it.
        /// </summary>
        public int GroupIndex
        {
            get { return (int)GetValue(GroupIndexProperty); }
            set { SetValue(GroupIndexProperty, value); }
        }

        public ColumnSortMode SortMode
        {
            get { return (ColumnSortMode)GetValue(SortModeProperty); }
            set { SetValue(SortModeProperty, value); }
        }

        /// <summary>
        /// The header's content; the header shows FieldName when it is null.
        /// </summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        private void OnSortChanged()
        {
            var grid = View == null ? null : View.DataControl;
            if (grid != null)
                grid.OnColumnSortChanged(this);
        }
    }

    public partial class GridColumnCollection
    {
        /// <summary>
        /// The column with the given field name, or null.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(column => column.FieldName == fieldName); }
        }
    }

    /// <summary>
    /// The header of one column: it shows the column's Header (or its FieldName), sorts the grid by
    /// the column when clicked, and its right edge thumb resizes the column.
    /// </summary>
    public class GridColumnHeader : ContentControl
    {
        public GridColumnHeader(GridColumn column)
        {
            Column = column;
            SetBinding(WidthProperty, new System.Windows.Data.Binding("ActualDataWidth") { Source = column });
            var text = new ContentPresenter { Margin = new Thickness(3, 1, 3, 1) };
            text.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding("Header")
            {
                Source = column,
                TargetNullValue = column.FieldName
            });
            var thumb = new GridThumb(column);
            DockPanel.SetDock(thumb, Dock.Right);
            var panel = new DockPanel();
            panel.Children.Add(thumb);
            panel.Children.Add(text);
            Content = panel;
        }

        public GridColumn Column { get; private set; }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            var grid = Column.View == null ? null : Column.View.DataControl;
            if (grid != null && Core.Native.LayoutHelper.FindParentObject<GridThumb>(e.OriginalSource as DependencyObject) == null)
                grid.SortByColumn(Column);
        }
    }

    /// <summary>
    /// The grip at a column header's right edge: dragging it changes the column's width.
    /// </summary>
    public class GridThumb : System.Windows.Controls.Primitives.Thumb
    {
        private readonly GridColumn _column;

        public GridThumb(GridColumn column)
        {
            _column = column;
            Width = 4;
            Cursor = Cursors.SizeWE;
            Template = new ControlTemplate(typeof(GridThumb))
            {
                VisualTree = new FrameworkElementFactory(typeof(Border))
            };
            Template.VisualTree.SetValue(Border.BackgroundProperty, System.Windows.Media.Brushes.Transparent);
            DragDelta += (sender, e) => _column.Width = Math.Max(10, _column.Width + e.HorizontalChange);
        }
    }

    /// <summary>
    /// The element of one row of a table view; its content is the row's GridRowContent.
    /// </summary>
    public class GridRow : ContentControl
    {
    }

    /// <summary>
    /// The element of one row of a table view; the view's RowStyle applies to it.
    /// </summary>
    public class GridRowContent : ContentControl
    {
    }
}

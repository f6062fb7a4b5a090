// Stand-in for the DevExpress WPF controls: what a table view adds to drawing the rows: the column
// headers, the focused row by handle and its change event, the row style, the row under the mouse,
// best fit of column widths and the row double-click event.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Data;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataViewBase
    {
        public static readonly DependencyProperty RowStyleProperty =
            DependencyProperty.Register("RowStyle", typeof(Style), typeof(DataViewBase),
                new PropertyMetadata(null, (d, e) => ((DataViewBase)d).OnRowStyleChanged()));

        private StackPanel _headers;
        private GridColumnCollection _headerColumns;

        static DataViewBase()
        {
            // After the rows' own handler has moved the focus, the grid's current item follows.
            EventManager.RegisterClassHandler(typeof(DataViewBase), MouseLeftButtonDownEvent,
                new MouseButtonEventHandler((sender, e) => ((DataViewBase)sender).OnMouseFocusedRow()), true);
        }

        public event FocusedRowHandleChangedEventHandler FocusedRowHandleChanged;

        /// <summary>
        /// The style of each row's GridRowContent.
        /// </summary>
        public Style RowStyle
        {
            get { return (Style)GetValue(RowStyleProperty); }
            set { SetValue(RowStyleProperty, value); }
        }

        /// <summary>
        /// The handle of the row of the grid's current item, or -1.
        /// </summary>
        public int FocusedRowHandle
        {
            get { return DataControl == null ? -1 : DataControl.GetRowHandle(DataControl.CurrentItem); }
            set
            {
                if (DataControl != null)
                    DataControl.CurrentItem = DataControl.GetRow(value);
            }
        }

        /// <summary>
        /// The handle of the row the mouse event happened over, or -1.
        /// </summary>
        public int GetRowHandleByMouseEventArgs(MouseEventArgs e)
        {
            var element = e.OriginalSource as DependencyObject;
            var container = element == null ? null : GetRowElementByTreeElement(element);
            var row = container == null ? null : container.DataContext as RowData;
            return row == null || DataControl == null ? -1 : DataControl.GetRowHandle(row.Row);
        }

        /// <summary>
        /// Sets the column as wide as its widest text among the header and the shown rows.
        /// </summary>
        public void BestFitColumn(GridColumn column)
        {
            if (DataControl == null)
                return;
            var texts = new List<string> { Convert.ToString(column.Header ?? column.FieldName) };
            for (int handle = 0; handle < DataControl.RowCount; handle++)
                texts.Add(Convert.ToString(RowValues.Get(DataControl.GetRow(handle), column.FieldName)));
            var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            column.Width = texts.Max(text => new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection,
                typeface, FontSize, Brushes.Black).WidthIncludingTrailingWhitespace) + 10;
        }

        public void BestFitColumns()
        {
            if (DataControl == null)
                return;
            foreach (var column in DataControl.Columns.Where(c => c.Visible))
                BestFitColumn(column);
        }

        internal void OnFocusedRowChanged(int oldRowHandle, int rowHandle)
        {
            var rows = _rows.ItemsSource as IEnumerable<RowData>;
            if (rows != null)
            {
                foreach (var row in rows)
                    row.IsFocused = DataControl != null && Equals(row.Row, DataControl.CurrentItem);
            }
            var handler = FocusedRowHandleChanged;
            if (handler != null && oldRowHandle != rowHandle)
                handler(this, new FocusedRowHandleChangedEventArgs(oldRowHandle, rowHandle));
        }

        /// <summary>
        /// Puts a header for each of the columns above the rows and the rows into GridRow elements,
        /// once.
        /// </summary>
        internal void ShowHeaders(GridColumnCollection columns)
        {
            if (_headers == null)
            {
                _headers = new StackPanel { Orientation = Orientation.Horizontal };
                var presenter = (ContentControl)_scrollViewer.Content;
                var rows = (FrameworkElement)presenter.Content;
                presenter.Content = null;
                var panel = new DockPanel();
                DockPanel.SetDock(_headers, Dock.Top);
                panel.Children.Add(_headers);
                panel.Children.Add(rows);
                presenter.Content = panel;
                OnRowStyleChanged();
            }
            if (_headerColumns == columns)
                return;
            if (_headerColumns != null)
                _headerColumns.CollectionChanged -= OnHeaderColumnsChanged;
            _headerColumns = columns;
            _headerColumns.CollectionChanged += OnHeaderColumnsChanged;
            OnHeaderColumnsChanged(columns, null);
        }

        private void OnHeaderColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _headers.Children.Clear();
            foreach (var column in _headerColumns)
                _headers.Children.Add(new GridColumnHeader(column));
        }

        private void OnMouseFocusedRow()
        {
            if (_focusedRow != null && DataControl != null)
                DataControl.CurrentItem = _focusedRow.Row;
        }

        /// <summary>
        /// Each row is a GridRow holding a GridRowContent, which takes RowStyle, holding the cells.
        /// </summary>
        private void OnRowStyleChanged()
        {
            var content = new FrameworkElementFactory(typeof(GridRowContent));
            content.SetBinding(ContentControl.ContentProperty, new Binding());
            content.SetValue(ContentControl.ContentTemplateProperty, CreateRowTemplate());
            content.SetValue(StyleProperty, RowStyle);
            var row = new FrameworkElementFactory(typeof(GridRow));
            row.SetBinding(ContentControl.ContentProperty, new Binding());
            row.SetValue(ContentControl.ContentTemplateProperty, new DataTemplate { VisualTree = content });
            _rows.ItemTemplate = new DataTemplate { VisualTree = row };
        }
    }

    public partial class TableView
    {
        static TableView()
        {
            EventManager.RegisterClassHandler(typeof(TableView), MouseDownEvent,
                new MouseButtonEventHandler((sender, e) => ((TableView)sender).OnMouseDownRow(e)), true);
        }

        public event RowDoubleClickEventHandler RowDoubleClick;

        public GridControl Grid
        {
            get { return DataControl; }
        }

        private void OnMouseDownRow(MouseButtonEventArgs e)
        {
            var handler = RowDoubleClick;
            if (e.ClickCount == 2 && handler != null)
                handler(this, new RowDoubleClickEventArgs(new TableViewHitInfo(GetRowHandleByMouseEventArgs(e)), e.ChangedButton));
        }
    }
}

/*
 * Presents one editable cell of a DevExpress grid row inside the StackPanel that holds that row's
 * cells, and lays out merged cells when the view's MergeCells mode is ColumnSpan. The constructor
 * wraps the cell in a CellData content object and binds template, width and Visible to the column,
 * and row and focus state to the row data. On Loaded, or when Visible changes, UpdateGridPanels
 * reads the value's ColumnSpan, collapses the following cells it covers and widens this cell by
 * their widths. Width changes run backwards through the panel so earlier cells recompute their
 * span widths, and the last cell decides which cell is the last visible one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Models;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    public sealed class GridCellContentPresenter : ContentControl
    {
        public static readonly DependencyProperty IsFocusedRowProperty;
        public static readonly DependencyProperty IsLastVisibleProperty;
        public static readonly DependencyProperty IndexInRowProperty;
        public static readonly DependencyProperty VisibleProperty;
        /// <summary>
        /// Registered on this class under the name Width and bound to the column's Width; it is
        /// distinct from the inherited layout Width, which UpdateWidth sets whenever this value
        /// changes.
        /// </summary>
        public static readonly DependencyProperty WidthProperty;
        internal readonly EditGridCellData Data;
        private readonly DxTableView _view;
        private readonly StackPanel _rowPanel;
        private readonly DxGridControl _grid;
        private readonly CellData _cell;
        /// <summary>
        /// Span last used to compute the width; -1 means no width has been computed yet, so the
        /// first merge pass always calls UpdateWidth.
        /// </summary>
        private int _dataColumnSpan = -1;
        /// <summary>
        /// Span read in the latest merge pass; 0 when the value is not an IMergeableCellValue.
        /// </summary>
        private int _columnSpan;
        private string _fieldName;

        static GridCellContentPresenter()
        {
            IsFocusedRowProperty = DependencyProperty.Register("IsFocusedRow", typeof(bool), typeof(GridCellContentPresenter), new PropertyMetadata(false, null));
            IsLastVisibleProperty = DependencyProperty.Register("IsLastVisible", typeof(bool), typeof(GridCellContentPresenter), new PropertyMetadata(false, null));
            IndexInRowProperty = DependencyProperty.Register("IndexInRow", typeof(int), typeof(GridCellContentPresenter), new PropertyMetadata(0, null));
            VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(GridCellContentPresenter), new PropertyMetadata(true, VisiblePropertyChangedCallback));
            WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(GridCellContentPresenter), new PropertyMetadata(0.0, WidthPropertyChangedCallback));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridCellContentPresenter), new FrameworkPropertyMetadata(typeof(GridCellContentPresenter)));
        }

        public GridCellContentPresenter(EditGridCellData data, StackPanel rowPanel)
        {
            Data = data;
            // Without a column the constructor stops here, leaving view, panel, grid and cell data
            // null, and no bindings or Loaded handler are set up.
            if (Data.Column == null)
                return;
            _view = Data.View as DxTableView;
            if (_view == null)
                throw new Exception("View不能为空.");
            _rowPanel = rowPanel;
            _grid = _view.DataControl as DxGridControl;
            if (_grid == null)
                throw new Exception("Grid不能为空.");
            _cell = new CellData(this);
            Content = _cell;
            // Sets the inherited layout width to the column's rendered width before the bindings
            // take over.
            Width = Data.Column.ActualWidth;
            // The merge pass is deferred to Loaded; while the presenter is not in the row panel
            // its index there is -1 and span handling is skipped.
            Loaded += (sender, args) => FormatterGridCells();
            InitBindings();
        }

        private int VisibleIndexInRow
        {
            // Position among all the panel's children, collapsed ones included; -1 when this
            // presenter is not in the panel.
            get { return _rowPanel.Children.IndexOf(this); }
        }

        internal string FieldName
        {
            get
            {
                if (_fieldName != null)
                {
                    return _fieldName;
                }
                _fieldName = Data.Column.FieldName;
                // When the column has a Tag, only the first 12 characters of its field name are
                // kept, and the result is cached for later calls.
                if (Data.Column.Tag != null)
                {
                    _fieldName = _fieldName.Substring(0, 12);
                }
                return _fieldName;
            }
        }

        public object EditValue
        {
            get
            {
                return _cell.EditValue;
            }
        }

        public bool IsFocusedRow
        {
            get { return (bool)GetValue(IsFocusedRowProperty); }
            set { SetValue(IsFocusedRowProperty, value); }
        }

        public bool IsLastVisible
        {
            get { return (bool)GetValue(IsLastVisibleProperty); }
            set { SetValue(IsLastVisibleProperty, value); }
        }

        public int IndexInRow
        {
            get { return (int)GetValue(IndexInRowProperty); }
            private set { SetValue(IndexInRowProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        /// <summary>
        /// All bindings are OneWay; Width and Visible reach change callbacks that rerun layout, and
        /// the Row binding targets the CellData wrapper rather than this presenter.
        /// </summary>
        private void InitBindings()
        {
            Binding templateBind = new Binding();
            templateBind.Path = new PropertyPath("EditorTemplate");
            templateBind.Source = Data.Column;
            templateBind.Mode = BindingMode.OneWay;
            templateBind.ValidatesOnExceptions = true;
            SetBinding(ContentTemplateProperty, templateBind);

            Binding widthBind = new Binding();
            widthBind.Path = new PropertyPath("Width");
            widthBind.Source = Data.Column;
            widthBind.Mode = BindingMode.OneWay;
            widthBind.ValidatesOnExceptions = true;
            SetBinding(WidthProperty, widthBind);

            Binding visibleBind = new Binding();
            visibleBind.Path = new PropertyPath("Visible");
            visibleBind.Source = Data.Column;
            visibleBind.Mode = BindingMode.OneWay;
            visibleBind.ValidatesOnExceptions = true;
            SetBinding(VisibleProperty, visibleBind);

            Binding rowBind = new Binding();
            rowBind.Path = new PropertyPath("Row");
            rowBind.Source = Data.RowData;
            rowBind.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(_cell, CellData.RowProperty, rowBind);

            Binding focusedBind = new Binding();
            focusedBind.Path = new PropertyPath("IsFocusedRow");
            focusedBind.Source = Data.RowData;
            focusedBind.Mode = BindingMode.OneWay;
            SetBinding(IsFocusedRowProperty, focusedBind);
        }

        private static double GetSpanWidth(GridCellContentPresenter cell)
        {
            double spanWidth = 0;
            // Adds the rendered widths of the visible columns that follow this one in the grid's
            // source column order, span minus one of them. For a column at source index 2 with
            // span 3, columns 3 and 4 are added; a span of 0 or 1 adds nothing.
            if (cell._columnSpan > 0)
            {
                int index = cell._grid.SourceColumns.IndexOf((GridColumn)cell.Data.Column);
                for (int i = 0; i < cell._columnSpan - 1; i++)
                {
                    DevExpress.Xpf.Grid.GridColumn col = cell._grid.SourceColumns[(index + i + 1)];
                    if (col.Visible)
                    {
                        spanWidth += col.ActualWidth;
                    }
                }
            }
            return spanWidth;
        }

        private void UpdateWidth(double dataWidth)
        {
            _rowPanel.BeginInit();
            // A hidden column contributes no width of its own, so a hidden cell that starts a
            // merge is only as wide as the columns it covers.
            if (Visible == false)
            {
                dataWidth = 0;
            }
            Width = dataWidth + GetSpanWidth(this);
            if (_rowPanel.Children.Count != 0)
            {
                // Refreshes the preceding cell, which refreshes its own predecessor in turn, so
                // every earlier cell recomputes and one whose span covers this column picks up the
                // new width.
                if (VisibleIndexInRow > 0)
                {
                    GridCellContentPresenter prev = (GridCellContentPresenter)_rowPanel.Children[VisibleIndexInRow - 1];
                    prev.UpdateWidth(prev.Data.Column.ActualWidth);
                }
            }
            _rowPanel.EndInit();
        }

        private void RefreshView()
        {
            FormatterGridCells();
        }

        private void UpdateGridPanels()
        {
            _rowPanel.BeginInit();
            IMergeableCellValue cellValue = EditValue as IMergeableCellValue;
            // A cell whose column is hidden still shows when its value spans more than one column,
            // so a merge can start from a hidden column. When Visible is true the current
            // Visibility is kept, so a cell already collapsed by an earlier cell's span skips the
            // pass below.
            if (Visible == false)
            {
                if (cellValue != null)
                {
                    if (cellValue.ColumnSpan > 1)
                        Visibility = Visibility.Visible;
                    else
                        Visibility = Visibility.Collapsed;
                }
                else
                {
                    Visibility = Visibility.Collapsed;
                }
            }
            int visibleIndex = VisibleIndexInRow;
            if (Visibility == Visibility.Visible && visibleIndex != -1)
            {
                _columnSpan = cellValue != null ? cellValue.ColumnSpan : 0;
                // Source column index of this cell; following cells are compared by their source
                // index, not their panel position.
                int range = _grid.SourceColumns.IndexOf((GridColumn)Data.Column);
                for (int i = visibleIndex; i < _rowPanel.Children.Count - 1; i++)
                {
                    GridCellContentPresenter next = (GridCellContentPresenter)_rowPanel.Children[(i + 1)];
                    int nextIndex = _grid.SourceColumns.IndexOf((GridColumn)next.Data.Column);
                    // Collapses following cells whose column falls inside the span and shows the
                    // rest, except a hidden column's cell whose value spans no more than one
                    // column. For column 2 with span 3, columns 3 and 4 collapse and 5 onward show.
                    // A span of 0 or 1 collapses none.
                    if (_columnSpan > 0 && nextIndex < (range + _columnSpan))
                    {
                        next.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        IMergeableCellValue nextValue = next.EditValue as IMergeableCellValue;
                        next.Visibility = next.Visible || (nextValue != null && nextValue.ColumnSpan > 1) ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
                // Width is recomputed only when the span differs from the one last applied, for
                // example going from 1 to 3.
                if (_dataColumnSpan != _columnSpan)
                {
                    UpdateWidth(Data.Column.ActualWidth);
                    _dataColumnSpan = _columnSpan;
                }
            }
            UpdateIsLastVisible();
            _rowPanel.EndInit();
        }

        private void UpdateIsLastVisible()
        {
            IndexInRow = VisibleIndexInRow;
            // Only the cell at the position of the view's last column rescans the row, so the scan
            // runs once per row rather than once per cell.
            if (VisibleIndexInRow != _view.Columns.Count - 1)
                return;
            bool lastVisibleFounded = false;
            // Walks from the right end, clearing the flag on every cell and setting it on the
            // first shown cell met; with cells shown, collapsed, collapsed, the first one is
            // marked.
            for (int i = _rowPanel.Children.Count - 1; i >= 0; i--)
            {
                GridCellContentPresenter cell = (GridCellContentPresenter)_rowPanel.Children[i];
                cell.IsLastVisible = false;
                if (!lastVisibleFounded && cell.Visibility == Visibility.Visible)
                {
                    cell.IsLastVisible = true;
                    lastVisibleFounded = true;
                }
            }
        }

        private void UpdateAllPanelsStates()
        {
            // Applies the new Visible value directly; the merge pass that follows can show a
            // hidden cell again when it starts a span.
            Visibility = Visible ? Visibility.Visible : Visibility.Collapsed;

            // Flags are cleared on all cells before the panel's last cell recomputes which one is
            // the last visible.
            foreach (GridCellContentPresenter item in _rowPanel.Children)
            {
                item.IsLastVisible = false;
            }
            RefreshView();
            if (_rowPanel.Children.Count > 0)
                ((GridCellContentPresenter)_rowPanel.Children[_rowPanel.Children.Count - 1]).UpdateIsLastVisible();
        }

        internal void ReInitGridCell()
        {
            RefreshView();
            ReInitCellData();
        }

        private void ReInitCellData()
        {
            // Content is cleared and set back rather than assigned the same CellData again,
            // because assigning an equal value raises no change; this way the presenter sees a
            // content change for the same object.
            BeginInit();
            Content = null;
            Content = _cell;
            EndInit();
        }

        private static void WidthPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            GridCellContentPresenter cell = (GridCellContentPresenter)sender;
            cell.UpdateWidth((double)e.NewValue);
        }

        private void FormatterGridCells()
        {
            // Does nothing for a presenter built without a column, or when the view does not merge
            // cells by column span.
            if (_view == null)
                return;
            MergeCellsMode mode = _view.MergeCells;
            if (mode != MergeCellsMode.ColumnSpan)
                return;
            UpdateGridPanels();
        }

        private static void VisiblePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            GridCellContentPresenter cell = (GridCellContentPresenter)sender;
            // Any change of Visible refreshes the whole row: visibility, merge layout and
            // last-visible flags.
            cell.UpdateAllPanelsStates();
        }
    }
}

/*
 * Presents one grid cell inside a per-row StackPanel, hosting a CellData object as its content and
 * binding its template, width and visibility to the cell's column and its row and focus state to
 * the row data. When the table view merges cells by column span, a cell whose value implements
 * IMergeableCellValue widens itself over the following source columns and collapses the sibling
 * cells it covers. Width changes cascade from a cell to the sibling before it, because that
 * sibling's span width reads the widths of later columns. The panel's child order is taken as the
 * column order, and the cell in the last visible-column slot decides which cell carries the
 * last-visible flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using SendReport.Controls;

namespace SendReport
{
    public sealed class GridCellContentPresenter : ContentControl
    {
        #region Static constructors

        /// <summary>
        /// Registers the dependency properties; only Visible and Width have change callbacks, and
        /// those callbacks drive the span and width logic.
        /// </summary>
        static GridCellContentPresenter()
        {
            IsFocusedRowProperty = DependencyProperty.Register("IsFocusedRow", typeof (bool), typeof (GridCellContentPresenter),
                new PropertyMetadata(false));
            IsLastVisibleProperty = DependencyProperty.Register("IsLastVisible", typeof (bool), typeof (GridCellContentPresenter),
                new PropertyMetadata(false));
            IndexInRowProperty = DependencyProperty.Register("IndexInRow", typeof (int), typeof (GridCellContentPresenter),
                new PropertyMetadata(0));
            VisibleProperty = DependencyProperty.Register("Visible", typeof (bool), typeof (GridCellContentPresenter),
                new PropertyMetadata(true, VisiblePropertyChangedCallback));
            WidthProperty = DependencyProperty.Register("Width", typeof (double), typeof (GridCellContentPresenter),
                new FrameworkPropertyMetadata(0d, WidthPropertyChangedCallback));

            // Makes WPF look up the default style keyed by this type instead of the ContentControl
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (GridCellContentPresenter), new FrameworkPropertyMetadata(
                typeof (GridCellContentPresenter)));
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Sums the ActualDataWidth of the next span-1 source columns that are visible; a span of 0
        /// or 1 adds nothing. Example: span 3 at source index 2, column 3 visible at 50 and column
        /// 4 hidden, gives 50.
        /// </summary>
        private static double GetSpanWidth(GridCellContentPresenter cell)
        {
            double additionalWidth = 0;
            if (cell._columnSpan > 0)
            {
                // Positions are taken in SourceColumns order, not visible order, so hidden columns
                // still occupy an index.
                int index = cell._grid.SourceColumns.IndexOf((GridColumn)((GridCellData)cell.EditGridCellData).Column);
                for (int i = 0; i < cell._columnSpan - 1; i++)
                {
                    ColumnBase c = cell._grid.SourceColumns[index + i + 1];
                    if (c.Visible)
                        additionalWidth += c.ActualDataWidth;
                }
            }
            return additionalWidth;
        }

        #endregion

        #region Fields

        internal readonly EditGridCellData EditGridCellData;

        private readonly DxTableView _view;
        private readonly StackPanel _rowPanel;
        private readonly DxGridControl _grid;
        private readonly CellData _cellData;
        /// <summary>
        /// Starts at -1 so the first computed span, even 0, differs and triggers one width update.
        /// </summary>
        private int _savedColumnSpan = -1;
        /// <summary>
        /// Set by UpdateCellWithinColumnSpan and read by GetSpanWidth; 0 means the value is not
        /// mergeable.
        /// </summary>
        private int _columnSpan;
        private string _fieldName;

        #endregion

        #region Dependency properties

        public static readonly DependencyProperty IsFocusedRowProperty;

        public static readonly DependencyProperty IsLastVisibleProperty;
        
        public static readonly DependencyProperty IndexInRowProperty;

        public static readonly DependencyProperty VisibleProperty;

        public static readonly DependencyProperty WidthProperty;

        #endregion

        #region Properties

        /// <summary>
        /// Position among the panel's children, or -1 before the cell is added; IndexOf scans the
        /// children on each read.
        /// </summary>
        private int VisibleIndexInRow
        {
            get
            {
                return _rowPanel.Children.IndexOf(this);
            }
        }

        /// <summary>
        /// Cached after the first read; when the column has a Binding the first 12 characters are
        /// dropped, so the name must then be at least that long or Remove throws.
        /// </summary>
        internal string FieldName
        {
            get
            {
                if (_fieldName != null)
                    return _fieldName;
                _fieldName = EditGridCellData.Column.FieldName;
                if (EditGridCellData.Column.Binding != null)
                    _fieldName = _fieldName.Remove(0, 12);
                return _fieldName;
            }
        }

        /// <summary>
        /// The value whose IMergeableCellValue.ColumnSpan decides how many columns this cell
        /// covers.
        /// </summary>
        public object EditValue
        {
            get { return _cellData.EditValue; }
        }

        #endregion

        #region Dependency properties

        public bool IsFocusedRow
        {
            get { return (bool) GetValue(IsFocusedRowProperty); }
            set { SetValue(IsFocusedRowProperty, value); }
        }

        public bool IsLastVisible
        {
            get { return (bool) GetValue(IsLastVisibleProperty); }
            set { SetValue(IsLastVisibleProperty, value); }
        }

        public int IndexInRow
        {
            get { return (int)GetValue(IndexInRowProperty); }
            private set { SetValue(IndexInRowProperty, value); }
        }

        public bool Visible
        {
            get { return (bool) GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A null column returns early and leaves every other field null; CellDataChanged checks
        /// _view for that case. A view that is not a DxTableView, or whose parent is not a
        /// DxGridControl, throws.
        /// </summary>
        public GridCellContentPresenter(EditGridCellData data, StackPanel rowPanel)
        {
            EditGridCellData = data;
            if (EditGridCellData.Column == null)
                return;
            _view = EditGridCellData.View as DxTableView;
            if (_view == null) throw new Exception("Can't get parent table view of cell");
            _rowPanel = rowPanel;
            _grid = _view.Parent as DxGridControl;
            if (_grid == null)
                throw new Exception("Can't get parent grid control of cell");
            _cellData = new CellData(this);
            Content = _cellData;
            // Sets the inherited layout Width directly, since this class declares no Width
            // property of its own, so no change callback runs here.
            Width = EditGridCellData.Column.ActualDataWidth;
            // Span logic runs on load, once the cell is in the panel and VisibleIndexInRow is no
            // longer -1.
            Loaded += (sender, args) => CellDataChanged();
            InitializeBindings();
        }

        /// <summary>
        /// The template, width and visibility follow the column, while the row and focus follow the
        /// row data.
        /// </summary>
        private void InitializeBindings()
        {
            var contentBinding = new Binding
                                 {
                                     Path = new PropertyPath("CellTemplate"),
                                     Source = EditGridCellData.Column,
                                     Mode = BindingMode.OneWay,
                                     NotifyOnSourceUpdated = true
                                 };
            SetBinding(ContentTemplateProperty, contentBinding);

            var w = new Binding
                    {
                        Path = new PropertyPath("ActualDataWidth"),
                        Source = EditGridCellData.Column,
                        Mode = BindingMode.OneWay,
                        NotifyOnSourceUpdated = true
                    };
            // WidthProperty here is this class's registered property, which hides
            // FrameworkElement.WidthProperty, so column width changes reach
            // WidthPropertyChangedCallback instead of setting the layout width directly.
            SetBinding(WidthProperty, w);

            var visibleBinding = new Binding
                                 {
                                     Path = new PropertyPath("Visible"),
                                     Source = EditGridCellData.Column,
                                     Mode = BindingMode.OneWay,
                                     NotifyOnSourceUpdated = true
                                 };
            SetBinding(VisibleProperty, visibleBinding);

            var rowBinding = new Binding
                             {
                                 Path = new PropertyPath("Row"),
                                 Source = EditGridCellData.RowData,
                                 Mode = BindingMode.OneWay
                             };
            // Targets the CellData content, not this presenter, so the row reaches the content's
            // own bindings.
            BindingOperations.SetBinding(_cellData, CellData.RowProperty, rowBinding);

            var isFocusedRowBinding = new Binding
                                      {
                                          Path = new PropertyPath("IsFocused"),
                                          Source = EditGridCellData.RowData,
                                          Mode = BindingMode.OneWay
                                      };
            SetBinding(IsFocusedRowProperty, isFocusedRowBinding);
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// A cell whose column is hidden keeps only its span width; e.g. hidden column, span 3,
        /// next columns visible at 40 and 60, gives width 100.
        /// </summary>
        private void UpdateWidth(double width)
        {
            _rowPanel.BeginInit();
            if(!Visible)
                width = 0;
            // Assigns the layout width, so this does not re-enter the width callback.
            Width = width + GetSpanWidth(this);
            // The previous sibling is recomputed because its span width may include this column;
            // the call chains leftwards until index 0.
            if (_rowPanel.Children.Count != 0 && VisibleIndexInRow > 0)
            {
                var prevCell = (GridCellContentPresenter)_rowPanel.Children[VisibleIndexInRow - 1];
                prevCell.UpdateWidth(prevCell.EditGridCellData.Column.ActualDataWidth);
            }
            _rowPanel.EndInit();
        }

        private void UpdateRow()
        {
            CellDataChanged();
        }

        /// <summary>
        /// A cell in a hidden column is shown only when its value spans more than one column;
        /// visible-column cells keep their current Visibility here.
        /// </summary>
        private void UpdateCellWithinColumnSpan()
        {
            _rowPanel.BeginInit();
            var i = EditValue as IMergeableCellValue;
            if (!Visible)
            {
                if (i != null && i.ColumnSpan > 1)
                    Visibility = Visibility.Visible;
                else
                    Visibility = Visibility.Collapsed;
            }
            int index = VisibleIndexInRow;
            // Cells that are collapsed or not yet in the panel skip the span pass but still
            // refresh the last-visible flag.
            if (Visibility == Visibility.Visible && index != -1)
            {
                _columnSpan = i != null ? i.ColumnSpan : 0;
                int currentIndex = _grid.SourceColumns.IndexOf((GridColumn)EditGridCellData.Column);
                // Walks every later sibling, also past the span, so cells once covered are shown
                // again when the span shrinks.
                for (int k = index; k < _rowPanel.Children.Count - 1; k++)
                {
                    var cell = (GridCellContentPresenter)_rowPanel.Children[k + 1];
                    int visibleIndex = _grid.SourceColumns.IndexOf((GridColumn)cell.EditGridCellData.Column);
                    // Cells whose column index falls inside [current, current + span) are hidden;
                    // the others are shown again unless their column is hidden and their value
                    // spans no more than one column. A span of 0 or 1 hides none.
                    if (_columnSpan > 0 && visibleIndex < currentIndex + _columnSpan)
                        cell.Visibility = Visibility.Collapsed;
                    else
                    {
                        var m = cell.EditValue as IMergeableCellValue;
                        cell.Visibility = cell.Visible || (m != null && m.ColumnSpan > 1) ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
                // Width cascades only when the span changed, which avoids re-walking the previous
                // siblings on every row refresh.
                if (_savedColumnSpan != _columnSpan)
                {
                    UpdateWidth(EditGridCellData.Column.ActualDataWidth);
                    _savedColumnSpan = _columnSpan;
                }
            }
            UpdateLastVisibleIndex();
            _rowPanel.EndInit();
        }

        /// <summary>
        /// Every cell refreshes IndexInRow, but only the cell in the last visible-column slot
        /// rescans the row.
        /// </summary>
        private void UpdateLastVisibleIndex()
        {
            IndexInRow = VisibleIndexInRow;
            if (VisibleIndexInRow != _view.VisibleColumns.Count - 1)
                return;
            bool flag = false;
            // Scanning from the end, each flag is cleared and the first Visible cell gets it; e.g.
            // four cells with the last two collapsed flag index 1.
            for (int i = _rowPanel.Children.Count - 1; i >= 0; i--)
            {
                var cell = (GridCellContentPresenter)_rowPanel.Children[i];
                cell.IsLastVisible = false;
                if (flag) continue;
                if (cell.Visibility != Visibility.Visible) continue;
                cell.IsLastVisible = true;
                flag = true;
            }
        }

        /// <summary>
        /// Clears every flag in the row first so the rescan does not leave two cells marked last.
        /// </summary>
        private void VisibleChanged()
        {
            Visibility = Visible ? Visibility.Visible : Visibility.Collapsed;
            foreach (GridCellContentPresenter cell in _rowPanel.Children)
                cell.IsLastVisible = false;
            CellDataChanged();
            // The rescan runs only from the last slot, so that cell runs it once the flags are cleared.
            int lastSlot = _view.VisibleColumns.Count - 1;
            if (lastSlot >= 0 && lastSlot < _rowPanel.Children.Count)
                ((GridCellContentPresenter)_rowPanel.Children[lastSlot]).UpdateLastVisibleIndex();
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Recomputes the span for the new row, then rebuilds the content.
        /// </summary>
        internal void OnRowChanged()
        {
            UpdateRow();
            ForceUpdateChildrenBindings();
        }

        /// <summary>
        /// Assigning null first is needed because setting the same object again raises no property
        /// change, so the template would not be re-applied.
        /// </summary>
        private void ForceUpdateChildrenBindings()
        {
            BeginInit();
            Content = null;
            Content = _cellData;
            EndInit();
        }

        #endregion

        #region Event callbacks

        private static void WidthPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var cell = (GridCellContentPresenter)sender;
            cell.UpdateWidth((double)e.NewValue);
        }

        /// <summary>
        /// Only the ColumnSpan merge mode does anything; other modes leave the cells untouched.
        /// </summary>
        private void CellDataChanged()
        {
            if (_view == null) return;
            switch(_view.MergeCells)
            {
                case MergeCellsMode.ColumnSpan:
                    UpdateCellWithinColumnSpan();
                    break;
            }
        }

        private static void VisiblePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var cell = (GridCellContentPresenter)sender;
            cell.VisibleChanged();
        }
        #endregion
    }
}

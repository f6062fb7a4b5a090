/*
 * Hosts one grid cell inside a row's StackPanel and merges cells whose value spans several
 * columns. The constructor binds the cell to its column's template, width and visibility and to
 * its row, and then sends every change through CellDataChanged. In ColumnSpan mode,
 * UpdateCellWithinColumnSpan collapses the later sibling cells covered by the span, widens the
 * cell through UpdateWidth and refreshes the IsLastVisible flags. Cells reach each other only
 * through the shared panel's Children list and cast every child to GridCellContentPresenter, so
 * the panel must hold nothing else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Models;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    public sealed class GridCellContentPresenter : ContentControl
    {
        #region Dependency properties

        public static readonly DependencyProperty IsFocusedRowProperty = DependencyProperty.Register("IsFocusedRow", typeof(bool), typeof(GridCellContentPresenter), new PropertyMetadata(false));

        public static readonly DependencyProperty IsLastVisibleProperty = DependencyProperty.Register("IsLastVisible", typeof(bool), typeof(GridCellContentPresenter), new PropertyMetadata(false)); 

        public static readonly DependencyProperty IndexInRowProperty = DependencyProperty.Register("IndexInRow", typeof(int), typeof(GridCellContentPresenter), new PropertyMetadata(0));
        
        /// <summary>
        /// Bound to the column's Visible. The callback sets Visibility and reruns the span and
        /// last-visible logic for the row.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(GridCellContentPresenter), new PropertyMetadata(true, VisiblePropertyChangedCallback));

        /// <summary>
        /// This field hides FrameworkElement.WidthProperty. It receives the column's
        /// ActualDataWidth through a binding, and its callback then sets the real layout Width,
        /// which also includes the widths of any spanned columns.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(GridCellContentPresenter), new FrameworkPropertyMetadata((double)0, WidthPropertyChangedCallback));
		#endregion

		#region Fields

		/// <summary>
		/// Gives -1 when the cell is not in the panel. The span step is skipped in that case.
		/// </summary>
		private int VisibleIndexInRow { get { return _rowPanel.Children.IndexOf(this); } }

		internal readonly EditGridCellData EditGridCellData;

	    private readonly DxTableView _view;
	    private readonly StackPanel _rowPanel;
	    private readonly DxGridControl _grid;
	    private readonly CellData _cellData;

        /// <summary>
        /// Starts at -1, so the first span computed (0 or more) always differs from it and forces
        /// one width update.
        /// </summary>
        private int _savedColumnSpan = -1;
        /// <summary>
        /// Holds the ColumnSpan of the cell's IMergeableCellValue, or 0 when the value is not
        /// mergeable. It is recomputed only while the cell is shown and in the panel.
        /// </summary>
        private int _columnSpan;

        private string _fieldName;
        #endregion

		#region Properties

		/// <summary>
		/// Getting Field name from Binding Path. 
		/// Ican't get clr field name from GridColumnData 
		/// because DataBinding path is different (Row.FieldName)
		/// </summary>
		internal string FieldName
		{
			// The first read caches the result. Later changes to the column's Binding do not
			// change it.
			get
			{
				if(_fieldName != null) return _fieldName;
				_fieldName = EditGridCellData.Column.FieldName;
				if (EditGridCellData.Column.Binding != null)
				{
					// When the column has a Binding, the first 12 characters of the column's
					// FieldName are dropped.
					_fieldName = _fieldName.Remove(0, 12);
				}
				return _fieldName;
			}
		}

		public object EditValue
		{
			get { return _cellData.EditValue; }
		}

        public bool IsFocusedRow
        {
            get { return (bool)GetValue(IsFocusedRowProperty); }
            set { SetValue(IsFocusedRowProperty, value); }
        }

        public bool IsLastVisible
        {
            get { return (bool) GetValue(IsLastVisibleProperty); }
            set { SetValue(IsLastVisibleProperty, value); }
        }

        /// <summary>
        /// Holds the panel position recorded at the last UpdateLastVisibleIndex call.
        /// </summary>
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
        #endregion

        #region Constructor

        /// <summary>
        /// Makes the theme look up a style keyed to this type rather than to ContentControl.
        /// </summary>
        static GridCellContentPresenter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridCellContentPresenter), new FrameworkPropertyMetadata(typeof(GridCellContentPresenter)));
        }

        public GridCellContentPresenter(EditGridCellData data, StackPanel rowPanel)
        {
            EditGridCellData = data;

            // If the column is null, the cell keeps no view, panel or content and gets no
            // bindings. CellDataChanged then returns early because _view is null.
            if (EditGridCellData.Column == null)
                return;

            _view = EditGridCellData.View as DxTableView;
            if (_view == null)
                throw new Exception("Can't get parent table view of cell");

            _rowPanel = rowPanel;

            _grid = _view.Parent as DxGridControl;
            if (_grid == null)
                throw new Exception("Can't get parent grid control of cell");

            _cellData = new CellData(this);
            Content = _cellData;

            // Sets the layout Width directly. The binding made later also sets it through the
            // width callback.
            Width = EditGridCellData.Column.ActualDataWidth;

           // Reruns the span logic once the cell is loaded, because before that VisibleIndexInRow
           // may be -1.
           Loaded+= (sender, args) => CellDataChanged();
            // This must come after _rowPanel and _grid are assigned. Setting the bindings can fire
            // the Width and Visible callbacks at once, and those callbacks use both fields.
            InitializeBindings();
        }
        #endregion

        #region Initialization

        private void InitializeBindings()
        {
            var contentTemplateBinding = new Binding
            {
                Path = new PropertyPath("CellTemplate"),
                Source = EditGridCellData.Column,
                Mode = BindingMode.OneWay,
                NotifyOnSourceUpdated = true
            };
            SetBinding(ContentTemplateProperty, contentTemplateBinding);

            var widthBinding = new Binding
            {
                Path = new PropertyPath("ActualDataWidth"),
                Source = EditGridCellData.Column,
                Mode = BindingMode.OneWay,
                NotifyOnSourceUpdated = true
            };
            SetBinding(WidthProperty, widthBinding);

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
            // The row goes onto the CellData content rather than onto this presenter.
            BindingOperations.SetBinding(_cellData, CellData.RowProperty, rowBinding);

            var focusedBinding = new Binding
            {
                Path = new PropertyPath("IsFocused"),
                Source = EditGridCellData.RowData,
                Mode = BindingMode.OneWay
            };
            SetBinding(IsFocusedRowProperty, focusedBinding);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds the widths of the next columnSpan-1 source columns after the cell's own column and
        /// skips hidden ones. For example, a column at index 2 with span 3 adds the widths of
        /// columns 3 and 4. A span of 0 or 1 adds nothing.
        /// </summary>
        private static double GetSpanWidth(GridCellContentPresenter cell)
        {
            double width = 0;

            if (cell._columnSpan > 0)
            {
                int firstIndex = cell._grid.SourceColumns.IndexOf((GridColumn)cell.EditGridCellData.Column);

                for (int i = 0; i < cell._columnSpan - 1; i++)
                {
                    var column = cell._grid.SourceColumns[firstIndex + i + 1];
                    if (column.Visible)
                        width += column.ActualDataWidth;
                }
            }

            return width;
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Each call also recomputes the previous sibling's width, so a change walks leftwards
        /// through every earlier cell. An earlier cell's span may cover this column, so its width
        /// depends on this column's width. The BeginInit/EndInit pairs nest across this recursion.
        /// </summary>
        private void UpdateWidth(double width)
        {
            _rowPanel.BeginInit();

            // A cell whose own column is hidden adds only the widths of the columns it spans.
            if (!Visible)
                width = 0;

            Width = width + GetSpanWidth(this);

            if (_rowPanel.Children.Count != 0 && VisibleIndexInRow > 0)
            {
                var cell = (GridCellContentPresenter)_rowPanel.Children[VisibleIndexInRow - 1];
                cell.UpdateWidth(cell.EditGridCellData.Column.ActualDataWidth);
            }

            _rowPanel.EndInit();
        }

        private void UpdateRow()
        {
            CellDataChanged();
        }

        /// <summary>
        /// A cell whose own column is hidden still shows if its value spans more than one column.
        /// When the column is visible, Visibility is not changed here and stays as VisibleChanged
        /// or an earlier cell's span left it.
        /// </summary>
        private void UpdateCellWithinColumnSpan()
        {
	        _rowPanel.BeginInit();

            var mergeableCellValue = EditValue as IMergeableCellValue;
	        if (!Visible)
	        {
	            if (mergeableCellValue != null && mergeableCellValue.ColumnSpan > 1)
	            {
	                Visibility = Visibility.Visible;
	            }
	            else
	            {
	                Visibility = Visibility.Collapsed;
	            }
	        }

            var visibleIndex = VisibleIndexInRow;

	        if (Visibility == Visibility.Visible && visibleIndex != -1)
	        {
	            // For example, with firstIndex 2 and a span of 3, the cells for columns 3 and 4
	            // collapse and the cells from column 5 on are reset.
	            _columnSpan = (mergeableCellValue != null) ? mergeableCellValue.ColumnSpan : 0;

	            var firstIndex = _grid.SourceColumns.IndexOf((GridColumn)EditGridCellData.Column);
	            // Every later cell is reset, so cells freed by a shrinking span show again unless
	            // their column is hidden and their value spans no more than one column.
	            for (var i = visibleIndex; i < _rowPanel.Children.Count - 1; i++)
	            {
	                var nextCell = (GridCellContentPresenter) _rowPanel.Children[i + 1];
	                var nextIndex = _grid.SourceColumns.IndexOf((GridColumn)nextCell.EditGridCellData.Column);

	                if (_columnSpan > 0 && nextIndex < firstIndex + _columnSpan)
	                {
	                    nextCell.Visibility = Visibility.Collapsed;
	                }
	                else
	                {
	                    var nextValue = nextCell.EditValue as IMergeableCellValue;
	                    nextCell.Visibility = nextCell.Visible || (nextValue != null && nextValue.ColumnSpan > 1) ? Visibility.Visible : Visibility.Collapsed;
	                }
	            }
            
                // The width is recomputed only when the span changes. A plain column-width change
                // reaches UpdateWidth through the width binding instead.
                if(_savedColumnSpan != _columnSpan)
                {
                    UpdateWidth(EditGridCellData.Column.ActualDataWidth);
                    _savedColumnSpan = _columnSpan;
                }
            }

	        // Runs even when the cell is collapsed, so the last-visible flag still reflects the
	        // row.
	        UpdateLastVisibleIndex();

	        _rowPanel.EndInit();
		}

        /// <summary>
        /// Only the cell in slot VisibleColumns.Count-1 rescans. It walks the cells from the end,
        /// clears every flag and marks the last shown cell. For example, with 5 visible columns, if
        /// a span from the cell in slot 2 collapses slots 3 and 4, the cell in slot 2 gets
        /// IsLastVisible.
        /// </summary>
        private void UpdateLastVisibleIndex()
        {
			IndexInRow = VisibleIndexInRow;
            if (VisibleIndexInRow != _view.VisibleColumns.Count - 1)
                return;

            bool found = false;
            for (var i = _rowPanel.Children.Count - 1; i >= 0; i--)
            {
                var nextCell = (GridCellContentPresenter)_rowPanel.Children[i];
                nextCell.IsLastVisible = false;

                if (!found && nextCell.Visibility == Visibility.Visible)
                {
                    nextCell.IsLastVisible = true;
                    found = true;
                }
            }

            
        }

        private void VisibleChanged()
        {
            Visibility = Visible ? Visibility.Visible : Visibility.Collapsed;

			foreach (var ui in _rowPanel.Children)
			{
				var cell = (GridCellContentPresenter)ui;
				cell.IsLastVisible = false;
			}

		    // This can show the cell again when its column is hidden but its value spans more than
		    // one column.
		    CellDataChanged();
		    // The rescan runs only from the last slot, so that cell runs it once the flags are cleared.
		    int lastSlot = _view.VisibleColumns.Count - 1;
		    if (lastSlot >= 0 && lastSlot < _rowPanel.Children.Count)
		        ((GridCellContentPresenter)_rowPanel.Children[lastSlot]).UpdateLastVisibleIndex();
		}

        internal void OnRowChanged()
        {
            UpdateRow();
            // дирти хак для обновления привязок DataBinding
            ForceUpdateChildrenBindings();
        }

        /// <summary>
        /// Assigning the same instance to Content again would not count as a change. Going through
        /// null makes the template re-apply to _cellData.
        /// </summary>
        private void ForceUpdateChildrenBindings()
        {
            BeginInit();
            Content = null; // 'null' может потребоваться, если создаются новые экземпляры объектов для элементов управления
            Content = _cellData;
            EndInit();
        }

        private static void WidthPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var gridCell = (GridCellContentPresenter)sender;
            gridCell.UpdateWidth((double)e.NewValue);
        }

        /// <summary>
        /// Any MergeCells value other than ColumnSpan does nothing.
        /// </summary>
        private void CellDataChanged()
    {
	        if (_view == null) return;
			var mergeCells = _view.MergeCells;
			switch (mergeCells)
			{
				case MergeCellsMode.ColumnSpan:
					UpdateCellWithinColumnSpan();
					break;

			}
        }

        private static void VisiblePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var gridCell = (GridCellContentPresenter)sender;
            gridCell.VisibleChanged();
        }

        #endregion
    }
}

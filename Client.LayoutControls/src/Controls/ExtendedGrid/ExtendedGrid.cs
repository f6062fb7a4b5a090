/*
 * Extends the WPF Grid so its column and row sizes can be restored from a GridLayout held in the
 * two-way Layout property and saved back into it, and shrinks fixed-width columns when they
 * overflow the available width. At initialization, OnInitialized pushes the current Layout into
 * the definitions through ApplyLayout. Later Layout changes are applied by the property callback,
 * but only once the grid is loaded. ResolveAddin goes the other way: it snapshots the live
 * definitions into Layout while a flag stops the callback from applying them back. MeasureOverride
 * records the constraint that FitColumnsToWidth, run after each render size change, uses as its
 * width budget.
 */
namespace GarsaVik.Client.LayoutControls.Controls.ExtendedGrid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
    using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

    public sealed class ExtendedGrid : Grid
    {
        /// <summary>
        /// Set only while ResolveAddin writes a snapshot to Layout; LayoutPropertyChangedCallback
        /// checks it so the snapshot is not applied back onto the definitions it was read from.
        /// </summary>
        internal bool isCalculateingGridLayout;

        public static readonly DependencyProperty LayoutProperty =
            DependencyProperty.Register(
            "Layout",
            typeof(GridLayout),
            typeof(ExtendedGrid),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, LayoutPropertyChangedCallback));

        /// <summary>
        /// Last constraint passed to MeasureOverride; FitColumnsToWidth compares the total column
        /// width against its Width, so an infinite Width never triggers shrinking.
        /// </summary>
        private Size measureConstraint;
        /// <summary>
        /// Defaults to true; when false, ApplyLayout always clears and rebuilds the definitions
        /// instead of updating the existing ones in place.
        /// </summary>
        private bool restoreLayoutOptions = true;

        public ExtendedGrid()
        {
        }

        private bool IsForceResizable(ExtendedColumnDefinition column)
        {
            // A column may be shrunk only if it is not a resize area, has a non-star width and is
            // not exactly at MinWidth; the exact equality is what drops a column out of the set
            // once FitColumnsToWidth clamps it.
            return column.IsResizeArea == false && !column.Width.IsStar && !column.Width.Value.Equals(column.MinWidth);
        }

        private double ColumnsForceResizableTotalWidth
        {
            get
            {
                // Recomputed on every read, so it reflects widths already changed inside
                // FitColumnsToWidth.
                return
                    this.ColumnDefinitions
                    .OfType<ExtendedColumnDefinition>()
                    .Where(clmn => this.IsForceResizable(clmn))
                    .Sum(clmn => clmn.Width.Value);
            }
        }

        private double ColumnsTotalWidth
        {
            get
            {
                // Star columns add only their MinWidth (0 when NaN), since their share is
                // flexible; every other column adds Width.Value.
                return
                    this.ColumnDefinitions
                    .Sum(clmn => (clmn.Width.IsStar ? (double.IsNaN(clmn.MinWidth) ? 0 : clmn.MinWidth) : clmn.Width.Value));
            }
        }

        /// <summary>
        /// True while some column can still shrink, so the overflow has columns to be shared among.
        /// </summary>
        private bool TextFileSequence()
        {
            // Also keeps the ratio in FitColumnsToWidth from dividing by a zero total.
            return this.ColumnsForceResizableTotalWidth > 0;
        }

        /// <summary>
        /// Параметр, показывающий восстанавливать ли размеры row и column из layout
        /// </summary>
        public bool RestoreLayoutOptions
        {
            get { return this.restoreLayoutOptions; }
            set { this.restoreLayoutOptions = value; }
        }

        /// <summary>
        /// Получает или устанавливает расположение колонок и строк в гриде <see cref="GridLayout"/>
        /// </summary>
        public GridLayout Layout
        {
            get
            {
                return (GridLayout)this.GetValue(LayoutProperty);
            }
            set
            {
                this.SetValue(LayoutProperty, value);
            }
        }

        /// <summary>
        /// Получает коллекцию колонок, декорирующих контрол
        /// </summary>
        public IList<ExtendedColumnDefinition> GetColumns
        {
            // Cast throws InvalidCastException unless every column is an ExtendedColumnDefinition;
            // resize-area columns are left out, and a new list is built on each read.
            get { return this.ColumnDefinitions.Cast<ExtendedColumnDefinition>().Where(c => c.IsResizeArea == false).ToList(); }
        }

        public IList<ExtendedRowDefinition> GetRows
        {
            get { return this.RowDefinitions.Cast<ExtendedRowDefinition>().Where(r => r.IsResizeArea == false).ToList(); }
        }

        private GridLayout CalculateLayout()
        {
            // Captures min, current and max size of every definition, resize areas included, in
            // grid order, so the indexes match ApplyLayout's in-place path.
            var columns = this.ColumnDefinitions.Select(columnDefinition => new ColumnInfo
            {
                MinWidth = columnDefinition.MinWidth,
                Width = new GridLengthInfo(columnDefinition.Width),
                MaxWidth = columnDefinition.MaxWidth
            }).ToArray();
            var rows = this.RowDefinitions.Select(rowDefinition => new RowInfo
            {
                MinHeight = rowDefinition.MinHeight,
                Height = new GridLengthInfo(rowDefinition.Height),
                MaxHeight = rowDefinition.MaxHeight
            }).ToArray();

            return new GridLayout { Columns = columns, Rows = rows };
        }

        /// <summary>
        /// Установить размер column из layout в DefinitionColumn
        /// </summary>
        /// <param name="dColumn">Описание колонки, для которой создается ColumnDefinition</param>
        /// <param name="laColumn">Описание построения layout из массива</param>
        private static void ApplyColumnLayout(ColumnDefinition dColumn, ColumnInfo laColumn)
        {
            // Layout limits are copied only when the layout has them, the definition's own value
            // is NaN and no binding owns the property, so explicit or bound limits win.
            if (!double.IsNaN(laColumn.MinWidth))
            {
                if (double.IsNaN(dColumn.MinWidth) && dColumn.GetBindingExpression(ColumnDefinition.MinWidthProperty) == null)
                {
                    dColumn.MinWidth = laColumn.MinWidth;
                }
            }

            // Width comes from the layout in every case except when it is bound.
            if (dColumn.GetBindingExpression(ColumnDefinition.WidthProperty) == null)
            {
                dColumn.Width = laColumn.Width.Length;
            }

            if (!double.IsInfinity(laColumn.MaxWidth))
            {
                if (double.IsNaN(dColumn.MaxWidth) && dColumn.GetBindingExpression(ColumnDefinition.MaxWidthProperty) == null)
                {
                    dColumn.MaxWidth = laColumn.MaxWidth;
                }
            }
        }

        /// <summary>
        /// Установить размер row из layout в DefinitionRow
        /// </summary>
        /// <param name="dRow">Описание строки, для которой создается  RowDefinition</param>
        /// <param name="laRow">Описание построения layout из массива</param>
        private static void ApplyRowLayout(RowDefinition dRow, RowInfo laRow)
        {
            if (!double.IsNaN(laRow.MinHeight))
            {
                if (double.IsNaN(dRow.MinHeight) && dRow.GetBindingExpression(RowDefinition.MinHeightProperty) == null)
                {
                    dRow.MinHeight = laRow.MinHeight;
                }
            }

            if (dRow.GetBindingExpression(RowDefinition.HeightProperty) == null)
            {
                dRow.Height = laRow.Height.Length;
            }

            if (!double.IsInfinity(laRow.MaxHeight))
            {
                if (double.IsNaN(dRow.MaxHeight) && dRow.GetBindingExpression(RowDefinition.MaxHeightProperty) == null)
                {
                    dRow.MaxHeight = laRow.MaxHeight;
                }
            }
        }

        private void ApplyLayout(GridLayout layout)
        {
            // If the layout or either array is null, nothing changes and measure is not invalidated.
            if (layout == null || layout.Columns == null || layout.Rows == null)
            {
                return;
            }

            // The in-place path keeps the existing definitions and their bindings, pairing them by
            // index, and needs equal counts, e.g. 4 columns against a 4-entry layout; otherwise
            // all definitions are replaced by new plain ones built from the layout.
            if (this.RestoreLayoutOptions && this.ColumnDefinitions.Count == layout.Columns.Count())
            {
                for (int numberIndexColumn = 0; numberIndexColumn < this.ColumnDefinitions.Count; numberIndexColumn++)
                    ExtendedGrid.ApplyColumnLayout(this.ColumnDefinitions[numberIndexColumn], layout.Columns[numberIndexColumn]);
            }
            else
            {
                this.ColumnDefinitions.Clear();
                // Создает описание колонок layout'а
                foreach (var columnInfo in layout.Columns)
                {
                    var dColumn = new ColumnDefinition();
                    ExtendedGrid.ApplyColumnLayout(dColumn, columnInfo);
                    this.ColumnDefinitions.Add(dColumn);
                }
            }

            if (this.RestoreLayoutOptions && this.RowDefinitions.Count == layout.Rows.Count())
            {
                for (int numberIndexRow = 0; numberIndexRow < this.RowDefinitions.Count; numberIndexRow++)
                    ExtendedGrid.ApplyRowLayout(this.RowDefinitions[numberIndexRow], layout.Rows[numberIndexRow]);
            }
            else
            {
                this.RowDefinitions.Clear();
                foreach (var rowInfo in layout.Rows)
                {
                    var dRow = new RowDefinition();
                    ExtendedGrid.ApplyRowLayout(dRow, rowInfo);
                    this.RowDefinitions.Add(dRow);
                }
            }

            // Definitions changed, so the grid has to be measured again.
            this.InvalidateMeasure();
        }

        internal void ResolveAddin(object sender)
        {
            // The flag brackets the assignment because the property callback runs inside the
            // setter; with it set, the callback returns early, and a two-way binding, if present,
            // carries the snapshot to its source.
            this.isCalculateingGridLayout = true;
            this.Layout = this.CalculateLayout();
            this.isCalculateingGridLayout = false;
        }

        /// <summary>
        /// Реализация незамотивированная
        /// </summary>
        /// <param name="columns">Колонки грида для пересчета</param>
        internal void SetColumns(IEnumerable<ColumnDefinition> columns)
        {
            this.ColumnDefinitions.Clear();
            foreach (var columnDefinition in columns)
            {
                this.ColumnDefinitions.Add(columnDefinition);
            }

            // Bound values of the newly added definitions are pushed to their targets again after
            // they join the grid.
            this.RefreshDefinitionBindings();
        }

        /// <summary>
        /// Реализация незамотивированная
        /// </summary>
        /// <param name="rows">Строки грида для пересчета</param>
        internal void SetRows(IEnumerable<RowDefinition> rows)
        {
            this.RowDefinitions.Clear();
            foreach (var rowDefinition in rows)
            {
                this.RowDefinitions.Add(rowDefinition);
            }

            this.RefreshDefinitionBindings();
        }

        private static void RefreshBindings(FrameworkContentElement element)
        {
            // Walks what DataHelper reports for the element's type; each item whose value is a
            // DependencyProperty with a binding on this element gets UpdateTarget, so the
            // definition re-reads its source.
            foreach (var dependencyProperty in DataHelper.GetDependencyProperties(element.GetType(), true))
            {
                var thPropValue = dependencyProperty.GetValue(element) as DependencyProperty;
                if (thPropValue != null)
                {
                    var bindingExpression = element.GetBindingExpression(thPropValue);
                    if (bindingExpression != null)
                    {
                        bindingExpression.UpdateTarget();
                    }
                }
            }
        }

        /// <summary>
        /// Обновляет привязки колонок и строк.
        /// </summary>
        private void RefreshDefinitionBindings()
        {
            foreach (var column in this.ColumnDefinitions)
            {
                RefreshBindings(column);
            }

            foreach (var row in this.RowDefinitions)
            {
                RefreshBindings(row);
            }
        }

        private void FitColumnsToWidth()
        {
            // Shrinks the shrinkable columns in proportion to their current widths until the total
            // fits the measured width. Example: budget 300 and two shrinkable columns of 200 with
            // MinWidth 50 give an overflow of 100 and a ratio of 100/400 = 0.25, so each loses 50
            // and ends at 150; the overflow then reaches 0 and the method returns. Star columns
            // and resize areas never change.
            double totalColumnsWidth = this.ColumnsTotalWidth;
            if (totalColumnsWidth > this.measureConstraint.Width)
            {
                if (this.TextFileSequence())
                {
                    var widthToRedistribute = totalColumnsWidth - this.measureConstraint.Width;
                    var percentToRedistribute = widthToRedistribute / this.ColumnsForceResizableTotalWidth;
                    foreach (var column in this.ColumnDefinitions)
                    {
                        var eColumn = column as ExtendedColumnDefinition;
                        if (eColumn != null && this.IsForceResizable(eColumn))
                        {
                            double widthToDistribute = column.Width.Value * percentToRedistribute;
                            // A column that would fall below MinWidth is clamped to it. Only the
                            // width it actually gave up is taken off the overflow, and the ratio
                            // is recomputed over the columns still shrinkable, which no longer
                            // include this one. Example: width 60, MinWidth 50 and ratio 0.25 give
                            // a cut of 15; 60 - 15 = 45 < 50, so the column stops at 50 and covers
                            // only 10.
                            if (column.Width.Value - widthToDistribute < column.MinWidth)
                            {
                                widthToRedistribute -= column.Width.Value - column.MinWidth;
                                column.Width = new GridLength(column.MinWidth);
                                percentToRedistribute = widthToRedistribute / this.ColumnsForceResizableTotalWidth;
                            }
                            else
                            {
                                column.Width = new GridLength(column.Width.Value - widthToDistribute);
                                widthToRedistribute -= widthToDistribute;
                            }

                            // Stops as soon as the overflow is covered; if the loop ends first,
                            // the columns stay wider than the budget.
                            if (widthToRedistribute <= 0)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Applies the Layout value present at initialization, since the property callback
            // ignores changes until the grid is loaded, then refreshes bindings on the resulting
            // definitions.
            this.ApplyLayout(this.Layout);
            this.RefreshDefinitionBindings();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.measureConstraint = constraint;
            return base.MeasureOverride(constraint);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Runs after each render size change, using the constraint from the most recent
            // measure.
            this.FitColumnsToWidth();
        }

        private static void LayoutPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A null layout leaves the current definitions untouched.
            var newLayout = e.NewValue as GridLayout;
            if (newLayout == null)
            {
                return;
            }

            var grid = sender as ExtendedGrid;
            if (grid == null)
            {
                return;
            }

            // Skips the change made by ResolveAddin's own snapshot.
            if (grid.isCalculateingGridLayout)
            {
                return;
            }

            // Changes made before the grid is loaded are not applied here; the value present at
            // initialization is applied by OnInitialized.
            if (grid.IsLoaded)
            {
                grid.ApplyLayout(newLayout);
            }
        }
    }
}

/*
 * Code-behind for the history orders grid. A one-way binding ties HistoryIsLoading to the context
 * data. While loading is true, the grid's sort is saved and removed, and it is restored once
 * loading ends. A custom sort compares Lots, and compares order ids by Number with PNumber as the
 * tie-breaker. When column widths change, the Pips and Profit text blocks are moved so each ends
 * 10 units left of its column. DetachColumnsWidthBinding removes the sort handler that the
 * constructor attached.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using GarsaVik.Client.Components.Views;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Trade.Common;
using NLog;
using DxGridControl = GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl;
using GridColumn = GarsaVik.Client.LayoutControls.Tools.DxGrid.GridColumn;

namespace GarsaVik.Client.Components.Views
{
    /// <summary>
    /// Interaction logic for HistoryOrdersView.xaml
    /// </summary>
    internal sealed partial class HistoryOrdersView
    {
        /// <summary>
        /// The callback runs on every change of the value, so it fires once when loading starts and
        /// once when it ends.
        /// </summary>
        public static readonly DependencyProperty HistoryIsLoadingProperty = DependencyProperty.Register("HistoryIsLoading", typeof(bool), typeof (HistoryOrdersView),
                                       new PropertyMetadata(false, (o, args) => ((HistoryOrdersView)o).OnHistoryIsLoadingChanged()));

        /// <summary>
        /// Holds a snapshot of the sort taken when loading began, and stays null until the first
        /// load.
        /// </summary>
        private GridSortInfo[] _savedSortInfo;

        public HistoryOrdersView(HistoryOrdersViewContext context):base(context)
        {
            InitializeComponent();
            // With a null context, as from the parameterless constructor, nothing is bound, so the
            // property stays false and the sort is never cleared.
            if (context != null)
            {
                SetBinding(HistoryIsLoadingProperty, new System.Windows.Data.Binding("HistoryIsLoading")
                {
                    Mode = System.Windows.Data.BindingMode.OneWay,
                    Source = context.Data
                });
            }
            GridControl.CustomColumnSort += GridControlOnCustomColumnSort;
            AttachColumnsWidthBinding(GridControl.Columns);
        }

        public HistoryOrdersView() : this(null)
        {
        }


        public bool HistoryIsLoading
        {
            get { return (bool)GetValue(HistoryIsLoadingProperty); }
            set { SetValue(HistoryIsLoadingProperty, value); }
        }

        protected override DxGridControl GridControl
        {
            get { return _gridControl; }
        }

        private void AlignToColumn(GridColumn column, FrameworkElement element)
        {
            var thickness = element.Margin;
            // The left margin becomes the column indent minus the element width minus 10. For a
            // column at 200 and a text block 50 wide, the margin is 140, so the block ends at 190.
            thickness.Left = GridControl.GetColumnLeftIndent(column) - element.ActualWidth - 10;
            element.Margin = thickness;
        }

        private void GridControlOnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Other kinds of source leave Handled false, and the grid then sorts with its default
            // comparison.
            var collection = e.Source.ItemsSource as ObservableCollection<BaseResultHistoryWatchVm>;
            if (collection == null)
                return;
            // The list-source indexes refer to the bound collection, not to the visible row order.
            var first = collection[e.ListSourceRowIndex1];
            var second = collection[e.ListSourceRowIndex2];

            if (e.Column.FieldName == ColumnLots.FieldName)//Lots
            {
                e.Result = first.Lots.CompareTo(second.Lots);
                e.Handled = true;
                return;
            }
            if (e.Column.FieldName == ColumnOrderId.FieldName)//OrderID
            {
                e.Result = first.Number.CompareTo(second.Number);
                // The PNumber tie-breaker applies only when both rows have a value; if either is
                // null, the rows stay equal.
                if (e.Result == 0)
                {
                    if (first.PNumber.HasValue && second.PNumber.HasValue)
                    {
                        e.Result = first.PNumber.Value.CompareTo(second.PNumber.Value);
                    }
                }
                e.Handled = true;
                return;
            }
        }

        protected override void OnColumnsWidthChanged()
        {
            AlignToColumn(ColumnPips, TextBlockPips);
            AlignToColumn(ColumnProfit, TextBlockProfit);
        }

        private void OnHistoryIsLoadingChanged()
        {
            if (HistoryIsLoading)
            {
                // The current sort is copied out first, so clearing the grid's sort does not lose
                // it.
                _savedSortInfo = new GridSortInfo[GridControl.SortInfo.Count];
                GridControl.SortInfo.CopyTo(_savedSortInfo, 0);
                GridControl.SortInfo.Clear();
            }
            else
            {
                // The snapshot is restored whole, which brings back the sort that existed when
                // loading began.
                if (_savedSortInfo != null)
                    GridControl.SortInfo.ClearAndAddRange(_savedSortInfo);
            }
        }

        protected override void DetachColumnsWidthBinding()
        {
            GridControl.CustomColumnSort -= GridControlOnCustomColumnSort;
        }
    }
}

/*
 * Code-behind for the positions grid. It remembers the last row chosen by mouse, and a left
 * double-click on a data row runs the trade view model's default position command. Rows whose
 * position is in the closing process are not taken as a selection: a preview click on one restores
 * focus to the remembered row. Any sort start regroups the grid by two fixed columns. Column width
 * changes keep the profit text block aligned just left of the profit column.
 */
using System.Windows;
using System.Windows.Input;
using Client.Components;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Common.UI;

namespace GarsaVik.Client.Components.Views
{
    public sealed partial class PositionWatchView : BaseOrdersView
    {
        /// <summary>
        /// Handle of the last row chosen by mouse. A value of -1 means none, and SetSelectedIndex
        /// then moves focus onward instead.
        /// </summary>
        private int _selectedIndex = -1;

        protected override GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl GridControl
        {
            get { return _gridControl; }
        }

        public PositionWatchView(object resolver)
            : base(resolver)
        {
            InitializeComponent();
            
            GridControl.StartSorting += GridControlOnStartSorting;
            AttachColumnsWidthBinding(GridControl.Columns);
        }

        /// <summary>
        /// Выбор позиции мышью
        /// </summary>
        private void GridControlOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as BasePositionsViewModel;
            var rowHandle = _gridControl.GridView.GetRowHandleByMouseEventArgs(e);
            var rowData = _gridControl.GetRow(rowHandle);
            var position = rowData as PositionViewModel;
            if (position != null)
            {
                // Returning here keeps a closing position from replacing the remembered row.
                if (position.IsClosingProcess)
                {
                    return;
                }
            }
            // Stored before the double-click checks, so a single click on a row is still
            // remembered.
            _selectedIndex = rowHandle;

            // Only a left double-click on a row with a non-negative handle, with a
            // BasePositionsViewModel as DataContext, reaches the command.
            if (viewModel == null || e.ChangedButton != MouseButton.Left || rowHandle < 0 || e.ClickCount != 2)
            {
                return;
            }
            var commandBase = viewModel.TradeViewModel.DefaultPositionCommand;
            commandBase.TryExecute(rowData);
        }

        private void GridControlOnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var rowHandle = _gridControl.GridView.GetRowHandleByMouseEventArgs(e);
            var rowData = _gridControl.GetRow(rowHandle);
            var position = rowData as PositionViewModel;
            if (position != null)
            {
                // Runs before the normal click handler and puts focus back on the remembered row.
                if (position.IsClosingProcess)
                {
                    SetSelectedIndex();
                }
            }
        }

        protected override void GridControlOnStartSorting(object sender, RoutedEventArgs e)
        {
            var grid = sender as DevExpress.Xpf.Grid.GridControl;
            if (grid == null)
            {
                return;
            }
            // Detached while grouping is rebuilt, so the changes made here do not call this
            // handler again. It is re-attached afterwards.
            grid.StartSorting -= GridControlOnStartSorting;
            grid.ClearGrouping();
            // The first column is the outer group, sorted descending, and the second is nested
            // inside it. ExpandAllGroups then keeps every row visible.
            grid.Columns[AssistantManager.FreeDatabase(25174)].GroupIndex = 0;
            grid.Columns[AssistantManager.FreeDatabase(25174)].SortOrder = ColumnSortOrder.Descending;
            grid.Columns[AssistantManager.FreeDatabase(25195)].GroupIndex = 1;
            grid.ExpandAllGroups();
            
            grid.StartSorting += GridControlOnStartSorting;
            base.GridControlOnStartSorting(sender, e);
        }

        protected override void OnColumnsWidthChanged()
        {
            var margin = TextBlockProfit.Margin;
            // For example, a profit column indent of 300 and a text width of 50 give Left = 240.
            // The text then ends 10 units before the column starts.
            margin.Left = GridControl.GetColumnLeftIndent(ProfitColumn) - TextBlockProfit.ActualWidth - 10;
            TextBlockProfit.Margin = margin;
        }

        /// <summary>
        /// Выбор позиции для открытия режима управления
        /// </summary>
        private void SetSelectedIndex()
        {
            if (_selectedIndex < 0)
            {
                GridControl.GridView.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                return;
            }
            GridControl.GridView.FocusedRowHandle = _selectedIndex;
        }

        private void BtnOnClick(object sender, RoutedEventArgs e)
        {
            SetSelectedIndex();
        }

        private void CloseTrailingPopup(object sender, RoutedEventArgs e)
        {
            // Closes the active grid popup, then returns focus to the remembered row.
            GridControl.ActivePopup.IsOpen = false;
            SetSelectedIndex();
        }
    }
}

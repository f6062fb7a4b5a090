// Stand-in for the DevExpress WPF controls: the sort entries and the event arguments of
// DevExpress.Xpf.Grid that grid handlers take.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// One sort level: the column's field and its direction.
    /// </summary>
    public class GridSortInfo
    {
        public GridSortInfo(string fieldName, ListSortDirection sortOrder)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; private set; }

        public ListSortDirection SortOrder { get; private set; }
    }

    /// <summary>
    /// The sort levels of a grid, first level first.
    /// </summary>
    public class GridSortInfoCollection : ObservableCollection<GridSortInfo>
    {
        /// <summary>
        /// Replaces all levels at once, so the grid sorts once.
        /// </summary>
        public void ClearAndAddRange(params GridSortInfo[] items)
        {
            Items.Clear();
            foreach (var item in items)
                Items.Add(item);
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
                System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }

    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

    public class CurrentItemChangedEventArgs : RoutedEventArgs
    {
        public CurrentItemChangedEventArgs(object oldItem, object newItem)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        public object OldItem { get; private set; }

        public object NewItem { get; private set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    /// <summary>
    /// Asks for the order of two rows of a column whose SortMode is Custom: Result below, at or
    /// above zero, and Handled when the handler decided it.
    /// </summary>
    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridControl source, ColumnBase column, int listSourceRowIndex1, int listSourceRowIndex2)
        {
            Source = source;
            Column = column;
            ListSourceRowIndex1 = listSourceRowIndex1;
            ListSourceRowIndex2 = listSourceRowIndex2;
        }

        public GridControl Source { get; private set; }

        public ColumnBase Column { get; private set; }

        /// <summary>
        /// Indexes of the two rows in the grid's ItemsSource.
        /// </summary>
        public int ListSourceRowIndex1 { get; private set; }

        public int ListSourceRowIndex2 { get; private set; }

        public int Result { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void FocusedRowHandleChangedEventHandler(object sender, FocusedRowHandleChangedEventArgs e);

    public class FocusedRowHandleChangedEventArgs : RoutedEventArgs
    {
        public FocusedRowHandleChangedEventArgs(int oldRowHandle, int rowHandle)
        {
            OldRowHandle = oldRowHandle;
            RowHandle = rowHandle;
        }

        public int OldRowHandle { get; private set; }

        public int RowHandle { get; private set; }
    }

    /// <summary>
    /// Where a mouse event hit a table view: the handle of the row, or a negative handle outside
    /// the rows.
    /// </summary>
    public class TableViewHitInfo
    {
        public TableViewHitInfo(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public RowDoubleClickEventArgs(TableViewHitInfo hitInfo, MouseButton changedButton)
        {
            HitInfo = hitInfo;
            ChangedButton = changedButton;
        }

        public TableViewHitInfo HitInfo { get; private set; }

        public MouseButton ChangedButton { get; private set; }
    }
}

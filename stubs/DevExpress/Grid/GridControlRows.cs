// Stand-in for the DevExpress WPF controls: what GridControl does with its rows besides showing
// them: the current (focused) and selected row, rows by handle, filtering, sorting and grouping
// order with custom comparison, batched updates, layout save and restore, and the events that
// report them. A row handle is the row's index among the shown rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;

namespace DevExpress.Xpf.Grid
{
    public partial class GridControl : INotifyPropertyChanged
    {
        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register("CurrentItem", typeof(object), typeof(GridControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((GridControl)d).OnCurrentItemChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(GridControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((GridControl)d).CurrentItem = e.NewValue));

        public static readonly RoutedEvent StartSortingEvent =
            EventManager.RegisterRoutedEvent("StartSorting", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(GridControl));

        public static readonly RoutedEvent EndSortingEvent =
            EventManager.RegisterRoutedEvent("EndSorting", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(GridControl));

        private GridSortInfoCollection _sortInfo;
        private CriteriaOperator _filterCriteria;
        private List<object> _shownRows = new List<object>();
        private int _dataUpdateLocks;
        private bool _sorting;

        public event PropertyChangedEventHandler PropertyChanged;

        public event CurrentItemChangedEventHandler CurrentItemChanged;

        public event CustomColumnSortEventHandler CustomColumnSort;

        public event RoutedEventHandler StartSorting
        {
            add { AddHandler(StartSortingEvent, value); }
            remove { RemoveHandler(StartSortingEvent, value); }
        }

        public event RoutedEventHandler EndSorting
        {
            add { AddHandler(EndSortingEvent, value); }
            remove { RemoveHandler(EndSortingEvent, value); }
        }

        /// <summary>
        /// The focused row's data item.
        /// </summary>
        public object CurrentItem
        {
            get { return GetValue(CurrentItemProperty); }
            set { SetValue(CurrentItemProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// The sort levels; the grouped columns come first, by their GroupIndex.
        /// </summary>
        public GridSortInfoCollection SortInfo
        {
            get
            {
                if (_sortInfo == null)
                {
                    _sortInfo = new GridSortInfoCollection();
                    _sortInfo.CollectionChanged += (sender, e) => RefreshRows();
                }
                return _sortInfo;
            }
        }

        /// <summary>
        /// Only the rows this fits are shown; null shows all.
        /// </summary>
        public CriteriaOperator FilterCriteria
        {
            get { return _filterCriteria; }
            set
            {
                _filterCriteria = value;
                RefreshRows();
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("FilterCriteria"));
            }
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _shownRows.Count ? _shownRows[rowHandle] : null;
        }

        public object GetFocusedRow()
        {
            return CurrentItem;
        }

        /// <summary>
        /// Changes made until EndDataUpdate rebuild the rows once, at EndDataUpdate.
        /// </summary>
        public void BeginDataUpdate()
        {
            _dataUpdateLocks++;
        }

        public void EndDataUpdate()
        {
            if (--_dataUpdateLocks == 0)
                RefreshRows();
        }

        public void ClearGrouping()
        {
            BeginDataUpdate();
            foreach (var column in Columns)
                column.GroupIndex = -1;
            EndDataUpdate();
        }

        /// <summary>
        /// The groups of this grid are always shown expanded.
        /// </summary>
        public void ExpandAllGroups()
        {
        }

        /// <summary>
        /// Writes the columns' visibility, order and width and the sort levels as XML.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            new XElement("Layout",
                Columns.Select(c => new XElement("Column",
                    new XAttribute("FieldName", c.FieldName ?? string.Empty),
                    new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex),
                    new XAttribute("Width", c.Width))),
                SortInfo.Select(s => new XElement("Sort",
                    new XAttribute("FieldName", s.FieldName),
                    new XAttribute("SortOrder", s.SortOrder)))).Save(stream);
        }

        /// <summary>
        /// Applies a layout written by SaveLayoutToStream to the columns of the same field names.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            BeginDataUpdate();
            foreach (var element in layout.Elements("Column"))
            {
                var column = Columns[(string)element.Attribute("FieldName")];
                if (column == null)
                    continue;
                column.Visible = (bool)element.Attribute("Visible");
                column.VisibleIndex = (int)element.Attribute("VisibleIndex");
                column.Width = (double)element.Attribute("Width");
            }
            SortInfo.ClearAndAddRange(layout.Elements("Sort")
                .Select(s => new GridSortInfo((string)s.Attribute("FieldName"),
                    (ListSortDirection)Enum.Parse(typeof(ListSortDirection), (string)s.Attribute("SortOrder"))))
                .ToArray());
            EndDataUpdate();
        }

        internal int RowCount
        {
            get { return _shownRows.Count; }
        }

        internal int GetRowHandle(object row)
        {
            return row == null ? -1 : _shownRows.IndexOf(row);
        }

        /// <summary>
        /// A header click sorts by the column, the other way round when it already sorts by it;
        /// the grouped levels stay.
        /// </summary>
        internal void SortByColumn(GridColumn column)
        {
            var current = SortInfo.FirstOrDefault(s => s.FieldName == column.FieldName);
            var order = current != null && current.SortOrder == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;
            var levels = SortInfo.Where(s => IsGrouped(s.FieldName) && s.FieldName != column.FieldName).ToList();
            levels.Add(new GridSortInfo(column.FieldName, order));
            SortInfo.ClearAndAddRange(levels.ToArray());
        }

        /// <summary>
        /// A column's sort order or group index changed: its sort level is added, moved or
        /// removed, and the grouped levels are put first.
        /// </summary>
        internal void OnColumnSortChanged(ColumnBase column)
        {
            var levels = SortInfo.Where(s => s.FieldName != column.FieldName).ToList();
            if (column.GroupIndex >= 0 || column.SortOrder != ColumnSortOrder.None)
            {
                levels.Add(new GridSortInfo(column.FieldName,
                    column.SortOrder == ColumnSortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending));
            }
            var grouped = levels.Where(s => IsGrouped(s.FieldName))
                .OrderBy(s => Columns[s.FieldName].GroupIndex);
            SortInfo.ClearAndAddRange(grouped.Concat(levels.Where(s => !IsGrouped(s.FieldName))).ToArray());
        }

        private bool IsGrouped(string fieldName)
        {
            var column = Columns[fieldName];
            return column != null && column.GroupIndex >= 0;
        }

        private void RefreshRows()
        {
            if (_dataUpdateLocks == 0 && !_sorting)
                UpdateRows();
        }

        /// <summary>
        /// The items of ItemsSource that FilterCriteria fits, in the order of the sort levels
        /// (rows that compare equal keep their source order).
        /// </summary>
        private IEnumerable GetShownRows()
        {
            var items = ItemsSource as IEnumerable;
            if (items == null)
            {
                _shownRows = new List<object>();
                return null;
            }
            if (View != null)
                View.ShowHeaders(Columns);
            var source = items.Cast<object>().ToList();
            var indexes = Enumerable.Range(0, source.Count)
                .Where(i => _filterCriteria == null || _filterCriteria.Fit(source[i]))
                .ToList();
            if (SortInfo.Count > 0 && !_sorting)
            {
                _sorting = true;
                try
                {
                    RaiseEvent(new RoutedEventArgs(StartSortingEvent, this));
                    var levels = SortInfo.ToList();
                    indexes.Sort((x, y) => CompareRows(source, levels, x, y));
                }
                finally
                {
                    _sorting = false;
                }
                RaiseEvent(new RoutedEventArgs(EndSortingEvent, this));
            }
            _shownRows = indexes.Select(i => source[i]).ToList();
            return _shownRows;
        }

        private int CompareRows(IList<object> source, IEnumerable<GridSortInfo> levels, int x, int y)
        {
            foreach (var level in levels)
            {
                var column = Columns[level.FieldName];
                int result;
                var args = new CustomColumnSortEventArgs(this, column, x, y);
                if (column != null && column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                    CustomColumnSort(this, args);
                result = args.Handled
                    ? args.Result
                    : CompareValues(RowValues.Get(source[x], level.FieldName), RowValues.Get(source[y], level.FieldName));
                if (result != 0)
                    return level.SortOrder == ListSortDirection.Descending ? -result : result;
            }
            return x.CompareTo(y);
        }

        /// <summary>
        /// Values of one comparable type compare as they are, others by their text.
        /// </summary>
        private static int CompareValues(object x, object y)
        {
            if (x is IComparable && y != null && x.GetType() == y.GetType())
                return ((IComparable)x).CompareTo(y);
            return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCulture);
        }

        private void OnCurrentItemChanged(object oldItem, object newItem)
        {
            SelectedItem = newItem;
            var handler = CurrentItemChanged;
            if (handler != null)
                handler(this, new CurrentItemChangedEventArgs(oldItem, newItem));
            if (View != null)
                View.OnFocusedRowChanged(GetRowHandle(oldItem), GetRowHandle(newItem));
        }
    }
}

// Stand-in for the DevExpress WPF controls: the row and cell data of DevExpress.Xpf.Grid that row
// templates bind to.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// One row of a view: the data item (Row), whether it is the focused row, and one cell per
    /// shown column.
    /// </summary>
    public class RowData : DependencyObject
    {
        public static readonly DependencyProperty RowProperty =
            DependencyProperty.Register("Row", typeof(object), typeof(RowData), new PropertyMetadata(null));

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.Register("IsFocused", typeof(bool), typeof(RowData), new PropertyMetadata(false));

        public static readonly DependencyProperty CellDataProperty =
            DependencyProperty.Register("CellData", typeof(IList<GridCellData>), typeof(RowData), new PropertyMetadata(null));

        public RowData(DataViewBase view, object row)
        {
            View = view;
            Row = row;
            UpdateCellData();
        }

        public DataViewBase View { get; private set; }

        public object Row
        {
            get { return GetValue(RowProperty); }
            set { SetValue(RowProperty, value); }
        }

        public bool IsFocused
        {
            get { return (bool)GetValue(IsFocusedProperty); }
            internal set { SetValue(IsFocusedProperty, value); }
        }

        public IList<GridCellData> CellData
        {
            get { return (IList<GridCellData>)GetValue(CellDataProperty); }
            private set { SetValue(CellDataProperty, value); }
        }

        /// <summary>
        /// Rebuilds the cells for the columns the view shows now.
        /// </summary>
        internal void UpdateCellData()
        {
            CellData = new Native.GridCellDataList(this, View.VisibleColumns.Cast<ColumnBase>().ToList());
        }
    }

    /// <summary>
    /// A column in the context of a view.
    /// </summary>
    public class GridColumnData : DependencyObject
    {
        public GridColumnData(ColumnBase column)
        {
            Column = column;
        }

        public ColumnBase Column { get; private set; }

        public DataViewBase View
        {
            get { return Column.View; }
        }
    }

    /// <summary>
    /// One cell: a column of a row, with the value the column reads from the row.
    /// </summary>
    public class GridCellData : GridColumnData
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(GridCellData), new PropertyMetadata(null));

        public GridCellData(RowData rowData, ColumnBase column)
            : base(column)
        {
            RowData = rowData;
            var binding = column.Binding as Binding;
            if (binding != null)
            {
                // The column's path is relative to the RowData, for example "Row.Name".
                BindingOperations.SetBinding(this, ValueProperty, new Binding
                {
                    Path = binding.Path,
                    Source = rowData,
                    Mode = BindingMode.OneWay,
                    Converter = binding.Converter,
                    ConverterParameter = binding.ConverterParameter,
                    StringFormat = binding.StringFormat
                });
            }
            else if (!string.IsNullOrEmpty(column.FieldName))
            {
                BindingOperations.SetBinding(this, ValueProperty,
                    new Binding("Row." + column.FieldName) { Source = rowData, Mode = BindingMode.OneWay });
            }
        }

        public RowData RowData { get; private set; }

        public object Value
        {
            get { return GetValue(ValueProperty); }
        }

        /// <summary>
        /// A cell without a CellTemplate shows this text.
        /// </summary>
        public override string ToString()
        {
            var value = Value;
            return value == null ? string.Empty : value.ToString();
        }
    }

    /// <summary>
    /// The cell data handed to cell editors and cell templates.
    /// </summary>
    public class EditGridCellData : GridCellData
    {
        public EditGridCellData(RowData rowData, ColumnBase column)
            : base(rowData, column)
        {
        }
    }
}

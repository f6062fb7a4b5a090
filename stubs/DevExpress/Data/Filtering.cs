// Stand-in for the DevExpress data library: the sort order of a column (DevExpress.Data), the
// column sort mode (DevExpress.XtraGrid) and the filter criteria a grid keeps its rows by
// (DevExpress.Data.Filtering), with the row value lookup they share.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// Reads a value from a row by a property path such as "Name" or "Model.Name".
    /// </summary>
    internal static class RowValues
    {
        internal static object Get(object row, string path)
        {
            if (string.IsNullOrEmpty(path))
                return row;
            object value = row;
            foreach (var name in path.Split('.'))
            {
                if (value == null)
                    return null;
                var property = TypeDescriptor.GetProperties(value).Find(name, false);
                if (property == null)
                    return null;
                value = property.GetValue(value);
            }
            return value;
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Custom: the grid asks its CustomColumnSort handlers to compare the column's rows.
    /// </summary>
    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText,
        Custom
    }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// A condition on a row; a grid shows only the rows it fits.
    /// </summary>
    public abstract class CriteriaOperator
    {
        internal abstract bool Fit(object row);
    }

    /// <summary>
    /// The row's property equals the value.
    /// </summary>
    public class BinaryOperator : CriteriaOperator
    {
        private readonly string _propertyName;
        private readonly object _value;

        public BinaryOperator(string propertyName, object value)
        {
            _propertyName = propertyName;
            _value = value;
        }

        internal override bool Fit(object row)
        {
            return Equals(RowValues.Get(row, _propertyName), _value);
        }
    }
}

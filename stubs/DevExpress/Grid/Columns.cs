// Stand-in for the DevExpress WPF controls: the grid columns of DevExpress.Xpf.Grid.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A grid column: which row value it shows (FieldName or Binding), how wide it is and whether
    /// it is shown.
    /// </summary>
    public abstract partial class ColumnBase : FrameworkContentElement
    {
        /// <summary>
        /// The default style key, under the name derived columns override it by.
        /// </summary>
        protected static readonly DependencyProperty FreezableDefaultStyleKeyProperty = DefaultStyleKeyProperty;

        public static readonly DependencyProperty FieldNameProperty =
            DependencyProperty.Register("FieldName", typeof(string), typeof(ColumnBase), new PropertyMetadata(null));

        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnBase),
                new PropertyMetadata(true, (d, e) => ((ColumnBase)d).OnVisibleChanged()));

        public static readonly DependencyProperty VisibleIndexProperty =
            DependencyProperty.Register("VisibleIndex", typeof(int), typeof(ColumnBase),
                new PropertyMetadata(-1, (d, e) => ((ColumnBase)d).OnLayoutChanged()));

        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(double), typeof(ColumnBase),
                new PropertyMetadata(100.0, (d, e) => ((ColumnBase)d).UpdateActualDataWidth()));

        private static readonly DependencyPropertyKey ActualDataWidthPropertyKey =
            DependencyProperty.RegisterReadOnly("ActualDataWidth", typeof(double), typeof(ColumnBase), new PropertyMetadata(100.0));

        public static readonly DependencyProperty ActualDataWidthProperty = ActualDataWidthPropertyKey.DependencyProperty;

        public static readonly DependencyProperty CellTemplateProperty =
            DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(ColumnBase), new PropertyMetadata(null));

        public string FieldName
        {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }

        /// <summary>
        /// Reads the cell value relative to the row's RowData (for example "Row.Name"); when null,
        /// FieldName names the row property.
        /// </summary>
        public BindingBase Binding { get; set; }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public int VisibleIndex
        {
            get { return (int)GetValue(VisibleIndexProperty); }
            set { SetValue(VisibleIndexProperty, value); }
        }

        public double Width
        {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        /// <summary>
        /// The width the column's cells take: Width while the column is shown, 0 while hidden.
        /// </summary>
        public double ActualDataWidth
        {
            get { return (double)GetValue(ActualDataWidthProperty); }
        }

        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        /// <summary>
        /// The view of the grid the column belongs to; null until it is added to a grid.
        /// </summary>
        public DataViewBase View { get; internal set; }

        protected virtual void OnVisibleChanged()
        {
            UpdateActualDataWidth();
            OnLayoutChanged();
        }

        private void UpdateActualDataWidth()
        {
            SetValue(ActualDataWidthPropertyKey, Visible ? Width : 0.0);
        }

        private void OnLayoutChanged()
        {
            if (View != null)
                View.OnColumnsLayoutChanged();
        }
    }

    public class GridColumn : ColumnBase
    {
    }

    public partial class GridColumnCollection : ObservableCollection<GridColumn>
    {
    }
}

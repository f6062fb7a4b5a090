/*
 * Holds one grid cell's value for the row in Row, and gives it to the cell presenter passed in at
 * construction. Each Row change clears and rebuilds the EditValue binding, then calls
 * ReduceAssistant on the presenter. The binding comes either from a copy of the column's
 * FieldBinding or from a path binding on the row. Every EditValue change rewrites DisplayValue as
 * text.
 */
using System.Windows;
using System.Windows.Data;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    public sealed class CellData : DependencyObject
    {
        #region Dependency property helpers

        public static readonly DependencyProperty DisplayValueProperty =
            DependencyProperty.Register("DisplayValue", typeof (string), typeof (CellData), null);

        /// <summary>
        /// Only the EditValue change callback writes this, so it always mirrors EditValue's latest
        /// value as a string.
        /// </summary>
        public string DisplayValue
        {
            get { return (string) GetValue(DisplayValueProperty); }
            private set { SetValue(DisplayValueProperty, value); }
        }

        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof (object), typeof (CellData),
                new PropertyMetadata(EditValuePropertyChangedCallback));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public static readonly DependencyProperty RowProperty =
            DependencyProperty.Register("Row", typeof (object), typeof(CellData), new PropertyMetadata(RowPropertyChangedCallback));

        public object Row
        {
            get { return GetValue(RowProperty); }
            set { SetValue(RowProperty, value); }
        }

        #endregion

        private readonly GridCellContentPresenter _cell;

        public CellData(GridCellContentPresenter cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// The binding is rebuilt before ReduceAssistant runs, so the presenter is called only once
        /// EditValue is bound to the new row.
        /// </summary>
        private void Refresh()
        {
            UpdateEditValueBinding();
            _cell.ReduceAssistant();
        }

        private void UpdateEditValueBinding()
        {
            // Clearing first ensures no binding to the previous row survives, even when the early
            // returns below leave EditValue unbound.
            BindingOperations.ClearBinding(this, EditValueProperty);
            // A column FieldBinding takes precedence over binding by the presenter's FieldName.
            var column = _cell.versionList.Column as GridColumn;
            if (column != null && column.FieldBinding != null)
            {
                // Clone the column field binding and change its source to this CellData.
                var binding = BindingHelper.CloneBinding(column.FieldBinding, this);
                BindingOperations.SetBinding(this, EditValueProperty, binding);
            }
            else
            {
                var binding = new Binding
                {
                    Path = new PropertyPath(_cell.FieldName),
                    Source = Row,
                    Mode = BindingMode.TwoWay
                };
                // With no row there is nothing to bind, so EditValue stays cleared.
                if (Row == null)
                {
                    return;
                }
                var property = DataHelper.ExGetProperty(Row.GetType(), _cell.FieldName);
                if (property == null)
                {
                    return;
                }
                // GetSetMethod returns only a public setter, so a property without one is bound
                // one-way and edits are never written back to it.
                if (property.GetSetMethod() == null)
                {
                    binding.Mode = BindingMode.OneWay;
                }
                BindingOperations.SetBinding(this, EditValueProperty, binding);
            }
        }

        private static void RowPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var cellData = (CellData) obj;
            cellData.Refresh();
        }

        private static void EditValuePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var cellData = (CellData) obj;
            // For example, an EditValue of 42 gives "42", and null gives an empty string.
            cellData.DisplayValue = e.NewValue == null ? "" : e.NewValue.ToString();
        }
    }
}

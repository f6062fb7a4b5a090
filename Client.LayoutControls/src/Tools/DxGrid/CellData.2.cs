/*
 * Gives one grid cell an EditValue bound to its row's field and mirrors that value as text in
 * DisplayValue. Setting Row rebinds EditValue, using the column's FieldBinding when there is one,
 * or otherwise a binding to the property named by the cell's FieldName. After rebinding, the
 * owning presenter is told that the row changed. Each change to EditValue, whether from a binding
 * or set directly, refreshes DisplayValue through ToString.
 */
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using System.Reflection;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    [System.Reflection.Obfuscation(ApplyToMembers = false)]
    public sealed class CellData : DependencyObject
    {
        #region Fields

        public static readonly DependencyProperty DisplayValueProperty;
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty RowProperty;

        private readonly GridCellContentPresenter _cell;

        #endregion

        #region Properties

        [System.Reflection.Obfuscation]
        public string DisplayValue
        {
            get { return (string) GetValue(DisplayValueProperty); }
            // Private, so DisplayValue only ever comes from the EditValue change callback.
            private set { SetValue(DisplayValueProperty, value); }
        }

        [System.Reflection.Obfuscation]
        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        [System.Reflection.Obfuscation]
        public object Row
        {
            get { return GetValue(RowProperty); }
            set { SetValue(RowProperty, value); }
        }

        #endregion

        #region Constructors

        public CellData(GridCellContentPresenter cell)
        {
            _cell = cell;
        }

        static CellData()
        {
            DisplayValueProperty = DependencyProperty.Register("DisplayValue", typeof (string),
                typeof (CellData),
                new PropertyMetadata(null));

            EditValueProperty = DependencyProperty.Register("EditValue", typeof (object),
                typeof (CellData),
                new PropertyMetadata(null, EditValuePropertyChangedCallback));

            RowProperty = DependencyProperty.Register("Row", typeof (object),
                typeof (CellData),
                new PropertyMetadata(null, RowPropertyChangedCallback));
        }

        #endregion

        #region Methods

        private void OnRowChanged()
        {
            UpdateEditValue();
            _cell.OnRowChanged();
        }

        private void UpdateEditValue()
        {
            // Cleared first so no binding to the previous row survives; if no new binding is set,
            // EditValue falls back to null and DisplayValue to "".
            BindingOperations.ClearBinding(this, EditValueProperty);

            var column = ((DevExpress.Xpf.Grid.GridColumnData) _cell.EditGridCellData).Column as GridColumn;

            if (column != null && column.FieldBinding != null)
            {
                // The column's FieldBinding is passed to BindingHelper.CloneBinding together with
                // this cell, and the result becomes the EditValue binding.
                var binging = BindingHelper.CloneBinding(column.FieldBinding, this);
                BindingOperations.SetBinding(this, EditValueProperty, binging);
            }
            else
            {
                var fieldNameBinding = new Binding
                {
                    Path = new PropertyPath(_cell.FieldName),
                    Source = Row, 
					Mode = BindingMode.TwoWay
                };

                // With no Row, nothing is bound, and EditValue stays cleared.
                if (Row != null)
                {
                    var pi = DataHelper.ExGetProperty(Row.GetType(), _cell.FieldName);
                    // When the row type has no property with that name, EditValue stays cleared.
                    if (pi == null) return;
                    MethodInfo setter = pi.GetSetMethod();
                    // GetSetMethod returns only a public setter, so a read-only or non-public
                    // setter makes the binding one-way and edits are not written back.
                    if (setter == null) fieldNameBinding.Mode = BindingMode.OneWay;
                    BindingOperations.SetBinding(this, EditValueProperty, fieldNameBinding);
                }
            }
        }

        private static void RowPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var sender = (CellData) obj;
            sender.OnRowChanged();
        }

        private static void EditValuePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var sender = (CellData) obj;
            // A null value shows as "", and any other value shows as its ToString text.
            sender.DisplayValue = e.NewValue == null ? "" : e.NewValue.ToString();
        }

        #endregion
    }
}

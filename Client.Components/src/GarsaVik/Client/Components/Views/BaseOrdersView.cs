/*
 * Extends the sortable view with a notification whenever the width of a grid column changes.
 * AttachColumnsWidthBinding binds ColumnsWidthProperty to a MultiBinding over each column's
 * ActualDataWidth. The property's coerce callback calls OnColumnsWidthChanged each time the
 * binding produces a value and always stores null. Dispose removes the bindings before the base
 * class detaches its handlers.
 */
using System;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Tools.Converters;

namespace GarsaVik.Client.Components.Views
{
    public abstract class BaseOrdersView : BaseGridSortableView
    {
        protected BaseOrdersView(object viewModel)
            : base(viewModel)
        {
        }

        /// <summary>
        /// The property is registered under the name "_". Its coerce callback calls the derived
        /// class and stores null, so no width value is kept.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ColumnsWidthProperty =
            System.Windows.DependencyProperty.Register("_", typeof (object), typeof (BaseOrdersView),
                new System.Windows.FrameworkPropertyMetadata(null, null, (d, baseValue) =>
                {
                    var view = (BaseOrdersView) d;
                    view.OnColumnsWidthChanged();
                    return null;
                }));

        protected virtual void DetachColumnsWidthBinding()
        {
            // ClearAllBindings removes every binding on this view, not only the width binding.
            BindingOperations.ClearAllBindings(this);
        }

        protected void AttachColumnsWidthBinding(GridColumnCollection columns)
        {
            var multiBinding = new MultiBinding();
            multiBinding.Converter = new FakeMultiConverter();

            // The column set is taken at the time of the call, so columns added later are not
            // watched unless the binding is attached again.
            foreach (var column in columns)
            {
                var binding = new Binding("ActualDataWidth");
                binding.Mode = BindingMode.OneWay;
                binding.Source = column;
                multiBinding.Bindings.Add(binding);
            }

            // SetBinding replaces any earlier binding on this property, so calling this again
            // rebinds to the new column set.
            SetBinding(ColumnsWidthProperty, multiBinding);
        }

        protected abstract void OnColumnsWidthChanged();

        public override void Dispose()
        {
            DetachColumnsWidthBinding();
            base.Dispose();
        }
    }
}

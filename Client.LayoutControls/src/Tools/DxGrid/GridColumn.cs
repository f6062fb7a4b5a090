using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    /// <summary>
    /// Grid column with its own default style key, so styles can target it apart from the
    /// DevExpress base column.
    /// </summary>
    public class GridColumn : DevExpress.Xpf.Grid.GridColumn
    {
        private BindingBase fieldBinding;
        static GridColumn()
        {
            // Makes WPF look up a style keyed on this derived type instead of reusing the base
            // column's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridColumn), new FrameworkPropertyMetadata(typeof(GridColumn)));
        }

        public GridColumn()
            : base()
        {

        }

        // modify the assigned binding for retrieving single values (see ClearBinding below)
        // and cache the modified binding in FieldBinding property
        internal BindingBase FieldBinding
        {
            get { return fieldBinding; }
            private set
            {
                fieldBinding = value;
            }
        }


        public BindingBase Binding
        {
            get { return base.Binding; }
            set
            {
                // Only the first assigned binding is cached; later assignments leave FieldBinding
                // as it is.
                if (FieldBinding == null)
                {
                    // ClearBinding rewrites the binding it is given, so it runs on the result of
                    // CloneBinding and not on the assigned value.
                    FieldBinding = BindingHelper.CloneBinding(value, null);
                    ClearBinding(FieldBinding);
                }
            }
        }

        /// <summary>
        /// Modify the binding so that its path is resolved relative to the row item
        /// </summary>
        private static void ClearBinding(BindingBase binding)
        {
            Binding bind = binding as Binding;
            if (bind != null)
            {
                // A path "Name" becomes "Row.Name". The prefix is added on every call, so the same
                // binding must go through here only once.
                if (bind.Path != null)
                {
                    // prefix the existing path so that it points into the row item
                    bind.Path.Path = "Row." + bind.Path.Path;
                    return;
                }
                // no path given: bind to the actual item itself
                bind.Path = new PropertyPath("Row");
                return;
            }
            // Nested bindings are rewritten recursively. Binding types other than Binding,
            // MultiBinding and PriorityBinding pass through unchanged.
            MultiBinding mbind = binding as MultiBinding;
            if (mbind != null)
            {
                foreach (var item in mbind.Bindings)
                {
                    ClearBinding(item);
                }
                return;
            }

            PriorityBinding pbind = binding as PriorityBinding;
            if (pbind != null)
            {
                foreach (var item in pbind.Bindings)
                {
                    ClearBinding(item);
                }
            }
        }

        bool alwaysAddToUI;
        public bool AlwaysAddToUI
        {
            get
            {
                return alwaysAddToUI;
            }
            set
            {
                alwaysAddToUI = value;
            }
        }


        /// <summary>
        /// Assumes the view's DataControl is a DxGridControl; any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        protected override void OnVisibleChanged()
        {
            base.OnVisibleChanged();
            if (this.View != null)
            {
                ((DxGridControl)(this.View.DataControl)).RestoreColumnsOrder();
            }
        }
    }
}

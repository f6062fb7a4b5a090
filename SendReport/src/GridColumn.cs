/*
 * Extends the grid column with a second binding, FieldBinding, that is a cloned copy of the
 * assigned binding with every path rooted at Row. The setter only fills FieldBinding on the first
 * assignment and reads back the base binding. Changing the column's visibility asks the owning
 * grid control to restore its default column order.
 */
using System.Windows;
using System.Windows.Data;

namespace SendReport
{
    /// <summary>
    /// Столбец с дополнительной привязкой FieldBinding для фильтров и т.д.
    /// Если выключена видимость - изменяет позицию столбца на последний, заменяя на следующий не ыидимый
    /// Всегда добавляется в ui
    /// Например для разных привязок, но одинаковых настроек.
    /// </summary>
    public class GridColumn : DevExpress.Xpf.Grid.GridColumn
    {
        internal BindingBase FieldBinding { get; private set; }

        public new BindingBase Binding
        {
            get { return base.Binding; }
            // Only the first assigned binding is cloned; later assignments are ignored.
            set
            {
                if (FieldBinding == null)
                {
                    FieldBinding = BindingHelper.CloneBinding(value, null);
                    NormalizeBinding(FieldBinding);
                }
            }
        }

        public bool AlwaysAddToUI { get; set; }

        /// <summary>
        /// Rewrites paths in place, e.g. "Name" becomes "Row.Name" and a missing path becomes
        /// "Row"; children of multi and priority bindings are handled recursively, and other
        /// binding kinds are left alone.
        /// </summary>
        private static void NormalizeBinding(BindingBase bindingBase)
        {
            var binding = bindingBase as Binding;
            if (binding != null)
            {
                if(binding.Path != null)
                    binding.Path.Path = "Row." + binding.Path.Path;
                else binding.Path = new PropertyPath("Row");
            }
            else
            {
                var multiBinding = bindingBase as MultiBinding;
                if (multiBinding != null)
                {
                    foreach (BindingBase child in multiBinding.Bindings)
                    {
                        NormalizeBinding(child);
                    }
                }
                else
                {
                    var pbinding = bindingBase as PriorityBinding;
                    if (pbinding != null)
                    {
                        foreach (BindingBase child in pbinding.Bindings)
                        {
                            NormalizeBinding(child);
                        }
                    }
                }
            }
        }

        protected override void OnVisibleChanged()
        {
            base.OnVisibleChanged();
            // The cast throws if the view's data control is not a DxGridControl.
            if (View != null) ((DxGridControl)View.DataControl).SetDefaultOrderOfColumns();
        }
    }
}

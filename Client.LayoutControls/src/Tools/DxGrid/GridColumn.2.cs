using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using NLog;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
	/// <summary>
	/// Кастомный класс колонки
	/// </summary>
	public class GridColumn : DevExpress.Xpf.Grid.GridColumn
	{
        /// <summary>
        /// Нормализованное свойство Binding
        /// </summary>
        /// <remarks>
        /// В билдере для каждой колонки задается свойство Binding вида "Row.FieldName" вместо "FieldName".
        /// При чтении свойства GridColumn.FieldName из Binding отсекается префикс "Row." и значение FieldName получается некорректным.
        /// Читаем оригинальное свойство Binding именно в FieldBinding.
        /// </remarks>
        internal BindingBase FieldBinding { get; private set; }

	    /// <summary>
	    /// The value is never passed to base.Binding; only the first assignment is kept, as a clone
	    /// with a "Row." path in FieldBinding.
	    /// </summary>
	    public new BindingBase Binding
	    {
	        get { return base.Binding; }
	        set
	        {
	            if (FieldBinding == null)
	            {
	                FieldBinding = BindingHelper.CloneBinding(value, null);
                    NormalizeBinding(FieldBinding);
                }
	        }
	    }

        static GridColumn()
        {
            FreezableDefaultStyleKeyProperty.OverrideMetadata(typeof(GridColumn), new FrameworkPropertyMetadata(typeof(GridColumn)));
        }

        /// <summary>
        /// Для строковых значений мы это сделать не можем, в поиске нужен полный путь
        /// </summary>
        /// <param name="bindingBase"></param>
        private static void NormalizeBinding(BindingBase bindingBase)
        {
            var binding = bindingBase as Binding;
            if (binding != null)
            {
                if (binding.Path != null)
                {
                    // Example: path "Name" becomes "Row.Name"; a binding without a path becomes
                    // "Row".
                    binding.Path.Path = "Row." + binding.Path.Path;
                }
                else
                {
                    binding.Path = new PropertyPath("Row");
                }
                return;
            }
            var multiBinding = bindingBase as MultiBinding;
            if (multiBinding != null)
            {
                foreach (var childBinding in multiBinding.Bindings)
                {
                    NormalizeBinding(childBinding);
                }
                return;
            }
            var priorityBinding = bindingBase as PriorityBinding;
            if (priorityBinding != null)
            {
                foreach (var childBinding in priorityBinding.Bindings)
                {
                    NormalizeBinding(childBinding);
                }
            }
        }

        /// <summary>
        /// каждый раз при скрытии/показе колонки автомачитски выставляем по дефолту
        /// </summary>
	    protected override void OnVisibleChanged()
	    {
	        base.OnVisibleChanged();

	        // Each show or hide restores the grid's default column order; View is null until the
	        // column is attached.
	        if (View != null)
	        {
	            var dxGridControl = ((DxGridControl) View.DataControl);
                dxGridControl.SetDefaultOrderOfColumns();
	        }
	    }

	    public bool AlwaysAddToUI { get; set; }
    }
}

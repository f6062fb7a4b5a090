/*
 * Extension method that walks up the logical tree from an element, starting with the element
 * itself, and returns the first object of type T, or null when none is found.
 */
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class ExLogicalTreeHelper
    {
        public static T FindLogicalParent<T>(this DependencyObject depObj) where T : DependencyObject
        {
            DependencyObject parent = depObj;
            var value = default(T);
            while (parent != null)
            {
                value = parent as T;
                if (value != null)
                    break;
                parent = LogicalTreeHelper.GetParent(parent);
            }
            return value;
        }
    }
}

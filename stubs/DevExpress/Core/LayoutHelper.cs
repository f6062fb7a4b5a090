// Stand-in for the DevExpress WPF controls: DevExpress.Xpf.Core.Native.LayoutHelper, which looks
// up the element tree.
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>
        /// The element itself or its nearest ancestor of type T, or null.
        /// </summary>
        public static T FindParentObject<T>(DependencyObject child) where T : DependencyObject
        {
            while (child != null && !(child is T))
                child = child is Visual ? VisualTreeHelper.GetParent(child) : LogicalTreeHelper.GetParent(child);
            return (T)child;
        }
    }
}

using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GarsaVik.Client.LayoutControls.Tools
{
    /// <summary>
    /// Walks the visual tree up and down, and measures elements with their margins.
    /// </summary>
    public static class ExVisualTreeHelper
    {
        /// <summary>
        /// The nearest element of type T at or above the given one, or null.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
                element = VisualTreeHelper.GetParent(element);
            return (T)element;
        }

        /// <summary>
        /// True when the element itself or one of its visual parents has one of the names.
        /// </summary>
        public static bool CanFindVisualParent(FrameworkElement element, params string[] names)
        {
            for (DependencyObject current = element; current != null; current = VisualTreeHelper.GetParent(current))
            {
                var frameworkElement = current as FrameworkElement;
                if (frameworkElement != null && System.Array.IndexOf(names, frameworkElement.Name) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Every descendant of type T, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                    yield return (T)child;
                foreach (var descendant in FindVisualChildren<T>(child))
                    yield return descendant;
            }
        }

        public static double ActualOuterWidth(FrameworkElement element)
        {
            return element.ActualWidth + element.Margin.Left + element.Margin.Right;
        }

        public static double ActualOuterHeight(FrameworkElement element)
        {
            return element.ActualHeight + element.Margin.Top + element.Margin.Bottom;
        }
    }
}

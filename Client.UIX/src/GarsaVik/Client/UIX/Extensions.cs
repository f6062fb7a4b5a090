using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GarsaVik.Client.UIX
{
    internal static class Extensions
    {
        /// <summary>
        /// Shows the element, or collapses it so that it takes no room.
        /// </summary>
        public static void SetVisible(this UIElement element, bool visible)
        {
            element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns once the dispatcher has run the work queued above the given priority.
        /// </summary>
        public static void DoEvents(this Dispatcher dispatcher, DispatcherPriority priority)
        {
            dispatcher.Invoke(priority, new Action(() => { }));
        }

        /// <summary>
        /// The element's place in its grid.
        /// </summary>
        public static void SetColumn(this UIElement element, int column)
        {
            Grid.SetColumn(element, column);
        }

        public static void SetRow(this UIElement element, int row)
        {
            Grid.SetRow(element, row);
        }

        public static void SetColumnSpan(this UIElement element, int span)
        {
            Grid.SetColumnSpan(element, span);
        }

        public static void AddIfMissing<T>(this ICollection<T> collection, T item)
        {
            if (!collection.Contains(item))
            {
                collection.Add(item);
            }
        }
    }
}

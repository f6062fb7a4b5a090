using System;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.DataHelpers
{
    /// <summary>
    /// Clean memory <see cref="IDisposable"/>'s references
    /// </summary>
    public static class Cleaner
    {
        /// <summary>
        /// Dispose the element's data context and the element itself
        /// </summary>
        /// <param name="obj">Element to clean up</param>
        public static void Dispose(object obj)
        {
            FrameworkElement diagram = obj as FrameworkElement;

            // Anything that is not a FrameworkElement, including null, is ignored.
            if (diagram == null)
            {
                return;
            }

            if (diagram.DataContext is IDisposable)
            {
                ((IDisposable)diagram.DataContext).Dispose();
            }

            // An element that is itself IDisposable is disposed after its data context.
            var target = diagram as IDisposable;
            if (target != null)
            {
                target.Dispose();
            }
        }
    }   
}

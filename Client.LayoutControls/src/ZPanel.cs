/*
 * Lays all children on top of one another in the same rectangle. The panel asks for the largest
 * child width and the largest child height, each taken on its own.
 */
namespace GarsaVik.Client.LayoutControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class ZPanel : Panel
    {
        public ZPanel()
        {
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var result = new Size();

            foreach (UIElement element in this.Children)
            {
                // Each child is offered the full available size. Children of 100x20 and 50x80 give
                // a desired size of 100x80. With no children the result is 0x0.
                element.Measure(availableSize);
                result.Height = Math.Max(
                                   result.Height, 
                                   element.DesiredSize.Height);
                result.Width = Math.Max(result.Width, element.DesiredSize.Width);
            }

            return result;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var rect = new Rect(finalSize);

            foreach (UIElement element in this.Children)
            {
                // Every child gets the whole final rectangle, so later children draw over earlier
                // ones unless Panel.ZIndex says otherwise.
                element.Arrange(rect);
            }

            return finalSize;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl
{
    /// <summary>
    /// Stack panel of tab headers. It remembers where each child was arranged, and while
    /// AnimationIsEnabled it slides a moved child from its old place to the new one.
    /// </summary>
    public class ExStackPanel : StackPanel
    {
        private static readonly Duration MoveDuration = new Duration(TimeSpan.FromMilliseconds(150));
        private readonly Dictionary<UIElement, Point> _positions = new Dictionary<UIElement, Point>();

        public bool AnimationIsEnabled { get; set; }

        /// <summary>
        /// The arranged position of a child within the panel, without any running slide.
        /// </summary>
        public Point GetPositionOf(UIElement element)
        {
            Point position;
            return _positions.TryGetValue(element, out position) ? position : new Point();
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var size = base.ArrangeOverride(arrangeSize);
            foreach (UIElement child in InternalChildren)
            {
                var offset = VisualTreeHelper.GetOffset(child);
                var position = new Point(offset.X, offset.Y);
                Point old;
                if (AnimationIsEnabled && _positions.TryGetValue(child, out old) && old != position)
                {
                    var transform = new TranslateTransform(old.X - position.X, old.Y - position.Y);
                    child.RenderTransform = transform;
                    transform.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(0, MoveDuration));
                    transform.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(0, MoveDuration));
                }
                _positions[child] = position;
            }
            return size;
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            var removed = visualRemoved as UIElement;
            if (removed != null)
                _positions.Remove(removed);
        }
    }
}

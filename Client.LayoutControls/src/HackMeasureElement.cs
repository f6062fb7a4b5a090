/*
 * Decorator that runs the normal measure pass on its child but always reports a fixed 1×1 desired
 * size to its parent, whatever the child or constraint.
 */
using System.Windows;
using System.Windows.Controls;
namespace GarsaVik.Client.LayoutControls
{
    public class HackMeasureElement : Decorator
    {

        public HackMeasureElement()
        {
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // The base call still measures the child against the full constraint, so the child's
            // DesiredSize is updated even though this element returns 1×1.
            Size result = base.MeasureOverride(constraint);
            return new Size(1.0, 1.0);
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }
    }
}

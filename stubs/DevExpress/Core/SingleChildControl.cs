// Stand-in for the DevExpress WPF controls: a control that shows one element it builds in code,
// as the stand-in's grid, view and editor do instead of the vendor's themed templates.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Hosts Child as its only visual and logical child.
    /// </summary>
    public abstract class SingleChildControl : Control
    {
        private FrameworkElement _child;

        protected FrameworkElement Child
        {
            get { return _child; }
            set
            {
                if (_child != null)
                {
                    RemoveVisualChild(_child);
                    RemoveLogicalChild(_child);
                }
                _child = value;
                if (_child != null)
                {
                    AddLogicalChild(_child);
                    AddVisualChild(_child);
                }
                InvalidateMeasure();
            }
        }

        protected override int VisualChildrenCount
        {
            get { return _child == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override IEnumerator LogicalChildren
        {
            get { return (_child == null ? new object[0] : new object[] { _child }).GetEnumerator(); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_child == null)
                return new Size();
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (_child != null)
                _child.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}

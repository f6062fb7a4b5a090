/*
 * A toolbar group whose template supplies separate collapsed and expanded parts, filled from three
 * UIElement properties. Each measure pass measures both parts unconstrained and stores how much
 * wider the expanded one is as Difference. OnApplyTemplate must run first, since the measure uses
 * the parts it looks up. A mouse press whose Source equals its OriginalSource closes the popup.
 */
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls.Interaction;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.LayoutControls.Controls.ToolBar
{
    /// <summary>
    /// Toolbar group with specified parameters.
    /// </summary>
    public sealed class CustomToolBarGroup : BaseToolBarGroup
    {
        public CustomToolBarGroup() 
        {
        }

        #region Dependency properties

        public static readonly DependencyProperty ExpandedContentProperty = DependencyProperty.Register("ExpandedContent", typeof(UIElement),
            typeof(CustomToolBarGroup),
            new PropertyMetadata(null));

        public static readonly DependencyProperty CollapsedContentProperty = DependencyProperty.Register("CollapsedContent", typeof(UIElement),
            typeof(CustomToolBarGroup),
            new PropertyMetadata(null));

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent", typeof(UIElement),
            typeof(CustomToolBarGroup),
            new PropertyMetadata(null));

        #endregion

        public UIElement ExpandedContent
        {
            get { return (UIElement)GetValue(ExpandedContentProperty); }
            set { SetValue(ExpandedContentProperty, value); }
        }

        public UIElement CollapsedContent
        {
            get { return (UIElement)GetValue(CollapsedContentProperty); }
            set { SetValue(CollapsedContentProperty, value); }
        }

        public UIElement PopupContent
        {
            get { return (UIElement)GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size childSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

            // Infinite size lets each part report its natural width, independent of the space the
            // group is actually given.
            collapsedContentPart.Measure(childSize);
            expandedContentPart.Measure(childSize);
            
            // Positive when the collapsed form is narrower. For example, collapsed 40 and expanded
            // 160 gives 120, a saving of 120.
            Difference = expandedContentPart.DesiredSize.Width - collapsedContentPart.DesiredSize.Width;
            // Only the base measure decides the group's own desired size; the two part
            // measurements above serve only to compute Difference.
            return base.MeasureOverride(constraint);
        }

        private UIElement collapsedContentPart;
        private UIElement expandedContentPart;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Both parts must exist in the template, since MeasureOverride calls Measure on them;
            // the casts also require each to be a UIElement.
            collapsedContentPart = (UIElement)this.GetTemplateChild("PartCollapsedContent");
            expandedContentPart = (UIElement)this.GetTemplateChild("PartExpandedContent");
           
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // While the popup holds the subtree capture, a press outside the group is delivered to
            // the group itself, so Source and OriginalSource match and the popup closes. Presses
            // on nested elements are retargeted and leave it open.
            if (e.Source == e.OriginalSource)
            {
                PopupIsOpen = false;
            }
        }

    }
}

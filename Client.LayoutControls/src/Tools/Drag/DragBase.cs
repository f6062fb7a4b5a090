/*
 * Turns a left-button press and drag into a two-stage gesture: the press records a start point
 * relative to the visual parent and captures the mouse, then each move checks whether the pointer
 * has travelled at least PerPixelLimit along the axes MoveDirection allows. Only after that
 * threshold is crossed does the control enter the "Moving" visual state and set IsDragAllowed,
 * which derived classes read in their overrides. Releasing the button clears every flag and
 * returns to "Stands", so each press starts fresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Controls.ExtendedGrid;

namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
    [TemplateVisualState(GroupName = "MoveStates", Name = "Stands")]
    [TemplateVisualState(GroupName = "MoveStates", Name = "Moving")]
    public class DragBase : Control
    {
        private bool mouseDown;
        private Point previousOutput;
        private FrameworkElement _parent;
        private bool isDragAllowed;
        private bool dragAllowedByPixelLimit;

        /// <summary>
        /// With isPreview true the handlers listen to the tunneling preview events, so they run
        /// before child elements see the mouse; otherwise the bubbling events are used.
        /// </summary>
        public DragBase(bool isPreview = false)
        {
            if (!isPreview)
            {
                AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDown));
                AddHandler(MouseMoveEvent, new MouseEventHandler(OnMouseMove));
                AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnMouseLeftButtonUp));
            }
            else 
            {
                AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDown));
                AddHandler(PreviewMouseMoveEvent, new MouseEventHandler(OnMouseMove));
                AddHandler(PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(OnMouseLeftButtonUp));
            }
        }
        
        public static readonly DependencyProperty MoveDirectionProperty =
            DependencyProperty.Register("MoveDirection", typeof (MoveDirection), typeof (DragBase),
                                        new FrameworkPropertyMetadata(MoveDirection.Both));
        public static readonly DependencyProperty PerPixelLimitProperty =
            DependencyProperty.Register("PerPixelLimit", typeof(double), typeof (DragBase),
            new FrameworkPropertyMetadata(4.0));
        protected bool IsDragAllowed
        {
            get { return isDragAllowed; }
            set { isDragAllowed = value; }
        }
        public MoveDirection MoveDirection
        {
            get { return (MoveDirection)GetValue(MoveDirectionProperty); }
            set { SetValue(MoveDirectionProperty, value); }
        }
        public double PerPixelLimit
        {
            get { return (double) GetValue(PerPixelLimitProperty); }
            set { SetValue(PerPixelLimitProperty, value); }
        }
        protected bool DragAllowedByPixelLimit
        {
            get { return dragAllowedByPixelLimit; }
            private set { dragAllowedByPixelLimit = value; }
        }
        public override void OnApplyTemplate()
        {
            ApplyTemplate();
            // The parent is the reference frame for every position read during a drag, so it is
            // looked up once the control sits in the visual tree.
            _parent = VisualTreeHelper.GetParent(this) as FrameworkElement;
        }
        protected virtual void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseDown = true;
            // This start point is never updated on move, so the threshold is measured from where
            // the button went down, not from the last move.
            previousOutput = e.GetPosition(_parent);
            var focus = Focus();
            // Capture keeps move and up events arriving even when the pointer leaves the control's
            // bounds.
            CaptureMouse();
            e.Handled = true;
        }
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!mouseDown)
                return;

            var currentOutput = e.GetPosition(_parent);
            if (!DragAllowedByPixelLimit)
            {
                // For Both, either axis reaching the limit is enough. With limit 4 and Horizontal,
                // a press at (10,10) then a move to (13,30) gives an X distance of 3 and returns
                // early; a move to (14,10) gives 4 and starts the drag.
                if ((MoveDirection == MoveDirection.Both && 
                    ((Math.Abs(previousOutput.X - currentOutput.X) >= PerPixelLimit) ||
                     (Math.Abs(previousOutput.Y - currentOutput.Y) >= PerPixelLimit))) ||
                    (MoveDirection == MoveDirection.Horizontal && 
                        (Math.Abs(previousOutput.X - currentOutput.X) >= PerPixelLimit)) ||
                    (MoveDirection == MoveDirection.Vertical && 
                        (Math.Abs(previousOutput.Y - currentOutput.Y) >= PerPixelLimit)))
                {
                    DragAllowedByPixelLimit = true;
                    VisualStateManager.GoToState(this, "Moving", true);
                }
                else
                    return;
            }
            // Reached on every move once the threshold has been passed, not only on the first.
            IsDragAllowed = true;
            e.Handled = true;
        }
        protected virtual void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mouseDown = false;
            // Resetting the threshold flag makes the next press cross PerPixelLimit again before
            // dragging.
            DragAllowedByPixelLimit = false;
            IsDragAllowed = false;
            ReleaseMouseCapture();
            VisualStateManager.GoToState(this, "Stands", true);
            e.Handled = true;
        }
    }
}

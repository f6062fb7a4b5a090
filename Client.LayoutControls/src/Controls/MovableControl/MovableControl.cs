/*
 * Lets the decorated content be dragged, but only after the pointer has rested on it for
 * InitialDelay. Mouse enter starts a timer, and its tick arms the control and shows an open hand.
 * An armed left press captures the mouse and builds a preview sized from the control plus Padding.
 * The preview is bound to DragData and handed to one static helper that every instance shares.
 * Each move is forwarded to that helper until it reports an effect. Then SortProcess resets all
 * drag state and DragCompletedCommand runs; button-up also ends in SortProcess.
 */
namespace GarsaVik.Client.LayoutControls.Controls.MovableControl
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;

    using global::Model.Client;

    using GarsaVik.Client.LayoutControls.Tools.Drag;

    using Cursors = GarsaVik.Client.LayoutControls.Tools.Theme.Cursors;

    public class MovableControl : Decorator
    {
        #region Fields

        /// <summary>
        /// Static, so every instance uses this one helper. Each press reassigns its preview
        /// element, so only the latest press's preview is held.
        /// </summary>
        private static readonly DragablePreviewHelper DpHelper = new DragablePreviewHelper { VerticalMouseHandleIsEnabled = true };

        /// <summary>
        /// Changing the template during a drag swaps it on the live preview through the callback.
        /// </summary>
        public static readonly DependencyProperty DragableDecoratorTemplateProperty = DependencyProperty.Register(
            "DragableDecoratorTemplate", 
            typeof(DataTemplate), 
            typeof(MovableControl), 
            new PropertyMetadata(null, DragableDecoratorPropertyChangedCallback));

        public static readonly DependencyProperty DragCompletedCommandProperty = DependencyProperty.Register(
            "DragCompletedCommand", 
            typeof(ICommand), 
            typeof(MovableControl), 
            new PropertyMetadata(null));

        public static readonly DependencyProperty DragStartedCommandProperty = DependencyProperty.Register(
            "DragStartedCommand", 
            typeof(ICommand), 
            typeof(MovableControl), 
            new PropertyMetadata(null));

        public static readonly DependencyProperty DragDataProperty = DependencyProperty.Register(
            "DragData", 
            typeof(object), 
            typeof(MovableControl), 
            new PropertyMetadata(null));

        public static readonly DependencyProperty InitialDelayProperty = DependencyProperty.Register(
            "InitialDelay", 
            typeof(TimeSpan), 
            typeof(MovableControl), 
            new PropertyMetadata(TimeSpan.FromSeconds(0.25)));

        /// <summary>
        /// Used only to size the drag preview. For example, ActualWidth 100 with Left 5 and Right 5
        /// gives a preview 110 wide.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register(
            "Padding", 
            typeof(Thickness), 
            typeof(MovableControl), 
            new PropertyMetadata(new Thickness()));

        /// <summary>
        /// True from an armed press until SortProcess. While true, leaving the control keeps the
        /// cursor override.
        /// </summary>
        private bool isMouseButtonPress;

        /// <summary>
        /// Set by the timer tick once the delay has passed. It is cleared on mouse leave and by
        /// SortProcess, and a press only starts a drag while it is true.
        /// </summary>
        private bool isMouseMove;

        private readonly DispatcherTimer dragReadinessTimer;

        /// <summary>
        /// Exists only between an armed press and SortProcess; otherwise null.
        /// </summary>
        private ContentControl _dragableDecorator;
        #endregion

        public MovableControl()
        {
            // The interval is read again from InitialDelay on each mouse enter. The timer then waits stopped
            // until the mouse enters.
            this.dragReadinessTimer = new DispatcherTimer(this.InitialDelay, DispatcherPriority.Background, this.TimerOnTick, Dispatcher.CurrentDispatcher);
            this.dragReadinessTimer.Stop();
        }

        public DataTemplate DragableDecoratorTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(DragableDecoratorTemplateProperty);
            }

            set
            {
                this.SetValue(DragableDecoratorTemplateProperty, value);
            }
        }

        public ICommand DragCompletedCommand
        {
            get
            {
                return (ICommand)this.GetValue(DragCompletedCommandProperty);
            }

            set
            {
                this.SetValue(DragCompletedCommandProperty, value);
            }
        }

        public ICommand DragStartedCommand
        {
            get
            {
                return (ICommand)this.GetValue(DragStartedCommandProperty);
            }

            set
            {
                this.SetValue(DragStartedCommandProperty, value);
            }
        }

        public object DragData
        {
            get
            {
                return this.GetValue(DragDataProperty);
            }

            set
            {
                this.SetValue(DragDataProperty, value);
            }
        }

        public TimeSpan InitialDelay
        {
            get
            {
                return (TimeSpan)this.GetValue(InitialDelayProperty);
            }

            set
            {
                this.SetValue(InitialDelayProperty, value);
            }
        }

        public Thickness Padding
        {
            get
            {
                return (Thickness)this.GetValue(PaddingProperty);
            }

            set
            {
                this.SetValue(PaddingProperty, value);
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // A timer that is already counting keeps its current delay instead of restarting it.
            if (this.dragReadinessTimer.IsEnabled)
            {
                return;
            }

            // Read again on each hover, so a changed InitialDelay applies from the next entry.
            this.dragReadinessTimer.Interval = this.InitialDelay;
            this.dragReadinessTimer.Start();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving before the tick cancels arming. Leaving after the tick disarms, so the next
            // hover must wait the full delay again.
            this.dragReadinessTimer.Stop();
            this.isMouseMove = false;
            if (!this.isMouseButtonPress)
            {
                Mouse.OverrideCursor = null;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // A press before the delay has elapsed passes through unhandled, so ordinary clicks
            // reach the content.
            if (!this.isMouseMove)
            {
                return;
            }

            // Capture keeps move and button-up events coming here after the pointer leaves the
            // control's bounds.
            Mouse.Capture(this);
            Mouse.OverrideCursor = Cursors.ClosedHand;
            this.isMouseButtonPress = true;

            this._dragableDecorator = new ContentControl
                                 {
                                     Width = this.ActualWidth + this.Padding.Left + this.Padding.Right, 
                                     Height = this.ActualHeight + this.Padding.Top + this.Padding.Bottom, 
                                     ContentTemplate = this.DragableDecoratorTemplate, 
                                 };

            this.AddLogicalChild(this._dragableDecorator);
            // Source is this control, so the preview shows DragData whatever its DataContext is.
            // It also follows later changes to DragData.
            this._dragableDecorator.SetBinding(ContentPresenter.ContentProperty, new Binding("DragData") { Source = this });

            // The shared helper must hold this press's preview before it receives the press.
            DpHelper.AbornerElement = this._dragableDecorator;
            DpHelper.OnMouseButtonDown(this, e);
            // Marked handled so ancestors do not also react to the press that started the drag.
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves without an armed press, or with no DragData, do nothing.
            if (!this.isMouseButtonPress || this.DragData == null)
            {
                return;
            }

            // The code treats null as a drag still in progress and a value as the drag's final
            // effect.
            DragDropEffects? dragDropEffects = DpHelper.OnMouseMove(this, e, this.DragData);
            var dto = this.DragData as DragDTO;
            if (dto != null)
            {
                // Runs on every forwarded move while DragData is a DragDTO of this type, with a
                // null parameter.
                if (dto.Type == typeof(TextFileScopeFunctionType))
                {
                    if (this.DragStartedCommand != null)
                    {
                        this.DragStartedCommand.Execute(null);
                    }
                }
            }

            if (dragDropEffects == null)
            {
                return;
            }

            // Cleanup comes first, so capture and the cursor override are released before the
            // completion command runs.
            this.SortProcess();

            if (this.DragCompletedCommand != null)
            {
                // The final effect is passed as the parameter to both CanExecute and Execute.
                if (this.DragCompletedCommand.CanExecute(dragDropEffects.Value))
                {
                    this.DragCompletedCommand.Execute(dragDropEffects.Value);
                }
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            DpHelper.OnMouseButtonUp(this, e);
            // SortProcess accepts a null preview, so this also runs after a plain click or a press
            // that never armed.
            this.SortProcess();
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            // Takes over drag cursor feedback. A Move effect leaves the current cursor as it is,
            // and any other effect shows the closed hand.
            e.UseDefaultCursors = false;
            e.Handled = true;
            if (e.Effects == DragDropEffects.Move)
            {
                return;
            }

            Mouse.SetCursor(Cursors.ClosedHand);
        }

        /// <summary>
        /// Resets every piece of drag state. Clearing the bindings and the template drops the
        /// preview's link to DragData and to this control before the reference is released.
        /// </summary>
        private void SortProcess()
        {
            if (this._dragableDecorator != null)
            {
                BindingOperations.ClearAllBindings(this._dragableDecorator);
                this._dragableDecorator.ContentTemplate = null;
            }

            this._dragableDecorator = null;

            Mouse.OverrideCursor = null;
            this.isMouseMove = false;
            this.isMouseButtonPress = false;
            Mouse.Capture(null);
        }

        /// <summary>
        /// Affects only a live preview. A value that is not a DataTemplate clears its template.
        /// </summary>
        private void ShowResource(object newTemplate)
        {
            if (this._dragableDecorator != null)
            {
                this._dragableDecorator.ContentTemplate = newTemplate as DataTemplate;
            }
        }

        private static void DragableDecoratorPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var control = (MovableControl)obj;
            control.ShowResource(e.NewValue);
        }

        /// <summary>
        /// Arms the control and stops the timer, so it fires at most once per hover.
        /// </summary>
        private void TimerOnTick(object sender, EventArgs e)
        {
            Mouse.OverrideCursor = Cursors.OpenHand;
            this.isMouseMove = true;
            this.dragReadinessTimer.Stop();
        }
    }
}

/*
 * A templated tab header that switches visual states as IsChecked changes and can animate its
 * width or height along the parent ExStackPanel's orientation. OnApplyTemplate requires
 * PART_MainContainer, applies the current checked state without transitions and looks up the close
 * button. Later IsChecked changes go through the static callback to OnIsCheckedChanged, which
 * updates the states and scrolls a checked header into view, but only once a parent panel is
 * present. SortProcess and ShowResource share the sizeAnimation field; AnimationOnCompleted
 * removes the animation and clears the field so that the next call builds a fresh one from current
 * sizes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Tools;
using System.Windows.Media.Animation;
using GarsaVik.Framework;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl
{
    [TemplatePart(Name = TPMainContainer, Type = typeof(FrameworkElement))]
    [TemplateVisualState(GroupName = "CheckedStates", Name = "BaseState")]
    [TemplateVisualState(GroupName = "CheckedStates", Name = "CheckedHorizontal")]
    [TemplateVisualState(GroupName = "CheckedStates", Name = "CheckedVertical")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Checked")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Unchecked")]
    [ContentProperty("Content")]
    public class ExTabItemHeader : ContentControl
    {
        #region Constants

        private const string TPMainContainer = "PART_MainContainer";

        #endregion //Constants

        #region Dependency properties

        /// <summary>
        /// Changing IsChecked triggers a new measure and arrange pass, because the checked states
        /// may change the header's size.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool),
            typeof(ExTabItemHeader),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange, IsCheckedPropertyChangedCallback));

        public static readonly DependencyProperty BackgroundSelectedProperty = DependencyProperty.Register("BackgroundSelected", typeof(Brush),
            typeof(ExTabItemHeader),
            new PropertyMetadata(null));

        public static readonly DependencyProperty IsProgrammingTabProperty = DependencyProperty.Register("IsProgrammingTab", typeof (bool),
            typeof (ExTabItemHeader),
            new PropertyMetadata(false));

        #endregion

        #region Common stuff

        /// <summary>
        /// Both names are handed to the ancestor lookup in IsDragDecorator, so a hit inside either
        /// element counts as a drag handle.
        /// </summary>
        private static readonly string[] PartDragDecoratorName = new[] { TPMainContainer, "PartDragDecorator" };
        public static string PartCloseButtonName = "PART_CloseButton";

        private DoubleAnimation sizeAnimation;

        static ExTabItemHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExTabItemHeader),
                new FrameworkPropertyMetadata(typeof(ExTabItemHeader)));
        }

        public ExTabItemHeader()
        {
        }

        /// <summary>
        /// Casts the result of FindVisualParent to ExStackPanel; every orientation check in this
        /// class reads it.
        /// </summary>
        private ExStackPanel Panel { get { return (ExStackPanel)this.FindVisualParent(); } }

        /// <summary>
        /// Gets or sets the MainContainer
        /// </summary>
        internal FrameworkElement MainContainer { get; private set; }

        /// <summary>
        /// Gets or sets the IsChecked
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        public Brush BackgroundSelected
        {
            get { return (Brush)GetValue(BackgroundSelectedProperty); }
            set { SetValue(BackgroundSelectedProperty, value); }
        }

        public bool IsProgrammingTab
        {
            get { return (bool)GetValue(IsProgrammingTabProperty);}
            set { SetValue(IsProgrammingTabProperty, (object)value);}
        }

        public Button PartCloseButton
        {
            get; private set;
        }

        /// <summary>
        /// The item is passed as a FrameworkElement, so anything of another type reaches the helper
        /// as null; the lookup uses the close button's part name.
        /// </summary>
        internal static bool CanFindCloseButton(object item)
        {
            return ExVisualTreeHelper.CanFindVisualParent(item as FrameworkElement, PartCloseButtonName);
        }

        internal static bool IsDragDecorator(object obj)
        {
            return ExVisualTreeHelper.CanFindVisualParent(obj as FrameworkElement, PartDragDecoratorName);
        }

        /// <summary>
        /// Measures at infinite size, then arranges at the desired size, so that ActualWidth or
        /// ActualHeight holds the header's natural size before it becomes the animation target. The
        /// size then grows from 0 to that value over 0.3 s.
        /// </summary>
        internal void SortProcess()
        {
            bool isHor = Panel.Orientation == Orientation.Horizontal;
            this.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));

            this.Arrange(new Rect(0, 0, this.DesiredSize.Width, this.DesiredSize.Height));

            // An animation that is already running is reused as it is, so its from and to values
            // stay those of the call that created it.
            if (this.sizeAnimation == null)
            {
                this.sizeAnimation = new DoubleAnimation(0d, isHor ? this.ActualWidth : this.ActualHeight, new Duration(TimeSpan.FromSeconds(0.3)));
                this.sizeAnimation.EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut };
                
                this.sizeAnimation.Completed += this.AnimationOnCompleted;
            }
            DependencyProperty sizeProperty = isHor ? FrameworkElement.WidthProperty : FrameworkElement.HeightProperty;

            this.BeginAnimation(sizeProperty, this.sizeAnimation);
        }

        /// <summary>
        /// Uses the same size animation field as SortProcess, so if a growing animation from
        /// SortProcess has not completed yet, that one is restarted instead of a shrinking one.
        /// </summary>
        internal void ShowResource()
        {
            bool isHor = Panel.Orientation == Orientation.Horizontal;

            if (this.sizeAnimation == null)
            {
                // Shrinks from the current size to 0 over 0.3 s.
                this.sizeAnimation = new DoubleAnimation(isHor ? this.ActualWidth : this.ActualHeight, 0d, new Duration(TimeSpan.FromSeconds(0.3)));
                this.sizeAnimation.EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut };
                
                this.sizeAnimation.Completed += this.AnimationOnCompleted;
            }
            DependencyProperty sizeProperty = isHor ? FrameworkElement.WidthProperty : FrameworkElement.HeightProperty;

            this.BeginAnimation(sizeProperty, this.sizeAnimation);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without PART_MainContainer is rejected with TemplatePartException before
            // any state is applied.
            this.MainContainer = this.GetTemplateChild(TPMainContainer) as FrameworkElement;
            if (this.MainContainer == null) throw new TemplatePartException(TPMainContainer, this);

            // Passes animate false, so the initial checked look appears at once rather than
            // through a transition.
            this.UpdateCheckedState(this.IsChecked, false);

            // FindName returns null when the template has no PART_CloseButton, which leaves
            // PartCloseButton null; an element of another type makes the cast throw.
            this.PartCloseButton = (Button)this.Template.FindName(PartCloseButtonName, this);
        }

        private void OnIsCheckedChanged(bool oldValue, bool newValue)
        {
            // Without a parent panel the state is applied later by OnApplyTemplate.
            if (this.Panel == null) return;

            this.UpdateCheckedState(newValue);
            if (this.IsChecked)
            {
                // Passes the whole render area, so a checked header that is partly scrolled out is
                // moved fully into view.
                this.BringIntoView(new Rect(this.RenderSize));
            }
        }

        /// <summary>
        /// Sets one state in each of two groups. For example, show true in a horizontal panel gives
        /// Checked and CheckedHorizontal, and show false gives Unchecked and BaseState.
        /// </summary>
        private void UpdateCheckedState(bool show, bool animate = true)
        {
            bool isHor = Panel.Orientation == Orientation.Horizontal;
            String stateName = show ? "Checked" : "Unchecked";
            bool r = VisualStateManager.GoToState(this, stateName, animate);
            VisualStateManager.GoToState(this,
                            show
                                ? (isHor ? "CheckedHorizontal" : "CheckedVertical")
                                : "BaseState", animate);
        }

        /// <summary>
        /// Passing null to BeginAnimation removes the animation, so Width or Height returns to its
        /// base value instead of holding the final animated value. Both properties are cleared
        /// because the handler does not track which one was animated.
        /// </summary>
        private void AnimationOnCompleted(object sender, EventArgs eventArgs)
        {
            this.BeginAnimation(FrameworkElement.WidthProperty, null);
            this.BeginAnimation(FrameworkElement.HeightProperty, null);
            this.sizeAnimation.Completed -= this.AnimationOnCompleted;
            this.sizeAnimation = null;
        }

        private static void IsCheckedPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var header = (ExTabItemHeader)obj;
            header.OnIsCheckedChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        #endregion Common stuff
    }
}

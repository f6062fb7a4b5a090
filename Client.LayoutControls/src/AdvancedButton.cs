/*
 * Implements a button that shows two separate content values, ContentDefault and ContentActive,
 * each hosted in its own named Decorator from the control template. Changing either property goes
 * from a static change callback to the instance handler, then to ChangeContent, which detaches the
 * old value and places the new one. If the template has not been applied yet, the decorator fields
 * are still null, so the new value is only added as a logical child; OnApplyTemplate later moves
 * it into its decorator. HandleMouseEvents controls whether left-button presses are marked
 * handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaVik.Client.LayoutControls
{
    [TemplateVisualState(GroupName = "CheckedStates", Name = "BaseState")]
    public class AdvancedButton : Button
    {
        public AdvancedButton()
        {
        }

        /// <summary>
        /// Null until OnApplyTemplate finds a Decorator named "DecoratorDefault" in the template;
        /// it stays null if the template lacks one.
        /// </summary>
        private Decorator _decoratorDefault;

        private Decorator _decoratorActive;

        public static readonly DependencyProperty ContentDefaultProperty
            = DependencyProperty.Register("ContentDefault", typeof(object), typeof(AdvancedButton),
                                          new PropertyMetadata(null, ContentDefaultPropertyChangedCallback));

        public static readonly DependencyProperty ContentActiveProperty
            = DependencyProperty.Register("ContentActive", typeof(object), typeof(AdvancedButton),
                                          new PropertyMetadata(null, ContentActivePropertyChangedCallback));

        public static readonly DependencyProperty HandleMouseEventsProperty =
            DependencyProperty.Register("HandleMouseEvents", typeof(bool), typeof(AdvancedButton),
                                        new PropertyMetadata(false));

        static AdvancedButton()
        {
            // Makes WPF look up the default theme style keyed on AdvancedButton instead of Button,
            // which supplies the template holding the two decorators.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AdvancedButton),
                new FrameworkPropertyMetadata(typeof(AdvancedButton)));
        }

        public object ContentActive
        {
            get { return GetValue(ContentActiveProperty); }
            set { SetValue(ContentActiveProperty, value); }
        }

        public object ContentDefault
        {
            get { return GetValue(ContentDefaultProperty); }
            set { SetValue(ContentDefaultProperty, value); }
        }

        public bool HandleMouseEvents
        {
            get { return (bool) GetValue(HandleMouseEventsProperty); }
            set { SetValue(HandleMouseEventsProperty, value); }
        }

        private void ContentDefaultChanged(object oldValue, object newValue)
        {
            ChangeContent(_decoratorDefault, oldValue, newValue);
        }

        private void ContentActiveChanged(object oldValue, object newValue)
        {
            ChangeContent(_decoratorActive, oldValue, newValue);
        }

        /// <summary>
        /// Shared by both content properties; only the target decorator differs.
        /// </summary>
        private void ChangeContent(Decorator decorator, object oldValue, object newValue)
        {
            // Unset data context of old value
            if (oldValue != null)
            {
                // Only dependency objects carry a DataContext to clear; plain values such as
                // strings skip this step.
                var oldDependencyObject = oldValue as DependencyObject;
                if (oldDependencyObject != null)
                    oldDependencyObject.ClearValue(FrameworkElement.DataContextProperty);
            }

            RemoveLogicalChild(oldValue);
            // Adding every new value as a logical child keeps it in the button's logical tree even
            // while no decorator exists to host it.
            AddLogicalChild(newValue);

            // Move new value from the button to the decorator
            if (newValue != null && decorator != null)
            {
                var newElement = newValue as UIElement;
                if (newElement != null)
                {
                    // A UIElement cannot stay a logical child of the button once the decorator
                    // owns it, so the link is removed before assigning Decorator.Child.
                    RemoveLogicalChild(newElement);
                    decorator.Child = newElement;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            // Override the button's OnApplyTemplate meethod. The button template does not contain ContentPresenter
            // anymore. Instead it contains to decorators called 'DecoratorDefault' and 'DecoratorActive'.

            base.OnApplyTemplate();

            // The "as" casts yield null if a part is missing or is not a Decorator, and the null
            // checks below then skip placing that content.
            _decoratorDefault = GetTemplateChild("DecoratorDefault") as Decorator;
            _decoratorActive = GetTemplateChild("DecoratorActive") as Decorator;

            if (ContentDefault != null && _decoratorDefault != null)
            {
                RemoveLogicalChild(ContentDefault);
                // A non-UIElement value such as a string becomes null here, so the decorator is
                // left empty.
                _decoratorDefault.Child = ContentDefault as UIElement;
            }

            if (ContentActive != null && _decoratorActive != null)
            {
                RemoveLogicalChild(ContentActive);
                _decoratorActive.Child = ContentActive as UIElement;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base handler runs first, so any standard button press logic is done before
            // Handled is changed.
            base.OnMouseLeftButtonDown(e);

            // By default the Click event of the button is not
            // fired when one of the decorators is clicked.
            // HandleMouseEvents-property overrides this behavior.
            if (HandleMouseEvents)
                e.Handled = true;
        }

        private static void ContentDefaultPropertyChangedCallback(DependencyObject obj,
                                                                  DependencyPropertyChangedEventArgs e)
        {
            // The callback receives the generic DependencyObject; the cast guard keeps the
            // instance handler from running on anything that is not an AdvancedButton.
            var sender = obj as AdvancedButton;

            if (sender == null)
                return;

            sender.ContentDefaultChanged(e.OldValue, e.NewValue);
        }

        private static void ContentActivePropertyChangedCallback(DependencyObject obj,
                                                                 DependencyPropertyChangedEventArgs e)
        {
            var sender = obj as AdvancedButton;

            if (sender == null)
                return;

            sender.ContentActiveChanged(e.OldValue, e.NewValue);
        }
    }
}

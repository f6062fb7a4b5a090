/*
 * A TextBox that switches between the NormalText and FadeText visual states as keyboard focus
 * enters or leaves it, provided IsFadeText is true, which is its default. Applying the template
 * puts it into NormalText unless validation reports an error. After that, each focus change picks
 * FadeText while focus is inside and NormalText once it leaves.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.LayoutControls
{
    [TemplateVisualState(GroupName = "TextStates", Name = "NormalText")]
    [TemplateVisualState(GroupName = "TextStates", Name = "FadeText")]
    public class AdvancedTextBox : TextBox
    {
        public static readonly DependencyProperty IsFadeTextProperty = DependencyProperty.Register("IsFadeText",
            typeof(bool), typeof(AdvancedTextBox), new PropertyMetadata(true));

        static AdvancedTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AdvancedTextBox), new FrameworkPropertyMetadata(typeof(AdvancedTextBox)));
        }

        public AdvancedTextBox()
        {
            // args.NewValue is the new IsKeyboardFocusWithin value, so true means focus has just
            // moved into the box or one of its children.
            IsKeyboardFocusWithinChanged += (sender, args) => OnIsFadeTextChanged((bool)args.NewValue);
        }

        public bool IsFadeText
        {
            get => (bool)GetValue(IsFadeTextProperty);
            set => SetValue(IsFadeTextProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (!Validation.GetHasError(this))
                VisualStateManager.GoToState(this, "NormalText", true);
        }

        private void OnIsFadeTextChanged(bool value)
        {
            // With IsFadeText false, focus changes leave the current visual state as it is.
            if (!IsFadeText)
                return;

            VisualStateManager.GoToState(this, value ? "FadeText" : "NormalText", true);
        }
    }
}

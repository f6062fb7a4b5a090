/*
 * Percentage entry box that keeps its Text as digits followed by '%' and mirrors that number in
 * the Value dependency property, clamped to MinValue..MaxValue. Typed input is checked after it is
 * applied. OnPreviewTextInput saves the text and caret first, and OnTextChanged then either
 * restores that saved state or rewrites the text from the clamped number. The updating flag is set
 * only inside UpdateTextProperty, and it keeps the Value callback and nested TextChanged events
 * from feeding back into each other. Arrow keys and the mouse wheel step Value by one, and that
 * change reaches Text through the Value callback.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaVik.Client.LayoutControls
{
    public class TextBoxNumeric : TextBox
    {
        /// <summary>
        /// Text and caret position saved before each text input, so they can be restored when the
        /// resulting text fails validation.
        /// </summary>
        private int caretIndex;
        private string previousText;

        /// <summary>
        /// True while UpdateTextProperty writes Value and Text, so the change notifications those
        /// writes raise are ignored.
        /// </summary>
        private bool updating;

        /// <summary>
        /// Value has no coerce callback, so the property system does not clamp it; it is clamped
        /// only when text is parsed.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
            typeof(int), typeof(TextBoxNumeric),
            new PropertyMetadata(default(int), ValuePropertyChangedCallback));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue",
            typeof(int), typeof(TextBoxNumeric), new PropertyMetadata(0, MinValuePropertyChangedCallback));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue",
            typeof(int), typeof(TextBoxNumeric), new PropertyMetadata(100, MaxValuePropertyChangedCallback));

        static TextBoxNumeric()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBoxNumeric),
                new FrameworkPropertyMetadata(typeof(TextBoxNumeric)));
        }

        public int Value
        {
            get { return (int) GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int MinValue
        {
            get { return (int) GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public int MaxValue
        {
            get { return (int) GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Runs before the typed text is applied, so the saved text is the state to fall back to.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            previousText = Text;
            caretIndex = CaretIndex;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (updating)
            {
                return;
            }

            // Appending the sign raises a nested TextChanged, which runs the remaining checks on
            // the completed text.
            if (Text.IndexOf('%') == -1)
            {
                Text += '%';
            }

            //Validate (check format of number with REGEX)
            if (!ValidateText(Text))
            {
                Text = previousText;
                CaretIndex = caretIndex;
                return;
            }

            //Get number part of Text property
            int intPart;
            // An empty number part, as in "%", fails to parse and leaves intPart at 0, which is
            // then clamped up to MinValue.
            bool result = int.TryParse(Text.Substring(0, Text.IndexOf('%')), out intPart);

            // With MaxValue 100, the text "150%" gives 150, which is clamped to 100, and the text
            // is rewritten as "100%".
            if (intPart < MinValue)
            {
                intPart = MinValue;
            }
            else if (intPart > MaxValue)
            {
                intPart = MaxValue;
            }

            UpdateTextProperty(intPart);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // At a bound the key is left unhandled, so the base TextBox still receives it.
            if (e.Key == Key.Up)
            {
                if (Value < MaxValue)
                {
                    Value = Value + 1;
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Down)
            {
                if (Value > MinValue)
                {
                    Value = Value - 1;
                    e.Handled = true;
                }
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // Each wheel event moves one step, whatever the size of Delta, and the event is always
            // marked handled.
            if (e.Delta > 0)
            {
                if (Value < MaxValue)
                {
                    Value = Value + 1;
                }
            }
            else if (e.Delta < 0)
            {
                if (Value > MinValue)
                {
                    Value = Value - 1;
                }
            }

            e.Handled = true;
        }

        private void UpdateTextProperty(int value)
        {
            // With the flag set, the Value callback and the TextChanged raised by setting Text
            // both return early, which prevents recursion.
            updating = true;
            Value = value;
            Text = Value + "%";
            updating = false;
        }

        private static bool ValidateText(string text)
        {
            // Matches only digits followed by a single trailing '%', and a bare "%" also matches.
            return Regex.IsMatch(text, @"(^[0-9]*%$)");
        }

        private static void ValuePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var t = d as TextBoxNumeric;

            if (t == null || t.updating)
            {
                return;
            }

            // For changes made from outside, Text is set to the bare number; OnTextChanged then
            // appends '%', clamps the number and writes Value back.
            var value = (args.NewValue + "%");

            if (t.Text != value)
            {
                t.Text = args.NewValue.ToString();
                t.previousText = value;
            }
        }

        private static void MinValuePropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
        }

        private static void MaxValuePropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
        }
    }
}

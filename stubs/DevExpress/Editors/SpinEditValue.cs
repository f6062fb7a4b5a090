// Stand-in for the DevExpress WPF controls: what SpinEdit adds to the text editor: its value is a
// number (whole unless IsFloatValue), and EditValueChanging lets handlers see or cancel a change.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }

        /// <summary>
        /// Set to keep the old value.
        /// </summary>
        public bool IsCancel { get; set; }
    }

    public partial class SpinEdit
    {
        public static readonly DependencyProperty IsFloatValueProperty =
            DependencyProperty.Register("IsFloatValue", typeof(bool), typeof(SpinEdit), new PropertyMetadata(true));

        public event EditValueChangingEventHandler EditValueChanging;

        public bool IsFloatValue
        {
            get { return (bool)GetValue(IsFloatValueProperty); }
            set { SetValue(IsFloatValueProperty, value); }
        }

        /// <summary>
        /// The shown text.
        /// </summary>
        public string Text
        {
            get { return DisplayText; }
        }

        /// <summary>
        /// Typed text becomes a decimal (rounded when not IsFloatValue), empty text null; a
        /// cancelled change keeps the old value and its text.
        /// </summary>
        protected override object CoerceEditValue(DependencyObject d, object value)
        {
            var text = value as string;
            if (text != null)
            {
                decimal number;
                if (text.Trim().Length == 0)
                    value = null;
                else if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
                    value = IsFloatValue ? number : Math.Round(number);
                else
                    return EditValue;
            }
            var oldValue = EditValue;
            var handler = EditValueChanging;
            if (handler != null && !Equals(oldValue, value))
            {
                var args = new EditValueChangingEventArgs(oldValue, value);
                handler(this, args);
                if (args.IsCancel)
                {
                    var oldText = Convert.ToString(oldValue, CultureInfo.CurrentCulture);
                    Dispatcher.BeginInvoke(new Action(() => ((TextBox)EditCore).Text = oldText));
                    return oldValue;
                }
            }
            return value;
        }
    }
}

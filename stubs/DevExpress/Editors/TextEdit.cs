// Stand-in for the DevExpress WPF controls: TextEdit of DevExpress.Xpf.Editors, a text box whose
// EditValue follows the typed text (parsed by Mask for MaskType.DateTime).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Editors
{
    public enum MaskType
    {
        None,
        DateTime,
        Numeric
    }

    public class TextEdit : SingleChildControl
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(TextEdit),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((TextEdit)d).OnEditValueChanged(), (d, value) => ((TextEdit)d).CoerceEditValue(d, value)));

        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(TextEdit),
                new PropertyMetadata(null, (d, e) => ((TextEdit)d).OnEditValueChanged()));

        public static readonly DependencyProperty MaskTypeProperty =
            DependencyProperty.Register("MaskType", typeof(MaskType), typeof(TextEdit),
                new PropertyMetadata(MaskType.None, (d, e) => ((TextEdit)d).OnEditValueChanged()));

        private readonly TextBox _textBox;
        private bool _updatingText;

        public TextEdit()
        {
            _textBox = new TextBox();
            _textBox.TextChanged += OnTextChanged;
            Child = _textBox;
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public MaskType MaskType
        {
            get { return (MaskType)GetValue(MaskTypeProperty); }
            set { SetValue(MaskTypeProperty, value); }
        }

        /// <summary>
        /// The inner text box that is edited.
        /// </summary>
        public FrameworkElement EditCore
        {
            get { return _textBox; }
        }

        public string DisplayText
        {
            get { return _textBox.Text; }
        }

        /// <summary>
        /// Called with the new text each time the shown text changes.
        /// </summary>
        protected virtual void OnDisplayTextChanged(string displayText)
        {
        }

        /// <summary>
        /// Every value assigned to EditValue passes through here first.
        /// </summary>
        protected virtual object CoerceEditValue(DependencyObject d, object value)
        {
            return value;
        }

        private bool IsDateMask
        {
            get { return MaskType == MaskType.DateTime && !string.IsNullOrEmpty(Mask); }
        }

        private void OnEditValueChanged()
        {
            if (_updatingText)
                return;
            var value = EditValue;
            var text = value == null ? string.Empty
                : IsDateMask && value is DateTime ? ((DateTime)value).ToString(Mask, CultureInfo.CurrentCulture)
                : Convert.ToString(value, CultureInfo.CurrentCulture);
            _updatingText = true;
            _textBox.Text = text;
            _updatingText = false;
            OnDisplayTextChanged(text);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_updatingText)
                return;
            var text = _textBox.Text;
            _updatingText = true;
            DateTime date;
            if (!IsDateMask)
                EditValue = text;
            else if (DateTime.TryParseExact(text, Mask, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                EditValue = date;
            _updatingText = false;
            OnDisplayTextChanged(text);
        }
    }
}

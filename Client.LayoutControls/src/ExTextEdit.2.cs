/*
 * Extends the DevExpress TextEdit with an ExEditValue property that follows EditValue. Coercion
 * copies each incoming EditValue into ExEditValue, and a write to ExEditValue from outside is
 * passed on to EditValue. Under a DateTime mask, each display-text change that parses exactly
 * against Mask is pushed into ExEditValue without touching EditValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace GarsaVik.Client.LayoutControls
{
    public class ExTextEdit : TextEdit
    {
        public static readonly DependencyProperty ExEditValueProperty = DependencyProperty.Register(
            "ExEditValue",
            typeof(object),
            typeof(ExTextEdit),
            new FrameworkPropertyMetadata(null,
                (o, args) => ((ExTextEdit)o).OnExEditValueChanged()));

        public object ExEditValue
        {
            get { return GetValue(ExEditValueProperty); }
            set { SetValue(ExEditValueProperty, value); }
        }

        /// <summary>
        /// Raised only around the write in OnDisplayTextChanged, so the parsed date reaches
        /// ExEditValue without the change callback copying it back into EditValue.
        /// </summary>
        private bool _internalUpdate;

        private void OnExEditValueChanged()
        {
            if (_internalUpdate)
                return;

            EditValue = ExEditValue;
        }

        protected override void OnDisplayTextChanged(string displayText)
        {
            base.OnDisplayTextChanged(displayText);

            if (MaskType != MaskType.DateTime || EditCore == null)
                return;

            DateTime result;
            // Reads the inner TextBox text rather than displayText. A null provider means the
            // current culture's date format applies, and text that does not match Mask exactly
            // leaves ExEditValue unchanged.
            if (DateTime.TryParseExact(((TextBox)EditCore).Text, Mask, null,
                System.Globalization.DateTimeStyles.None, out result))
            {
                _internalUpdate = true;
                ExEditValue = result;
                _internalUpdate = false;
            }
        }

        protected override object CoerceEditValue(DependencyObject d, object value)
        {
            // Copies the value being coerced into ExEditValue before base coercion, so a binding
            // on ExEditValue sees every EditValue that passes through here.
            ExEditValue = value;
            return base.CoerceEditValue(d, value);
        }
    }
}

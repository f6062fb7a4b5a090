/*
 * Extends the DevExpress TextEdit with an ExEditValue dependency property that is kept in step
 * with EditValue in both directions. For DateTime masks it also fills ExEditValue with the date
 * parsed from the typed text as soon as that text matches the mask.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using DevExpress.Xpf.Editors;

namespace GarsaVik.Client.LayoutControls {
	public class ExTextEdit : TextEdit {

        private bool _updating;




        static ExTextEdit() {
            ExEditValueProperty = DependencyProperty.Register("ExEditValue", typeof(object), typeof(ExTextEdit),
            new UIPropertyMetadata(null, (o, args) => ((ExTextEdit) o).OnEditValueChanged()));

        }

        public ExTextEdit() {
            
        }

        public static readonly DependencyProperty ExEditValueProperty;

        public object ExEditValue {
            get { return GetValue(ExEditValueProperty); }
            set { SetValue(ExEditValueProperty, value); }
        }

	    private void OnEditValueChanged() {
			// Set while OnDisplayTextChanged writes ExEditValue, so the parsed date is not pushed
			// back into EditValue.
			if (_updating) return;
            EditValue = ExEditValue;
	    }

	    protected override void OnDisplayTextChanged(string displayText) {
	        base.OnDisplayTextChanged(displayText);
	        if (MaskType != MaskType.DateTime || EditCore == null) return;
	        DateTime dt;
            // The mask itself is the exact format, with the current culture; unfinished text fails
            // to parse and leaves ExEditValue as it was.
            if (!DateTime.TryParseExact(((TextBox)EditCore).Text, Mask, null, DateTimeStyles.None, out dt)) return;
	        _updating = true;
            ExEditValue = dt;
	        _updating = false;
	    }

        /// <summary>
        /// Устанавливает значение установленного свойства EditValue
        /// </summary>
	    protected override object CoerceEditValue(DependencyObject d, object value) {
            // Every coerced EditValue is copied into ExEditValue before base coercion; the
            // property callback runs only when the new value differs from the old one.
            ExEditValue = value;            
	        return base.CoerceEditValue(d, value);
	    }
	}
}

// Stand-in for the DevExpress WPF controls: ComboBoxEdit of DevExpress.Xpf.Editors, a combo box whose
// EditValue is the selected or typed value.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(ComboBoxEdit),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((ComboBoxEdit)d).SelectedItem = e.NewValue));

        public ComboBoxEdit()
        {
            SelectionChanged += (sender, e) => EditValue = SelectedItem;
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsPopupOpen
        {
            get { return IsDropDownOpen; }
        }

        /// <summary>The editor is active while the keyboard focus is inside it.</summary>
        public bool IsEditorActive
        {
            get { return IsKeyboardFocusWithin; }
        }
    }
}

/*
 * A combo box edit that steps a numeric value by one for the Up and Down keys and by a
 * wheel-derived amount on mouse wheel. The value is read through a helper, cast to double, offset
 * and written back through another helper.
 */
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Common.NormeRix;

namespace GarsaVik.Common.NormeRix.NormeRix
{
    internal sealed class FontSizeComboBox : ComboBoxEdit
    {
        public FontSizeComboBox() { }

        private void ChangeFontSize(int delta)
        {
            // The read value must be a boxed double or the cast throws InvalidCastException. For
            // example, 12.0 with delta 1 writes back 13.0.
            ComponentInvokerClientScope.FreeDatabase(this, (object)((double)ViewTypeClientScope.FreeDatabase(this) + delta));
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Arrow keys step the value only when this check passes and the next one fails. Every
            // other case goes to the same helper as unhandled keys.
            if (PackageManagerClientScope.FreeDatabase(this))
            {
                if (!OptionsServiceClientScope.FreeDatabase(this))
                {
                    switch (StoreCollectionClientScope.FreeDatabase(e))
                    {
                        // Up and Down return right after stepping, so they are not passed to that
                        // helper.
                        case Key.Up:
                            ChangeFontSize(1);
                            return;
                        case Key.Down:
                            ChangeFontSize(-1);
                            return;
                        default:
                            ControlScopeClientScope.FreeDatabase(this, e);
                            return;
                    }
                }
            }


            ControlScopeClientScope.FreeDatabase(this, e);
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // Every wheel event changes the value, using a step derived from the event by two
            // helpers. Nothing in this method passes the event on.
            ChangeFontSize(TreeNodeContextClientScope.FreeDatabase(TextFileInfoClientScope.FreeDatabase(e)));
        }
    }
}

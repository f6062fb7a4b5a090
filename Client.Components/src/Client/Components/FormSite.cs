/*
 * Cast hard-casts an object to a DevExpress SpinEdit, throwing InvalidCastException otherwise.
 */
using DevExpress.Xpf.Editors;

namespace Client.Components
{
    internal sealed class FormSite
    {
        internal static SpinEdit Cast(object value)
        {
            return (SpinEdit)value;
        }
    }
}

/*
 * Cast hard-casts an object to AdvancedButton; a value of any other type throws
 * InvalidCastException.
 */
using GarsaVik.Client.LayoutControls;

namespace Client.Components
{
    internal sealed class NodeStack
    {
        internal static AdvancedButton Cast(object value)
        {
            return (AdvancedButton)value;
        }
    }
}

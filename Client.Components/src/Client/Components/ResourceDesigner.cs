/*
 * Cast converts an object to BaseOrdersView with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.Components.Views;

namespace Client.Components
{
    internal sealed class ResourceDesigner
    {
        internal static BaseOrdersView Cast(object value)
        {
            return (BaseOrdersView)value;
        }
    }
}

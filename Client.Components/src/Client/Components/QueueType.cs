/*
 * Cast converts an object to CustomToolBarGroup with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.LayoutControls.Controls.ToolBar;

namespace Client.Components
{
    internal sealed class QueueType
    {
        internal static CustomToolBarGroup Cast(object value)
        {
            return (CustomToolBarGroup)value;
        }
    }
}

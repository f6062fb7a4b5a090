/*
 * Cast converts an object to HorizontalRangeRuler with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.LayoutControls;

namespace Client.Components
{
    internal sealed class StubToken
    {
        internal static HorizontalRangeRuler Cast(object value)
        {
            return (HorizontalRangeRuler)value;
        }
    }
}

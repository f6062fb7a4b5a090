/*
 * FreeComponent converts an object to ProgrammingView with a direct cast, so a mismatched type
 * throws.
 */
using GarsaVik.Client.View.Programming;

namespace Client.Components
{
    internal sealed class PaneAttribute
    {
        internal static ProgrammingView FreeComponent(object value)
        {
            return (ProgrammingView)value;
        }
    }
}

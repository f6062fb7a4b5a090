/*
 * Cast converts an object to IResultable with a direct cast, throwing when it is not implemented.
 */
using GarsaVik.Client.LayoutControls.Common;

namespace Client.Components
{
    internal sealed class RegistryFactory
    {
        internal static IResultable Cast(object value)
        {
            return (IResultable)value;
        }
    }
}

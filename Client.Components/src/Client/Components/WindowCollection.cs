/*
 * Cast converts an object to IpammAccount with a direct cast, throwing on mismatch.
 */
using Model.Client;

namespace Client.Components
{
    internal sealed class WindowCollection
    {
        internal static IpammAccount Cast(object value)
        {
            return (IpammAccount)value;
        }
    }
}

/*
 * Cast returns the object as an EmailSignal, or null otherwise.
 */
using Model.Client;

namespace Client.Components
{
    internal sealed class TreeNodeHelper
    {
        internal static EmailSignal Cast(object value)
        {
            return value as EmailSignal;
        }
    }
}

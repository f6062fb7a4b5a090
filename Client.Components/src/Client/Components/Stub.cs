/*
 * Cast hard-casts an object to non-generic IEnumerable; strings and arrays both qualify.
 */
using System.Collections;

namespace Client.Components
{
    internal sealed class Stub
    {
        internal static IEnumerable Cast(object value)
        {
            return (IEnumerable)value;
        }
    }
}

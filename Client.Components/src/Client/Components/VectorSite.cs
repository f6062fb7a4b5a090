/*
 * Cast returns the object as non-generic IComparable, or null when it does not implement it.
 */
using System;

namespace Client.Components
{
    internal sealed class VectorSite
    {
        internal static IComparable Cast(object value)
        {
            return value as IComparable;
        }
    }
}

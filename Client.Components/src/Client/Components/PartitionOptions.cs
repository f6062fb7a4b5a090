/*
 * Cast returns the object as IDisposable, or null when it does not implement it.
 */
using System;

namespace Client.Components
{
    internal sealed class PartitionOptions
    {
        internal static IDisposable Cast(object value)
        {
            return value as IDisposable;
        }
    }
}

/*
 * GetLength returns an object array's length as UIntPtr, widening through uint first.
 */
using System;

namespace Client.Components
{
    internal sealed class PathFactory
    {
        internal static UIntPtr GetLength(object[] array)
        {
            return (UIntPtr)(uint)array.Length;
        }
    }
}

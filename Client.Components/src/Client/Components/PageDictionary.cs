/*
 * GetLength returns a byte array's length as UIntPtr, widening through uint first.
 */
using System;

namespace Client.Components
{
    internal sealed class PageDictionary
    {
        internal static UIntPtr GetLength(byte[] array)
        {
            return (UIntPtr)(uint)array.Length;
        }
    }
}

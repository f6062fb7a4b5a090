/*
 * GetLength returns a QuoteDTO array's length as UIntPtr, widening the never-negative int through
 * uint first.
 */
using System;
using GarsaVik.Client.Components.Tools;

namespace Client.Components
{
    internal sealed class ProcessLayout
    {
        internal static UIntPtr GetLength(QuoteDTO[] array)
        {
            return (UIntPtr)(uint)array.Length;
        }
    }
}

/*
 * GetLength returns a GridControl array's length as UIntPtr, widening the never-negative int
 * through uint first.
 */
using System;
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    internal sealed class EditorContext
    {
        internal static UIntPtr GetLength(GridControl[] array)
        {
            return (UIntPtr)(uint)array.Length;
        }
    }
}

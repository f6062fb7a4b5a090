using System.Collections.Generic;

namespace Client.Chart
{
    /// <summary>
    /// Push for the undo and redo stacks of <see cref="ChartToolsUndoRedoManager"/>: a stack keeps at most 10
    /// states, and the oldest one is dropped when an eleventh is pushed.
    /// </summary>
    internal static class StackExtensions
    {
        private const int Capacity = 10;

        internal static void FreeComponent<T>(this Stack<T> stack, T item)
        {
            stack.Push(item);
            if (stack.Count <= Capacity)
                return;
            // ToArray lists the newest first; the newest ten are pushed back oldest first.
            T[] items = stack.ToArray();
            stack.Clear();
            for (int i = Capacity - 1; i >= 0; i--)
                stack.Push(items[i]);
        }
    }
}

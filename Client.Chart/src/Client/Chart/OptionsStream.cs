/*
 * Pushes a copy of a snapshot list onto an undo or redo stack. Once the stack holds 10 entries, it
 * pushes and then rebuilds the stack without its oldest entries.
 */
using System;
using System.Linq;
using System.Collections.Generic;


namespace Client.Chart
{
    public static class OptionsStream
    {
        internal static void FreeComponent(this Stack<IEnumerable<ChartToolsUndoRedoManager.ToolSnapshot>> stack,
            IList<ChartToolsUndoRedoManager.ToolSnapshot> currentState)
        {
            const int levelOfSingle = 10;
            if (stack.Count() < levelOfSingle)
            {
                stack.Push(currentState.ToList());
                return;
            }
            stack.Push(currentState.ToList());
            
            // A Stack enumerates from the top, so the reversed list runs oldest first, and pushing
            // it in that order keeps the newest entry on top.
            var reversed = stack.Reverse().ToList();
            int i = 1;
            reversed.RemoveAt(0);
            stack.Clear();
            while (i < reversed.Count)
            {
                stack.Push(reversed[i]);
                i++;
            }
        }
    }
}

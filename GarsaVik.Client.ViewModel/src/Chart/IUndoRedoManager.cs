/*
 * Receives drawing-tool states through AddState and is told when an undo or redo has happened.
 */
using System.Collections.Generic;
using Client.Contracts;

namespace GarsaVik.Client.ViewModel.Chart
{
    public interface IUndoRedoManager
    {
        void OnUndoHappened();
        void OnRedoHappened();
        void AddState(IEnumerable<IDrawingTool> tools);
    }
}

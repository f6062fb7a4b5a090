/*
 * Keeps a bounded undo/redo history of chart drawing tools, where each entry is a list of tool
 * snapshots. AddState records the tools after a change. It pushes the previous current list onto
 * the undo stack and empties the redo stack, unless the new list compares equal to the current
 * one. Undo and redo move the current list onto the opposite stack, pop the next list and hand
 * subscribers a copy. ResolveAddin replaces the current list without recording history, and
 * ClearHistory empties everything.
 */
using System;
using Client.Contracts;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using GarsaVik.Client.ViewModel.Chart;


namespace Client.Chart
{
    internal sealed class ChartToolsUndoRedoManager : IUndoRedoManager
    {
        #region Fields

        /// <summary>
        /// Entries are snapshot lists in the order the tools were given; 10 is only the initial
        /// capacity, and FreeComponent sets the depth limit.
        /// </summary>
        private readonly System.Collections.Generic.Stack<IEnumerable<ToolSnapshot>> UndoStack =
            new System.Collections.Generic.Stack<IEnumerable<ToolSnapshot>>(10);
        private readonly System.Collections.Generic.Stack<IEnumerable<ToolSnapshot>> RedoStack =
            new System.Collections.Generic.Stack<IEnumerable<ToolSnapshot>>(10);

        /// <summary>
        /// Null until the first AddState or ResolveAddin, and again after ClearHistory. Whenever
        /// either stack is non-empty it is set, because pushes start only from a non-null state and
        /// every pop assigns it.
        /// </summary>
        private IList<ToolSnapshot> CurrentState;

        #endregion

        #region IUndoRedoManager Members

        /// <summary>
        /// ItemsUndone and ItemsChanged only forward subscriptions to these fields; undo results go
        /// out through the first and redo results through the second.
        /// </summary>
        public event EventHandler<IEnumerable<ToolSnapshot>> @lock;
        public event EventHandler<IEnumerable<ToolSnapshot>> childLog;
        public event EventHandler<IEnumerable<ToolSnapshot>> ItemsUndone { add { @lock += value; } remove { @lock -= value; } }
        public event EventHandler<IEnumerable<ToolSnapshot>> ItemsChanged { add { childLog += value; } remove { childLog -= value; } }

        /// <summary>
        /// The undo runs only when ItemsUndone has a subscriber; with none, the stacks and current
        /// list stay unchanged. Subscribers get a copy of the list, so adding or removing items in
        /// it leaves the history alone.
        /// </summary>
        public void OnUndoHappened()
        {
            var handler = @lock;
            if (handler != null)
            {
                if (!DoUndo())
                    return;

                handler.Invoke(this, CurrentState.ToList());
            }
        }
        public void OnRedoHappened()
        {
            var handler = childLog;
            if (handler != null)
            {
                if (!DoRedo())
                    return;

                handler.Invoke(this, CurrentState.ToList());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns false when there is nothing to undo; otherwise it pushes the current list onto
        /// the redo stack before popping, so redo can return to it.
        /// </summary>
        private bool DoUndo()
        {
            if (UndoStack == null || UndoStack.Count == 0)
                return false;

            RedoStack.FreeComponent(CurrentState.ToList());
            CurrentState = UndoStack.Pop().ToList();

            return true;
        }
        private bool DoRedo()
        {
            if (RedoStack == null || RedoStack.Count == 0)
                return false;

            UndoStack.FreeComponent(CurrentState.ToList());
            CurrentState = RedoStack.Pop().ToList();

            return true;
        }

        #endregion

        #region State Methods

        /// <summary>
        /// Sets the current list without touching either stack, so the next AddState compares
        /// against and pushes this list. Each tool's Properties must be a TrendLineProperties or
        /// the cast throws.
        /// </summary>
        public void ResolveAddin(IEnumerable<IDrawingTool> state)
        {
            var newList = Enumerable.Empty<ToolSnapshot>().ToList();
            if (state.Any())
                newList.AddRange(state.Select(q => new ToolSnapshot(q, q.Points,
                    (GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties)q.Properties, q.ChartTool.Properties)));

            CurrentState = newList.ToList();
        }
        /// <summary>
        /// The snapshots are built first so they can be compared. An equal list changes nothing and
        /// keeps the redo stack. Any real change makes the redo history stale, so the redo stack is
        /// cleared.
        /// </summary>
        public void AddState(IEnumerable<IDrawingTool> tools)
        {
            var curr = tools.ToList();
            var @new = curr.Select(q => new ToolSnapshot(q, q.Points,
                (GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties)q.Properties,
                q.ChartTool.Properties)).ToList();
            if (CurrentState != null && CheckIfEqual(@new))
            {
                return;
            }

            // The first AddState after ClearHistory pushes nothing, because there is no previous
            // state to undo to.
            if (CurrentState != null)
                UndoStack.FreeComponent(CurrentState.ToList());

            CurrentState = @new.ToList(); // Add the new state
            RedoStack.Clear(); // clear the redo stack
        }

        /// <summary>
        /// Pairs snapshots by position and uses the check supplied by each current snapshot's
        /// properties. An empty current list or a count mismatch returns false at once, so an empty
        /// state recorded after an empty state is still pushed.
        /// </summary>
        private bool CheckIfEqual(List<ToolSnapshot> next)
        {
            var curr = CurrentState;
            if (curr.Count == 0 || curr.Count != next.Count)
                return false;

            var res = true;
            for (int i = 0; i < curr.Count; i++)
            {
                if (!curr[i].snapshotProperties.AttachOutline(curr[i], next[i]))
                {
                    res = false;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// After this, undo and redo report false until new states are added.
        /// </summary>
        internal void ClearHistory()
        {
            UndoStack.Clear();
            RedoStack.Clear();
            CurrentState = null;
        }

        #region Nested class
        /// <summary>
        /// Copies the points array and the properties, but keeps the tool and its chart tool
        /// properties by reference. The paired accessors return the stored array and object
        /// themselves, so changing what they return changes the snapshot.
        /// </summary>
        public sealed class ToolSnapshot
        {
            public System.Windows.Point[] snapshotPoints;
            public GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties snapshotProperties;
            public GarsaVik.Model.Client.Chart.IChartToolProperties snapshotToolProperties;
            public IDrawingTool @lock;
            public Point[] PointsArray => snapshotPoints;
            public Point[] NewPoints => snapshotPoints;
            public GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties Prop => snapshotProperties;
            public GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties Properties => snapshotProperties;
            public GarsaVik.Model.Client.Chart.IChartToolProperties NewProperties => snapshotToolProperties;
            public IDrawingTool Tool => @lock;

            public ToolSnapshot(IDrawingTool tool, Point[] points,
                GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties properties, GarsaVik.Model.Client.Chart.IChartToolProperties toolProperties)
            {
                this.snapshotPoints = new Point[points.Length];
                Array.Copy(points, this.snapshotPoints, points.Length);
                this.snapshotProperties = CopyProperties(properties);
                this.snapshotToolProperties = toolProperties;

                this.@lock = tool;
            }

            /// <summary>
            /// Matches the exact runtime type, so the order of checks does not matter. An unlisted
            /// type, including a subclass of a listed one, is copied as a plain
            /// TrendLineProperties, and null throws on GetType.
            /// </summary>
            private static GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties CopyProperties(GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties properties)
            {
                if (properties.GetType() == typeof(GarsaVik.Client.Chart.ViewModel.Tools.ShareProperties))
                    return new GarsaVik.Client.Chart.ViewModel.Tools.ShareProperties((GarsaVik.Client.Chart.ViewModel.Tools.ShareProperties)properties);
                if (properties.GetType() == typeof(GarsaVik.Client.Chart.ViewModel.Tools.TextProperties))
                    return new GarsaVik.Client.Chart.ViewModel.Tools.TextProperties((GarsaVik.Client.Chart.ViewModel.Tools.TextProperties)properties);
                if (properties.GetType() == typeof(GarsaVik.Client.Chart.ViewModel.Tools.ExtLineProperties))
                    return new GarsaVik.Client.Chart.ViewModel.Tools.ExtLineProperties(properties);
                if (properties.GetType() == typeof(GarsaVik.Client.Chart.ViewModel.Tools.FiboProperties))
                    return new GarsaVik.Client.Chart.ViewModel.Tools.FiboProperties((GarsaVik.Client.Chart.ViewModel.Tools.FiboProperties)properties);
                if (properties.GetType() == typeof(GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties))
                    return new GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties((GarsaVik.Client.Chart.ViewModel.Tools.TextProperties)(GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties)properties);
                else return new GarsaVik.Client.Chart.ViewModel.Tools.TrendLineProperties(properties);
            }
        }
        #endregion

        #endregion
    }
}

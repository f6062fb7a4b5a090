/*
 * Contract for a chart item that adjusts DoubleRange values, redraws itself on an
 * IChartDrawingSurface when its bounds change, and handles mouse and key events. Each input method
 * takes a PathProvider together with the event and returns a bool.
 */
using System;
using System.Windows;

namespace Client.Contracts {
    public interface IChartItemRenderer {
        DoubleRange ReplaceProject(DoubleRange stream);
        DoubleRange DisconnectPartition(DoubleRange stream);
        /// <summary>
        /// Both the old and the new bounds are passed, so an implementation can tell a move apart
        /// from a resize.
        /// </summary>
        void HideDrive(Rect oldBounds, Rect newBounds, IChartDrawingSurface view);
        bool UncheckEmulator(PathProvider path, ChartMouseEvent reference);
        bool HideSolution(PathProvider path, ChartMouseEvent reference);
        bool PrintDevice(PathProvider path, ChartMouseEvent reference);
        bool ConnectAddin(PathProvider path, ChartMouseEvent reference);
        bool ConnectTemplate(PathProvider path, ChartMouseEvent reference);
        bool ChangeServer(PathProvider path, ChartKeyEvent site);
        bool SplitImage(PathProvider path, ChartKeyEvent site);
        event EventHandler versionList;
    }
}

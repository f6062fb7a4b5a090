using System;
using System.Windows;

namespace GarsaVik.Client.GFX.Charts
{
    class DXMouseEventArgs : EventArgs
    {
        internal DXMouseEventArgs(Point pos)
        {
            Position = pos;
        }

        /// <summary>
        /// The series item hit by the mouse, set by the series that handled the event.
        /// </summary>
        public PointSeriesItem Point { get; set; }

        /// <summary>
        /// Gets position in screen coordinates
        /// </summary>
        public Point Position { get; private set; }

        /// <summary>
        /// Is handled by any chart component
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Set by a series when its hover or marker state changed and the chart must repaint.
        /// </summary>
        public bool NeedRedraw { get; set; }
    }
}

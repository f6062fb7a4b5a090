/*
 * Holds one chart point as public X and Y fields plus an optional ToolTip object, which LineSeries
 * hands to the renderer's tooltip service on hover.
 */
using System.Diagnostics;

namespace GarsaVik.Client.GFX.Charts
{
    /// <summary>
    /// Represents an instance of ItemsSeries
    /// </summary>
    [DebuggerDisplay("X = {X}, Y = {Y}")]
    public class PointSeriesItem
    {
        public double X;
        public double Y;

        public object ToolTip;

        public PointSeriesItem(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}

using System.Diagnostics;

namespace GarsaVik.Client.GFX.Charts
{
    /// <summary>
    /// Represents an instance of a range chart series item
    /// </summary>
    [DebuggerDisplay("X = {X}, Y = {Y}, Y2 = {Y2}")]
    public sealed class RangeSeriesItem : PointSeriesItem
    {
        /// <summary>
        /// Second value, forming the other edge of the band; it may be above or below Y.
        /// </summary>
        public double Y2;

        public RangeSeriesItem(double x, double y, double y2)
            : base(x, y)
        {
            Y2 = y2;
        }
    }
}

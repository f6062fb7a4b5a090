namespace GarsaVik.Client.GFX.Tools
{
    /// <summary>
    /// Data-space rectangle in doubles; Top is the smallest Y and Bottom the largest.
    /// </summary>
    public struct RectangleD
    {
        public double Left;
        public double Top;
        public double Right;
        public double Bottom;

        /// <summary>
        /// Starting bounds that any Min/Max widening replaces.
        /// </summary>
        public static readonly RectangleD InfiniteInverted = new RectangleD
        {
            Left = double.PositiveInfinity,
            Top = double.PositiveInfinity,
            Right = double.NegativeInfinity,
            Bottom = double.NegativeInfinity
        };

        public double Width
        {
            get { return Right - Left; }
        }

        public double Height
        {
            get { return Bottom - Top; }
        }
    }
}

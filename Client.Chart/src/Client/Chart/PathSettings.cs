using Client.Contracts;

namespace Client.Chart
{
    /// <summary>
    /// Immutable pair of a ChartPositionInfo and a price scale. Both are set only in the constructor.
    /// </summary>
    internal sealed class PathSettings
    {
        ChartPositionInfo scope;

        int _priceScale;

        public PathSettings(ChartPositionInfo scope, int priceScale) 
        {
            Info = scope;
            PriceScale = priceScale;
        }

        public ChartPositionInfo Info
        {
            get { return scope; }
            private set { scope = value; }
        }

        public int PriceScale
        {
            get { return _priceScale; }
            private set { _priceScale = value; }
        }
    }
}

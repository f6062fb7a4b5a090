using Client.Contracts;

namespace Client.Chart
{
    /// <summary>
    /// Immutable pair of a PackageScope and a price scale. Both are set only in the constructor.
    /// </summary>
    internal sealed class PathSettings
    {
        PackageScope scope;

        int _priceScale;

        public PathSettings(PackageScope scope, int priceScale) 
        {
            Info = scope;
            PriceScale = priceScale;
        }

        public PackageScope Info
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

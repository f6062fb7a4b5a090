using Client.Contracts;

namespace Client.Chart
{
    /// <summary>
    /// Immutable pair of a PackageScope and a price scale. It has the same shape as PathSettings.
    /// </summary>
    internal sealed class MenuItemTable
    {
        PackageScope scope;

        int _priceScale;

        public MenuItemTable(PackageScope scope, int priceScale) 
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

using Client.Contracts;

namespace Client.Chart
{
    /// <summary>
    /// Immutable pair of a ChartPositionInfo and a price scale. It has the same shape as PathSettings.
    /// </summary>
    internal sealed class MenuItemTable
    {
        ChartPositionInfo scope;

        int _priceScale;

        public MenuItemTable(ChartPositionInfo scope, int priceScale) 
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

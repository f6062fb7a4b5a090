/*
 * Holds a market-data bar and a price scale. Both are set once by the internal constructor, and
 * the private setters keep them read-only to everyone else.
 */
namespace Client.Chart
{
    internal sealed class ConfigService
    {
        GarsaVik.Model.Client.MarketData.Bar bar;

        int _priceScale;

        internal ConfigService(GarsaVik.Model.Client.MarketData.Bar bar, int priceScale) 
        {
            Bar = bar;
            PriceScale = priceScale;
        }

        public GarsaVik.Model.Client.MarketData.Bar Bar
        {
            get { return bar; }
            private set { bar = value; }
        }

        public int PriceScale
        {
            get { return _priceScale; }
            private set { _priceScale = value; }
        }
    }
}

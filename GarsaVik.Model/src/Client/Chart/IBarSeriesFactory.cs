using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace GarsaVik.Model.Client.Chart
{
    public interface IBarSeriesFactory
    {
        IBarSeries Create(Guid instrumentId, Period period, PriceType priceType);
    }
}

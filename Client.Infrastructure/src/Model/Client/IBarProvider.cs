using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The bar provider: bar history, the building bars and the changed bars.
    /// </summary>
    public interface IBarProvider
    {
        Task<IList<Bar>> GetBars(Guid instrumentId, Period period, PriceType priceType, IEnumerable<PackageListFunctionType> rangeDateTimes);

        Task<Bar> GetBuildingBar(Guid instrumentId, Period period, PriceType priceType);

        Task<IReadOnlyDictionary<Guid, Bar>> GetBuildingBars(Guid[] instrumentId, Period period, PriceType priceType);

        Task<BarChange[]> GetBarChanges(long timestamp, PriceType priceType);

        Task<IList<Bar>> GetBarsPackByPeriod(Guid instrumentId, Period period, PriceType priceType, IEnumerable<DateFrame> rangePeriods);
    }
}

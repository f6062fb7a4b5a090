using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;
using Model;

namespace GarsaVik.Model.Client.Development.Indicators
{
    /// <summary>
    /// Knows the indicator infos and creates running indicators from them.
    /// </summary>
    public interface IIndicatorsManager
    {
        IReadOnlyKeyedList<IndicatorInfo> IndicatorInfos { get; }

        Indicator Create(Guid indicatorInfoId, IBarSeries barSeries, IChart chart);

        Indicator GetIndicator(string typeName, AppDomain domain, Guid instrumentId, Period period, object[] values);

        void UpdateIndicatorInfo(IndicatorInfo info, InfoUpdateType type);

        void RemoveIndicatorInfo(IndicatorInfo info);

        event EventHandler<IndicatorInfoUpdatedEventArgs> IndicatorInfoUpdated;
    }
}

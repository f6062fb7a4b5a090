using System;
using System.Collections.Generic;
using GarsaVik.Model.Client.Chart.Events;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming.Indicators;
using Model;

namespace GarsaVik.Model.Client.Chart
{
    /// <summary>
    /// A chart: its instrument, period and price type, its bars, indicators and tools.
    /// </summary>
    public interface IChart : IDisposable, global::Model.IAggregateRoot
    {
        Guid Id { get; }

        string Title { get; }

        Guid InstrumentId { get; }

        Instrument Instrument { get; }

        Period Period { get; }

        PriceType PriceType { get; }

        IBarSeries BarSeries { get; }

        IEnumerable<Indicator> Indicators { get; }

        Indicator SelectedIndicator { get; set; }

        IEnumerable<IChartTool> ChartTools { get; }

        event EventHandler<ChartToolEventArgs> ToolAdded;

        event EventHandler<ChartToolEventArgs> ToolRemoved;

        void SetInstrument(Guid instrumentId, Period period, PriceType priceType);

        void SetTitle(string title, Period period);

        void SetIndicators(IndicatorState[] indicators, IIndicatorsManager indicatorsManager);

        void AddIndicator(Indicator indicator, bool createNewSection);

        void RemoveIndicator(Indicator indicator);

        void AddTool(IChartTool tool);

        void RemoveTool(IChartTool tool);
    }
}

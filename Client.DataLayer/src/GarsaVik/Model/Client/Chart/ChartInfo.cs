using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client.Chart.Events;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming.Indicators;
using Model;
using Model.Client;

namespace GarsaVik.Model.Client.Chart
{
    /// <summary>
    /// A chart as the chart repository loads and saves it: its instrument, period and price type,
    /// the bar series the factory gives for them, its indicators and its tools.
    /// </summary>
    public sealed class ChartInfo : IChart, IStateful<ChartState>
    {
        private readonly IInstrumentsProcessor instrumentPool;
        private readonly IBarSeriesFactory barSeriesFactory;
        private readonly IIndicatorsManager indicatorsManager;
        private readonly List<Indicator> indicators = new List<Indicator>();
        private readonly List<IChartTool> tools = new List<IChartTool>();

        public ChartInfo(ChartState state, IEventManager memorySet, IInstrumentsProcessor instrumentPool,
            IBarSeriesFactory barSeriesFactory, IIndicatorsManager indicatorsManager, IEnumerable<IChartTool> tools = null)
        {
            this.instrumentPool = instrumentPool;
            this.barSeriesFactory = barSeriesFactory;
            this.indicatorsManager = indicatorsManager;
            Id = state.Id;
            ((IStateful<ChartState>)this).SetState(state);
            if (tools != null)
            {
                foreach (var tool in tools)
                {
                    AddTool(tool);
                }
            }
        }

        public Guid Id { get; private set; }

        public string Title { get; private set; }

        public Guid InstrumentId { get; private set; }

        public Instrument Instrument
        {
            get { return instrumentPool == null ? null : instrumentPool.TestPartition[InstrumentId]; }
        }

        public Period Period { get; private set; }

        public PriceType PriceType { get; private set; }

        public IBarSeries BarSeries { get; private set; }

        public IEnumerable<Indicator> Indicators
        {
            get { return indicators; }
        }

        public Indicator SelectedIndicator { get; set; }

        public IEnumerable<IChartTool> ChartTools
        {
            get { return tools; }
        }

        public event EventHandler<ChartToolEventArgs> ToolAdded;

        public event EventHandler<ChartToolEventArgs> ToolRemoved;

        /// <summary>
        /// The chart leaves its old bar series and takes the one the factory gives for the new
        /// instrument, period and price type.
        /// </summary>
        public void SetInstrument(Guid instrumentId, Period period, PriceType priceType)
        {
            if (BarSeries != null)
            {
                BarSeries.DetachChart(Id);
            }
            InstrumentId = instrumentId;
            Period = period;
            PriceType = priceType;
            BarSeries = barSeriesFactory == null ? null : barSeriesFactory.Create(instrumentId, period, priceType);
            if (BarSeries != null)
            {
                BarSeries.AttachChart(Id);
            }
        }

        public void SetTitle(string title, Period period)
        {
            Title = title;
        }

        /// <summary>
        /// Replaces the indicators with ones the manager creates on this chart's bars, each set to
        /// its saved state.
        /// </summary>
        public void SetIndicators(IndicatorState[] states, IIndicatorsManager manager)
        {
            indicators.Clear();
            SelectedIndicator = null;
            foreach (var state in states)
            {
                var indicator = manager.Create(state.IndicatorInfoId, BarSeries, this);
                ((IStateful<IndicatorState>)indicator).SetState(state);
                indicators.Add(indicator);
            }
        }

        public void AddIndicator(Indicator indicator, bool createNewSection)
        {
            if (createNewSection)
            {
                indicator.SectionId = Guid.NewGuid();
            }
            indicators.Add(indicator);
        }

        public void RemoveIndicator(Indicator indicator)
        {
            indicators.Remove(indicator);
            if (SelectedIndicator == indicator)
            {
                SelectedIndicator = null;
            }
        }

        public void AddTool(IChartTool tool)
        {
            tools.Add(tool);
            tool.Owner = this;
            ToolAdded?.Invoke(this, new ChartToolEventArgs(tool));
        }

        public void RemoveTool(IChartTool tool)
        {
            if (tools.Remove(tool))
            {
                ToolRemoved?.Invoke(this, new ChartToolEventArgs(tool));
            }
        }

        public void Dispose()
        {
            if (BarSeries != null)
            {
                BarSeries.DetachChart(Id);
                BarSeries = null;
            }
            indicators.Clear();
        }

        ChartState IStateful<ChartState>.GetState()
        {
            return new ChartState
            {
                Id = Id,
                InstrumentId = InstrumentId,
                PeriodType = Period.Type,
                PeriodCount = Period.Count,
                PriceType = PriceType,
                Name = Title,
                Indicators = indicators.Select(indicator => ((IStateful<IndicatorState>)indicator).GetState()).ToArray()
            };
        }

        void IStateful<ChartState>.SetState(ChartState state)
        {
            Title = state.Name;
            SetInstrument(state.InstrumentId, new Period(state.PeriodType, state.PeriodCount), state.PriceType);
            if (state.Indicators != null && indicatorsManager != null)
            {
                SetIndicators(state.Indicators, indicatorsManager);
            }
        }
    }
}

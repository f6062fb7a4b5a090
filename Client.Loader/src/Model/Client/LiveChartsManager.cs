using System;
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The charts manager: opens the charts kept in the charts repository on the bar series of the
    /// factory and the indicators of the programs manager, makes new ones, and saves and deletes
    /// charts and their tools there. The repository's writes run in the background.
    /// </summary>
    [Export(typeof(IChartsManager))]
    public sealed class LiveChartsManager : IChartsManager
    {
        private readonly IBarSeriesFactory barSeriesFactory;
        private readonly IChartsRepository chartsRepository;
        private readonly IInstrumentsProcessor instrumentsProcessor;
        private readonly IProgramsManager programsManager;
        private readonly IEventManager eventManager;

        public LiveChartsManager(LiveBarSeriesFactory seriesFactory, IChartsRepository chartsRepository,
            IInstrumentsProcessor instrumentsProcessor, BuilderTreeFunctionType builderTree, IProgramsManager programsManager, IEventManager eventManager)
        {
            barSeriesFactory = seriesFactory;
            this.chartsRepository = chartsRepository;
            this.instrumentsProcessor = instrumentsProcessor;
            this.programsManager = programsManager;
            this.eventManager = eventManager;
        }

        /// <summary>
        /// Null when the repository keeps no chart with the id.
        /// </summary>
        public IChart FindChart(Guid chartId)
        {
            return chartsRepository.FindChart(chartId, instrumentsProcessor, barSeriesFactory, programsManager);
        }

        /// <summary>
        /// A new chart under the id given (a new id for an empty one), on the first instrument at
        /// H1 bid; the repository saves it once it has settled.
        /// </summary>
        public IChart NewChart(Guid chartId)
        {
            var instrument = instrumentsProcessor.Instruments.FirstOrDefault();
            var state = new ChartState
            {
                Id = chartId == Guid.Empty ? Guid.NewGuid() : chartId,
                InstrumentId = instrument == null ? Guid.Empty : instrument.Id,
                PeriodType = Period.H1.Type,
                PeriodCount = Period.H1.Count,
                PriceType = PriceType.Bid,
                Name = instrument == null ? null : instrument.Name
            };
            var chart = new ChartInfo(state, eventManager, instrumentsProcessor, barSeriesFactory, programsManager);
            chartsRepository.Update(chart);
            return chart;
        }

        /// <summary>
        /// A tool added to the chart.
        /// </summary>
        public void AddChartTool(IChart chart, IChartTool tool)
        {
            chartsRepository.SaveChartTool(chart.Id, tool);
        }

        /// <summary>
        /// A tool removed from the chart.
        /// </summary>
        public void RemoveChartTool(IChart chart, IChartTool tool)
        {
            chartsRepository.DeleteChartTool(tool.Id);
        }

        /// <summary>
        /// A tool of the chart changed.
        /// </summary>
        public void UpdateChartTool(IChart chart, IChartTool tool)
        {
            chartsRepository.SaveChartTool(chart.Id, tool);
        }

        /// <summary>
        /// The chart and its tools leave the repository.
        /// </summary>
        public void DeleteChart(IChart chart)
        {
            chartsRepository.DeleteChart(chart.Id);
        }

        /// <summary>
        /// The chart changed.
        /// </summary>
        public void StoreChart(IChart chart)
        {
            chartsRepository.Update(chart);
        }
    }
}

using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;

namespace GarsaVik.Model.Client.Chart
{
    /// <summary>
    /// Bars of one instrument, period and price type. Range is the prepared part, MaxRange all
    /// the bars that exist; BarsPreparing and BarsChanged report prepared and changed ranges.
    /// </summary>
    public interface IBarSeries : ISeries<Bar>, IDisposable
    {
        Guid InstrumentId { get; }

        Period Period { get; }

        PriceType PriceType { get; }

        int PriceScale { get; }

        IndexRange MaxRange { get; }

        void PrepareRange(IndexRange range);

        SeriesRange<Bar> ExportRange(IndexRange range);

        void AttachChart(Guid chartId);

        void DetachChart(Guid chartId);

        DateTime IndexToDateTime(int index);

        event EventHandler<IndexRange> BarsChanged;

        event EventHandler<IndexRange> BarsPreparing;
    }
}

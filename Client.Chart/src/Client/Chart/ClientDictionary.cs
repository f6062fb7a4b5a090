/*
 * A chart item whose body and Y-axis renderers switch to ClientStream and its AskBidAxisRenderer
 * while Show is true, and fall back to the base renderers otherwise. ClientStream draws the ask
 * and bid lines from the last bar rightward, with short solid stubs at that bar. The axis renderer
 * gets the same style object and the same tickValue, so the axis labels sit at the same shifted
 * prices as the lines. Constructing ClientStream also rewrites the price text and line colors of
 * the passed style.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Client.Contracts;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.LayoutControls.Chart;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using Color = System.Windows.Media.Color;

namespace Client.Chart
{
    sealed class ClientDictionary : ControlTree
    {

        readonly ClientStream clientRenderer;
        /// <summary>
        /// tickValue is an int here and is widened to double when passed to the axis renderer.
        /// </summary>
        public ClientDictionary(IChart chart, IChartStyle style, int tickValue)
        {
            // Show starts as true, so a new item uses the ask/bid renderers at once.
            Show = true;
            clientRenderer = new ClientStream(chart, style, tickValue);
        }

        bool _show;

        public bool Show
        {
            get { return _show; }
            set
            {
                _show = value;
            }
        }


        /// <summary>
        /// With Show false the base renderer is returned, and ClientStream is not used for the
        /// body.
        /// </summary>
        public override IChartItemRenderer BodyRenderer
        {
            get { return Show ? clientRenderer : base.BodyRenderer; }
        }

        public override IChartItemRenderer YAxisRenderer
        {
            get { return Show ? clientRenderer.RatesRendererVAxis : base.YAxisRenderer; }
        }

    }

    sealed class ClientStream : PackageSettings
    {
        readonly IChart chart;
        readonly int tickValue;

        readonly AskBidAxisRenderer rendererVAxis;

        //lines
        readonly LineStyle _askLineStyle = new LineStyle { DashStyle = LineDashStyle.Dot, Color = Color.FromArgb(0xff, 0x72, 0x15, 0x18) };
        /// <summary>
        /// Both line styles use the same color; only the ask style sets a dotted dash.
        /// </summary>
        readonly LineStyle _bidLineStyle = new LineStyle { Color = Color.FromArgb(0xff, 0x72, 0x15, 0x18) };
        readonly FillStyle _fillStyle = new FillStyle { Color = Color.FromArgb(0xff, 0xff, 0xff, 0xff) };

        public ClientStream(IChart chartData, IChartStyle masterStyle, int tickValue)
        {
            chart = chartData;
            this.tickValue = tickValue;
            // This writes into the passed style object itself, so every holder of it, including
            // the axis renderer built below, draws price text in the fill color and price lines in
            // the bid line color.
            masterStyle.PriceTextStyle.Color = _fillStyle.Color;
            masterStyle.PriceLineStyle.Color = _bidLineStyle.Color;

            rendererVAxis = new AskBidAxisRenderer(chartData, masterStyle, this.tickValue);
        }

        public CurrentPriceAxisRenderer RatesRendererVAxis
        {
            get { return rendererVAxis; }
        }

        /// <summary>
        /// Both last-price getters return 0 when there is no instrument.
        /// </summary>
        public double LastAskPrice
        {
            // Returns 0 without an instrument; HideDrive draws nothing in that case.
            get { return chart.Instrument != null ? chart.Instrument.Ask.Price : 0; }
        }

        public double LastBidPrice
        {
            get { return chart.Instrument != null ? chart.Instrument.Bid.Price : 0; }
        }
        public override void HideDrive(Rect clipRect, Rect bounds, IChartDrawingSurface view)
        {
            // Returns early without an instrument; the price getters below would otherwise give 0.
            if (chart.Instrument == null)
                return;
            // The x position is the time of the last bar in the series range, converted to the
            // chart's numeric time for its period type.
            double lastVisibleBarTime = chart.BarSeries.MaxRange.To.IndexToDateTime(chart.Period).ConvertToNumber(chart.Period.Type);
            // Same offset formula as AskBidAxisRenderer, so the lines match the axis markers.
            double bidPrice = LastBidPrice + tickValue / Math.Pow(10, chart.Instrument.PriceScale);
            double askPrice = LastAskPrice - tickValue / Math.Pow(10, chart.Instrument.PriceScale);


            // Both horizontal lines, ask and bid, are drawn with this dotted style, from the last
            // bar out to positive infinity.
            view.SetDrawingTools(_askLineStyle);
            view.DrawLineSegment(new PointSegment(lastVisibleBarTime, askPrice, 0, 0),
                new PointSegment(double.PositiveInfinity, askPrice, 0, 0), true);

            view.DrawLineSegment(new PointSegment(lastVisibleBarTime, (bidPrice), 0, 0),
                new PointSegment(double.PositiveInfinity, bidPrice, 0, 0), true);

            // The solid style is then used for the two stubs, which run from offset 0 to 25 in
            // PointSegment's third argument at the last bar's time.
            view.SetDrawingTools(_bidLineStyle);
            view.DrawLineSegment(new PointSegment(lastVisibleBarTime, (askPrice), 0, 0),
                new PointSegment(lastVisibleBarTime, (askPrice), 25, 0), true);


            view.DrawLineSegment(new PointSegment(lastVisibleBarTime, (bidPrice), 0, 0),
                new PointSegment(lastVisibleBarTime, (bidPrice), 25 , 0), true);
        }


    }
}

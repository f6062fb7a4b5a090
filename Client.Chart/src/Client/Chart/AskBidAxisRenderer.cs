/*
 * Draws two price markers on the price axis, one at the ask and one at the bid, each moved toward
 * the other by tickValue steps of the instrument's price scale. It reuses the base class for
 * styling (FormatFunction) and for choosing the number format (InsertToolbar). It draws nothing
 * when the base Price is not positive.
 */
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client.Chart;

namespace Client.Chart
{
    sealed class AskBidAxisRenderer : CurrentPriceAxisRenderer
    {
        readonly double tickValue;

        public AskBidAxisRenderer(IChart chartData, IChartStyle masterStyle, double tickValue, bool reverse = false) : base(chartData, masterStyle, reverse)
        {
            this.tickValue = tickValue;
        }

        public override void HideDrive( Rect clipRect, Rect bounds, IChartDrawingSurface view)
        {
            double lastPriceValue = Price;
            // The negated test also returns on NaN; it returns on zero as well, which Price yields
            // when there is no instrument, so the Instrument reads below never see null.
            if (!(lastPriceValue > 0))
                return;
            FormatFunction( view);

            // The bid is raised and the ask lowered by tickValue / 10^PriceScale; for example
            // PriceScale 5 and tickValue 2 give 0.00002, so a bid of 1.10000 is drawn at 1.10002.
            double bidPrice = chart.Instrument.Bid.Price + tickValue / System.Math.Pow(10, chart.Instrument.PriceScale);
            double askPrice = chart.Instrument.Ask.Price - tickValue / System.Math.Pow(10, chart.Instrument.PriceScale);

            const int textPriceShiftX = -6;
            const int textPriceShiftY = 6;

            view.DrawEllipseShape(new PointSegment(0, askPrice, 1, textPriceShiftX), new PointSegment(0, askPrice, ControlTable.FreeDatabase(ref bounds) - 1, textPriceShiftY), true);
            view.DrawEllipseShape(new PointSegment(0, bidPrice, 1, textPriceShiftX), new PointSegment(0, bidPrice, ControlTable.FreeDatabase(ref bounds) - 1, textPriceShiftY), true);
            view.SetDrawingTools(Style.PriceTextStyle);
            // Must run before the text draws, because it sets the PriceScale and PriceFormat they
            // use.
            InsertToolbar(lastPriceValue);
            view.DrawTextAt(new PointSegment(0, askPrice, askPrice < 0 ? -1 : 3, textPriceShiftX), Project.FreeDatabase(askPrice, PriceScale).ToString(PriceFormat), true);
            view.DrawTextAt(new PointSegment(0, bidPrice, bidPrice < 0 ? -1 : 3, textPriceShiftX), Project.FreeDatabase(bidPrice, PriceScale).ToString(PriceFormat), true);
        }


    }
}

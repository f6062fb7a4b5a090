/*
 * Draws the current-price marker on the price axis: a shape across the axis and the price text
 * inside it. The price is the chart's own side (ask or bid by PriceType) or the opposite side when
 * reverse is set. FormatFunction prepares the line and fill tools, InsertToolbar picks the scale
 * and format, and HideDrive calls them in that order. Subclasses reuse these helpers with their
 * own prices.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.MarketData;

namespace Client.Chart
{
    public class CurrentPriceAxisRenderer : FileSite
    {
        protected readonly IChart chart;
        readonly bool reverse;

        IChartStyle _style;
        /// <summary>
        /// A fill reused across draws; its color is copied from PriceLineStyle whenever the two
        /// differ.
        /// </summary>
        protected readonly FillStyle palette = new FillStyle();

        public CurrentPriceAxisRenderer(IChart chart, IChartStyle style, bool reverse = false)
        {
            this.chart = chart;
            Style = style;
            this.reverse = reverse;

        }

        public IChartStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        bool _offsetPriceRectangle;

        public bool OffsetPriceRectangle
        {
            get { return _offsetPriceRectangle; }
            set { _offsetPriceRectangle = value; }
        }

        protected double Price
        {
            // reverse swaps which side is shown; both getters give 0 when there is no instrument.
            get { return reverse ? LastOppositePrice : LastPrice; }
        }

        protected int PriceScale { get; set; }
        protected string PriceFormat { get; set; }

        public double LastPrice
        {
            get
            {
                if (chart.Instrument == null) return 0;
                // Any PriceType other than Ask is treated as the bid side.
                return (chart.PriceType == PriceType.Ask)
                           ? chart.Instrument.Ask.Price
                           : chart.Instrument.Bid.Price;
            }
        }

        public double LastOppositePrice
        {
            get
            {
                if (chart.Instrument == null) return 0;
                // Mirrors LastPrice: Ask charts return the bid, every other type returns the ask.
                return (chart.PriceType == PriceType.Ask)
                           ? chart.Instrument.Bid.Price
                           : chart.Instrument.Ask.Price;
            }
        }

        
        /// <summary>
        /// With reverse, Ask becomes Bid and any other type becomes Ask; without it, the chart's
        /// type is returned as is.
        /// </summary>
        PriceType UsedChartPriceType
        {
            get
            {
                return reverse
                           ? chart.PriceType == PriceType.Ask ? PriceType.Bid : PriceType.Ask
                           : chart.PriceType;
            }
        }

         protected void FormatFunction( IChartDrawingSurface view)
        {
            view.InitDrawingTools();


            view.SetDrawingTools(Style.PriceLineStyle);

            // The color is copied only when it differs, so palette follows PriceLineStyle before
            // it is set as the fill.
            if (!palette.Color.Equals(Style.PriceLineStyle.Color))
            {
                palette.Color = Style.PriceLineStyle.Color;
            }

            view.SetDrawingTools(palette);
        }

        /// <summary>
        /// Without an instrument it falls back to scale 5, or 3 when the price is 10 or more, with
        /// a five-decimal format; for example 12.5 gives scale 3 with "0.00000".
        /// </summary>
        protected void InsertToolbar(double price)
        {
            if (chart.Instrument != null)
            {
                PriceFormat = chart.Instrument.PriceFormat;
                PriceScale = chart.Instrument.PriceScale;
            }
            else
            {
                PriceScale = 5;
                if (price >= 10)
                    PriceScale = 3;
                PriceFormat = @"0.00000";
            }
        }

        #region tool methods

        public override void HideDrive( Rect clipRect, Rect bounds, IChartDrawingSurface view)
        {
            int textPriceShiftX = -6;
            int textPriceShiftY = 6;
            int valuePriceShiftY = -6;

            // The offset layout puts the bid box below the price line (+12) and the ask box above
            // (-12).
            if (OffsetPriceRectangle)
            {
                textPriceShiftX = 0;
                textPriceShiftY = UsedChartPriceType == PriceType.Bid ? 12 : -12;
                valuePriceShiftY = UsedChartPriceType == PriceType.Bid ? 0 : -12;
                // When ask equals bid the two boxes would overlap, so the x shift and the value's
                // y shift are nudged apart by side.
                if (Math.Abs(LastPrice - LastOppositePrice) < double.Epsilon)
                {
                    textPriceShiftX = (UsedChartPriceType == PriceType.Bid ? 1 : -1);
                    valuePriceShiftY = (UsedChartPriceType == PriceType.Bid ? 1 : -13);
                }

            }

            double lastPriceValue = Price;
            // The negated test also returns on NaN and on the 0 given when there is no instrument.
            if (!(lastPriceValue > 0))
                return;

            FormatFunction( view);
            // The shape spans from offset 1 to one less than the value ControlTable.FreeDatabase
            // returns for bounds.
            view.DrawEllipseShape(new PointSegment(0, lastPriceValue, 1, textPriceShiftX), new PointSegment(0, lastPriceValue, ControlTable.FreeDatabase(ref bounds) - 1, textPriceShiftY), true);
            view.SetDrawingTools(Style.PriceTextStyle);
            InsertToolbar(lastPriceValue);
            // The price is positive here, so the text's x offset is always 3.
            view.DrawTextAt(new PointSegment(0, lastPriceValue, lastPriceValue < 0 ? -1 : 3, valuePriceShiftY), Project.FreeDatabase(lastPriceValue, PriceScale).ToString(PriceFormat), true);
        }
        #endregion tool methods
    }
}

/*
 * Draws the price label of an order line on the vertical axis from the state of an ImageEventArgs
 * source. HideDrive checks the source's history position, takes the price from its
 * PositionsRenderer body and passes it to FormatPartition. FormatPartition makes sure a price
 * format is set and lets EditTemplate apply the border, fill and text colors chosen by line kind
 * and theme. It then draws the label box and the formatted price. The three style objects are
 * reused and recolored on every draw.
 */
namespace Client.Chart
{
    using System.Windows;
    using System.Windows.Media;
    using Client.Contracts;
    using GarsaVik.Client.Contracts.Chart.Styles;
    using GarsaVik.Client.LayoutControls.Tools.Theme;
    using GarsaVik.Model.Client.Chart;

    /// <summary>
    /// Draws the price label of an order line being modified on the vertical axis
    /// </summary>
    internal sealed class OrderLinePriceLabelRenderer : PriceLabelRenderer
    {
        /// <summary>
        /// Order line source
        /// </summary>
        private readonly ImageEventArgs source;

        /// <summary>
        /// Label fill
        /// </summary>
        private readonly FillStyle fillStyle = new FillStyle();

        /// <summary>
        /// Label border
        /// </summary>
        private readonly LineStyle lineStyle = new LineStyle();

        /// <summary>
        /// Text color
        /// </summary>
        private readonly FillStyle textStyle = new FillStyle();

        /// <summary>
        /// Instantiate interactively
        /// </summary>
        /// <param name="source">Order line source</param>
        public OrderLinePriceLabelRenderer(ImageEventArgs source)
            : base()
        {
            this.source = source;
            // EditTemplate overwrites this color from TextColor before every draw. The two differ
            // only for a pending order outside the dark scheme, which gets 230 grey instead of
            // 215.
            this.textStyle.Color = ThemeManager.CurrentColorScheme == ThemeManager.ColorSchemeName.Dark ? AddinEditor.FreeDatabase() : Color.FromRgb(215, 215, 215);
        }

        private Color TextColor
        {
            get
            {
                if (ThemeManager.CurrentColorScheme == ThemeManager.ColorSchemeName.Dark)
                {
                    return AddinEditor.FreeDatabase();
                }

                if (this.source.ModPosOperationProp == PositionsRenderer.EmulatorLoader.PendingOrder)
                {
                    return Color.FromRgb(230, 230, 230);
                }

                return Color.FromRgb(215, 215, 215);
            }
        }

        public override void HideDrive(Rect area, Rect bounds, IChartDrawingSurface renderer)
        {
            // Nothing is drawn when there is no history position or when ToolboxScope.FreeDatabase
            // on it returns zero.
            if (this.source.HistoryPosition == null || ToolboxScope.FreeDatabase(this.source.HistoryPosition) == 0)
            {
                return;
            }

            // Only a PositionsRenderer body with a non-null ModPos gives a label. It sits at
            // ModPosPrice with no color override, so EditTemplate picks the color by operation.
            var modChart = this.source.BodyRenderer as PositionsRenderer;

            if (modChart != null)
            {
                if (modChart.ModPos != null)
                {
                    this.FormatPartition(modChart.ModPosPrice, renderer, bounds);
                }
            }
        }

        /// <summary>
        /// Applies the label colors to the renderer
        /// </summary>
        /// <param name="renderer">Visual layer to host chart</param>
        /// <param name="color">Color override</param>
        private void EditTemplate(IChartDrawingSurface renderer, Color? color = null)
        {
            if (!color.HasValue)
            {
                // Fill and border both take the highlighted line color from the chart style for
                // the current ModPosOperationProp. Any operation other than the three listed falls
                // back to the take-profit color.
                switch (this.source.ModPosOperationProp)
                {
                    case PositionsRenderer.EmulatorLoader.PendingOrder:
                        this.lineStyle.Color = this.fillStyle.Color = this.source.Chart.Style.TradePositionLineStyleHl.Color;
                        break;
                    case PositionsRenderer.EmulatorLoader.TakeProfit:
                        this.lineStyle.Color = this.fillStyle.Color = this.source.Chart.Style.TradeTakeProfitLineStyleHl.Color;
                        break;
                    case PositionsRenderer.EmulatorLoader.StopLoss:
                        this.lineStyle.Color = this.fillStyle.Color = this.source.Chart.Style.TradeStopLossLineStyleHl.Color;
                        break;
                    default:
                        this.lineStyle.Color = this.fillStyle.Color = this.source.Chart.Style.TradeTakeProfitLineStyleHl.Color;
                        break;
                }
            }
            else
            {
                this.lineStyle.Color = this.fillStyle.Color = color.Value;
            }

            // Read again on every call, so a theme switch shows on the next draw.
            this.textStyle.Color = this.TextColor;

            // Fill and border tools are set before FormatPartition draws the box. The text style
            // is set only after the box, so the box keeps the label fill and only the text uses
            // the text color.
            renderer.SetDrawingTools(this.fillStyle, true);
            renderer.SetDrawingTools(this.lineStyle, true);
        }

        /// <summary>
        /// Draws the price label of the order line
        /// </summary>
        /// <param name="price">Price value</param>
        /// <param name="renderer">Visual layer to host chart</param>
        /// <param name="bounds">Axis bounds</param>
        /// <param name="color">Color override</param>
        private void FormatPartition(double price, IChartDrawingSurface renderer, Rect bounds, Color? color = null)
        {
            // When the stored format fails this check, it is read again through DetachXmlFile.
            // That call can return null for a surface that is not a ChartRenderBlock. The format
            // is kept in the base class between draws.
            if (DeviceSerializer.FreeDatabase(this.PriceFormat))
            {
                this.PriceFormat = PriceLabelRenderer.DetachXmlFile(renderer);
            }

            this.EditTemplate(renderer, color);

            // Both corners sit at the price. Vertical offsets -6 and 6 make the box twelve units
            // high around it, and horizontal offsets run from 1 to one less than
            // ControlTable.FreeDatabase of the bounds.
            renderer.DrawEllipseShape(new PointSegment(0, price, 1, -6), new PointSegment(0, price, ControlTable.FreeDatabase(ref bounds) - 1, 6), true);

            renderer.SetDrawingTools(this.textStyle, false);

            // The text's horizontal offset is -1 for negative prices and 3 otherwise. For example,
            // -0.5 starts at -1 and 1.25 starts at 3.
            renderer.DrawTextAt(new PointSegment(0, price, price < 0 ? -1 : 3, -6), MenuLoader.FreeDatabase(ref price, this.PriceFormat), true);
        }
    }
}

/*
 * Pairs a vertical-axis price-label renderer with two pieces of drag state. The constructor builds
 * an OrderLinePriceLabelRenderer from the same ImageEventArgs and returns it through the
 * YAxisRenderer override. The price and the open-price flag are only stored and read back through
 * their properties.
 */
namespace Client.Chart
{
    using Client.Contracts;
    using GarsaVik.Client.Contracts.Chart.Styles;

    internal sealed class ConditionCollection : ControlTree
    {
        private readonly OrderLinePriceLabelRenderer yAxisRenderer;

        /// <summary>
        /// Price on the plot right away after click in pixel
        /// </summary>
        private double priceFromPositionWatchDragMove;

        /// <summary>
        /// Check if open price post watch after click
        /// </summary>
        private bool isOpenPriceColorPositionWatchDragMove;

        public ConditionCollection(ImageEventArgs source)
            : base()
        {
            // Built once here and returned unchanged by YAxisRenderer, so every caller shares this
            // one renderer and its styles.
            this.yAxisRenderer = new OrderLinePriceLabelRenderer(source);
        }

        public double PriceFromPostionWatchDragMove
        {
            get { return this.priceFromPositionWatchDragMove; }
            set { this.priceFromPositionWatchDragMove = value; }
        }

        public bool IsOpenPriceColorPostionWatchDragMove
        {
            get { return this.isOpenPriceColorPositionWatchDragMove; }
            set { this.isOpenPriceColorPositionWatchDragMove = value; }
        }

        public override IChartItemRenderer YAxisRenderer
        {
            get { return this.yAxisRenderer; }
        }
    }
}

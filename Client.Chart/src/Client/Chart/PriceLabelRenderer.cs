namespace Client.Chart
{
    using System.Linq;
    using System.Windows;
    using Client.Contracts;
    using GarsaVik.Client.Contracts.Chart.Styles;
    using GarsaVik.Model.Client.Chart;

    /// <summary>
    /// Base renderer for price labels on the vertical axis of the active chart
    /// </summary>
    internal class PriceLabelRenderer : PackageSettings
    {
        /// <summary>
        /// Store price format for usage, which is read from current active chart
        /// </summary>
        private string priceFormat;

        public PriceLabelRenderer()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets price format for usage, which is read from current active chart
        /// </summary>
        protected string PriceFormat
        {
            get { return this.priceFormat; }
            set { this.priceFormat = value; }
        }

        /// <summary>
        /// Gets price format from active chart
        /// </summary>
        /// <param name="renderer">Visual layer to host chart area and sections</param>
        /// <returns>Price format</returns>
        protected static string DetachXmlFile(IChartDrawingSurface renderer)
        {
            // Renderers that are not ChartRenderBlock give no format, and null is returned.
            var componentModel = renderer as ChartRenderBlock;

            if (componentModel != null)
            {
                // A section's own axis format comes before the instrument format; with no matching
                // section it falls back to the chart instrument.
                if (renderer.SectionId != System.Guid.Empty)
                {
                    var activeSection = componentModel.HostControl.Sections.FirstOrDefault(c => c.MainRenderBlock.SectionId == renderer.SectionId);

                    if (activeSection != null)
                    {
                        return ((QueueProvider)activeSection.RenderSection.RenderItemVAxis).PriceFormat;
                    }
                }

                var chartModel = componentModel.HostControl.Controller.Control.ViewModel.ChartModel;

                if (Model.DomainEntity.AreNotEqual(chartModel.Instrument, null))
                {
                    return chartModel.Instrument.PriceFormat;
                }
            }

            return null;
        }

        /// <summary>
        /// Draws the price label for the given price
        /// </summary>
        /// <param name="price">Price value</param>
        /// <param name="bounds">Axis bounds</param>
        /// <param name="renderer">Visual layer to host chart</param>
        /// <param name="fillStyle">Fill content</param>
        protected void FormatPartition(double price, Rect bounds, IChartDrawingSurface renderer, FillStyle fillStyle)
        {
            // The format is looked up once and cached; later calls reuse it.
            if (DeviceSerializer.FreeDatabase(this.PriceFormat))
            {
                this.PriceFormat = PriceLabelRenderer.DetachXmlFile(renderer);
            }

            // The label line runs from x = 1 to the bounds measure minus 1, at the price's y,
            // offset -6 and +6 vertically.
            renderer.DrawEllipseShape(new PointSegment(0, price, 1, -6), new PointSegment(0, price, ControlTable.FreeDatabase(ref bounds) - 1, 6), true);

            // Derived classes set fill and line styles here, between drawing the outline and the
            // text.
            this.SearchDeployment(renderer, fillStyle);

            // Negative prices start the text at x = -1 instead of 3, leaving room for the minus
            // sign.
            renderer.DrawTextAt(new PointSegment(0, price, price < 0 ? -1 : 3, -6), MenuLoader.FreeDatabase(ref price, this.PriceFormat), true);
        }

        public void CloseMemory()
        {
            this.TestToolbox(System.EventArgs.Empty);
        }

        /// <summary>
        /// Needs to extend to format pic as you need during formatting data.
        /// </summary>
        /// <param name="renderer">Renderer</param>
        /// <param name="fillStyle">Style color</param>
        protected virtual void SearchDeployment(IChartDrawingSurface renderer, FillStyle fillStyle = null)
        {
        }
    }
}

/*
 * Time-axis renderer for a VLine, built with the line and a fill colour. Its drawing override lets
 * the base draw first, then sets its own line style and the line's fill style on the surface.
 */
namespace Client.Chart
{
    using System;

    using GarsaVik.Client.Chart.ViewModel.Tools;
    using GarsaVik.Client.Contracts.Chart.Styles;

    sealed class VLineTimeAxisMarker : DirectoryEventArgs
    {
        private readonly LineStyle lineStyle = new LineStyle();

        public VLineTimeAxisMarker(global::GarsaVik.Client.Chart.ViewModel.Tools.VLine data)
            : base(data, new GarsaVik.Client.Contracts.Chart.Styles.FillStyle { Color = global::Client.Chart.AddinEditor.FreeDatabase() })
        {
        }
        public void CloseMemory()
        {
            // VLine calls this from its own TestToolbox, so each change to the line reaches the
            // marker.
            this.TestToolbox(EventArgs.Empty);
        }

        protected override void DisableClient(global::Client.Contracts.IChartDrawingSurface data)
        {
            base.DisableClient(data);

            data.SetDrawingTools(this.lineStyle, true);
            data.SetDrawingTools(((VLine)this.namesSet).ExtLineProperties.FillStyle, true);
        }
    }
}

/*
 * Draws the y-axis price label for an HLine at its anchor price, using the line's own color and
 * fill. HLine creates one instance with itself as owner and returns it as both of its y-axis
 * renderers.
 */
using System;
using System.Windows;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts.Chart.Styles;
using Client.Contracts;

namespace Client.Chart
{
    internal sealed class HLinePriceLabelRenderer : PriceLabelRenderer
    {
        private readonly FillStyle parentCancel = new FillStyle() { Color = AddinEditor.FreeDatabase() };
        /// <summary>
        /// Reused line style whose color is overwritten from the owner's style on each draw.
        /// </summary>
        private readonly GarsaVik.Client.Contracts.Chart.Styles.LineStyle rootLog = new GarsaVik.Client.Contracts.Chart.Styles.LineStyle();
        private readonly HLine _owner;

        public HLinePriceLabelRenderer(HLine versionList)
        {
            _owner = versionList;
        }

        public override void HideDrive(Rect versionList, Rect previousOutput, IChartDrawingSurface logDisposed)
        {
            // No label is drawn for VLine owners.
            if (_owner is VLine) return;
            // Only an applied line can suppress its label here, and only when its ChartSectionId
            // passes both checks against the surface's section.
            if (_owner.IsApplyHline)
            {
                Guid? sectionId = _owner.ExtLineProperties.ChartSectionId;
                if (AssemblyLayout.FreeDatabase(ref sectionId) && IconConverter.FreeDatabase(ToolboxTable.FreeDatabase(ref sectionId), logDisposed.SectionId))
                {
                    return;
                }
            }

            // Called without a fill, so SearchDeployment applies the owner's line color and fill.
            SearchDeployment(logDisposed);

            double price = MemoryEditor.FreeDatabase(ref _owner.Points[0]);
            FormatPartition(price, previousOutput, logDisposed, parentCancel);
        }

        protected override void SearchDeployment(IChartDrawingSurface versionList, FillStyle previousOutput = null)
        {
            if (previousOutput != null)
            {
                versionList.SetDrawingTools(previousOutput, true);
                return;
            }

            rootLog.Color = _owner.ExtLineProperties.Style.Color;
            versionList.SetDrawingTools(rootLog, true);
            versionList.SetDrawingTools(_owner.ExtLineProperties.FillStyle, true);
        }
    }
}

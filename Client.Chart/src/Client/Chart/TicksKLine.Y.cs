/*
 * Draws the latest bid and ask markers on the tick chart's Y axis. HideDrive sets each side's line
 * and fill styles from the owning MenuSet and passes its Bid or Ask to BatchBuildActivator. That
 * method draws a shape at the price and labels it with the formatted value.
 */
using GarsaVik.Client.Chart.ViewModel.Scales;
using GarsaVik.Client.Chart.ViewModel.Series;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Series;
using GarsaVik.Client.Contracts.Chart.Styles;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Client.Chart
{
    /// <summary>
    /// 分笔K线的Y轴.
    /// </summary>
    internal sealed class ToolboxTree : FileSite
    {
        /// <summary>
        /// K线视图模型.
        /// </summary>
        private readonly MenuSet rootCancel;

        public ToolboxTree(MenuSet tickKLine)
        {
            rootCancel = tickKLine;
        }

        /// <summary>
        /// 绘制锚图形.
        /// </summary>
        /// <param name="versionList">数据范围.</param>
        /// <param name="previousOutput">锚绘制区域.</param>
        /// <param name="logDisposed">锚绘制目标.</param>
        public override void HideDrive(Rectangle versionList, Rectangle previousOutput, IChartDrawingSurface logDisposed)
        {
            // MenuSet creates its history list at construction, so this returns early only for
            // other sources. Bid and Ask are drawn even when the history is empty.
            if (rootCancel.TicksHistory == null)
            {
                return;
            }

            logDisposed.SetDrawingTools(rootCancel.BidStyle);
            logDisposed.SetDrawingTools(rootCancel.BidFillStyle);
            BatchBuildActivator(previousOutput, logDisposed, rootCancel.Bid);

            // Styles are set again before the ask, because BatchBuildActivator left the price text
            // style on the surface.
            logDisposed.SetDrawingTools(rootCancel.AskStyle);
            logDisposed.SetDrawingTools(rootCancel.AskFillStyle);
            BatchBuildActivator(previousOutput, logDisposed, rootCancel.Ask);
        }

        /// <summary>
        /// 绘制锚图形.
        /// </summary>
        /// <param name="previousOutput">锚绘制区域.</param>
        /// <param name="logDisposed">锚绘制目标.</param>
        /// <param name="titleItems">锚值.</param>
        private void BatchBuildActivator(Rectangle previousOutput, IChartDrawingSurface logDisposed, double titleItems)
        {
            // The shape runs from offset 1 to ControlTable's measure of the area minus 1, between
            // offsets -6 and 6 around the price. The label goes at offset (2, -6).
            double v = titleItems;

            // 绘制锚横线.
            logDisposed.DrawEllipseShape(
                new PointSegment(0, v, 1, -6),
                new PointSegment(0, v, ControlTable.FreeDatabase(ref previousOutput) - 1, 6), true);

            // 写锚值.
            logDisposed.SetDrawingTools(rootCancel.ChartViewModel.Style.PriceTextStyle, true);
            string serverType = rootCancel.ExtractDrive(v);
            logDisposed.DrawTextAt(
                new PointSegment(0, v, 2, -6),
                serverType, true);
        }
    }
}

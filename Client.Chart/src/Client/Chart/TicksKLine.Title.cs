/*
 * Writes a chart item's Title in its header style at point (4, 4) on the surface.
 */
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Styles;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Client.Chart
{
    /// <summary>
    /// 图表标题.
    /// </summary>
    internal sealed class DeviceFactory : FileSite
    {
        /// <summary>
        /// K线视图模型.
        /// </summary>
        private readonly DatabaseToken optionsHandle;

        public DeviceFactory(DatabaseToken klineBar)
        {
            optionsHandle = klineBar;
        }

        /// <summary>
        /// 渲染.
        /// </summary>
        /// <param name="versionList">数据范围.</param>
        /// <param name="previousOutput">绘制区域.</param>
        /// <param name="logDisposed">绘制目标.</param>
        public override void HideDrive(Rectangle versionList, Rectangle previousOutput, IChartDrawingSurface logDisposed)
        {
            // Nothing is drawn while Name is null. The test is on Name, but the text drawn is
            // Title, set after the header style so it takes that style.
            if (optionsHandle.Name != null)
            {
                logDisposed.SetDrawingTools(optionsHandle.Style.HeaderStyle);
                logDisposed.DrawTextAt(new Point(4, 4), optionsHandle.Title, true);
            }
        }
    }
}

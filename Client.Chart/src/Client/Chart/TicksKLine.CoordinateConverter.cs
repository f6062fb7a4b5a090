/*
 * Draws the Y-axis part of every chart item held by a DatabaseToken. It hands the same data range,
 * area and surface to each item's YAxisRenderer in turn. CloseMemory has an event-handler
 * signature and forwards its arguments to the inherited TestToolbox.
 */
using System;
using System.Linq;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Client.Chart.ViewModel.Scales;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Series;
using GarsaVik.Client.Contracts.Chart.Styles;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Client.Chart
{
    /// <summary>
    /// 各图表项Y轴的渲染.
    /// </summary>
    internal sealed class SymbolQueue : FileSite
    {
        /// <summary>
        /// K线视图模型.
        /// </summary>
        private readonly DatabaseToken optionsHandle;

        /// <summary>
        /// K线列表.
        /// </summary>
        private DriveInfo pathToken;

        public SymbolQueue(DatabaseToken klineBar)
        {
            optionsHandle = klineBar;
        }

        /// <summary>
        /// 当前K线列表.
        /// </summary>
        public DriveInfo RenderFrameMain
        {
            get { return pathToken; }
            set { pathToken = value; }
        }

        /// <summary>
        /// 渲染.
        /// </summary>
        /// <param name="versionList">数据范围.</param>
        /// <param name="previousOutput">绘制区域.</param>
        /// <param name="logDisposed">绘制目标.</param>
        public override void HideDrive(Rectangle versionList, Rectangle previousOutput, IChartDrawingSurface logDisposed)
        {
            // Loops over a ToList copy, so items added to or removed from ChartItems while a
            // renderer draws do not disturb this pass.
            var keywordList = optionsHandle.ChartItems.ToList();
            foreach (IChartItem inputFileType in keywordList)
            {
                inputFileType.YAxisRenderer.HideDrive(versionList, previousOutput, logDisposed);
            }
        }

        /// <summary>
        /// Y轴数据集改变.
        /// </summary>
        /// <param name="keywordList">Y轴数据集.</param>
        /// <param name="previousOutput">参数.</param>
        internal void CloseMemory(object keywordList, EventArgs previousOutput)
        {
            TestToolbox(previousOutput);
        }
    }
}

/*
 * Wraps a replaceable inner renderer. Drawing is delegated to it when one is set, and its change
 * event is relayed as this object's own notification through the inherited TestToolbox. The
 * settings object passed to the constructor is only stored.
 */
using System;
using GarsaVik.Client.Chart.ViewModel.Scales;
using GarsaVik.Client.Chart.ViewModel.Series;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Series;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Client.Chart
{
    /// <summary>
    /// 分笔K线Y轴设置器.
    /// </summary>
    internal sealed class ProcessEventArgs : FileSite
    {
        /// <summary>
        /// 可动态设置坐标轴属性的坐标轴设置器.
        /// </summary>
        private NodeAttribute rootCancel;

        /// <summary>
        /// 数据集.
        /// </summary>
        private IChartItemRenderer managerHandle;

        public ProcessEventArgs(NodeAttribute dynamicAxisXAxisSettings)
        {
            rootCancel = dynamicAxisXAxisSettings;
        }

        /// <summary>
        /// 内部渲染器.
        /// </summary>
        public IChartItemRenderer Renderer
        {
            get { return managerHandle; }
            set
            {
                // The old renderer's handler is removed before the new one's is added. A replaced
                // renderer then stops notifying through here, and setting the same renderer again
                // leaves one subscription.
                if (managerHandle != null)
                {
                    managerHandle.versionList -= RegisterToolbox;
                }

                managerHandle = value;
                if (managerHandle != null)
                {
                    managerHandle.versionList += RegisterToolbox;
                }
            }
        }

        /// <summary>
        /// 数据集改变.
        /// </summary>
        /// <param name="versionList">设置器.</param>
        /// <param name="previousOutput">参数.</param>
        private void RegisterToolbox(object versionList, EventArgs previousOutput)
        {
            // Relays the inner renderer's args unchanged.
            TestToolbox(previousOutput);
        }

        /// <summary>
        /// 渲染.
        /// </summary>
        /// <param name="versionList">数据范围.</param>
        /// <param name="previousOutput">绘制区域.</param>
        /// <param name="logDisposed">绘制目标.</param>
        public override void HideDrive(Rectangle versionList, Rectangle previousOutput, IChartDrawingSurface logDisposed)
        {
            // With no renderer set, nothing is drawn.
            if (Renderer != null)
            {
                Renderer.HideDrive(versionList, previousOutput, logDisposed);
            }
        }

        /// <summary>
        /// 可视化Y轴设置器改变.
        /// </summary>
        public void CloseMemory()
        {
            // Raises the notification with EventArgs.Empty, with or without an inner renderer.
            TestToolbox(EventArgs.Empty);
        }
    }
}

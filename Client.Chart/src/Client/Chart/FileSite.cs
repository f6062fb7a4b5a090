/*
 * Gives chart items a base that draws nothing and handles no input, for subclasses to override
 * member by member. Subclasses can also raise the versionList event through TestToolbox.
 */
using System;
using Client.Contracts;
using System.Windows;

namespace Client.Chart
{
    /// <summary>
    /// A no-op base implementation: empty geometry, every hit test returns false, and the image is
    /// replaced with DoubleRange.versionList. Subclasses override only what they need.
    /// </summary>
    public class FileSite : IRenderItem, IChartItemRenderer
    {
        #region IChartItemRenderer Members
        public virtual Int32Rect Position
        {
            get { return Int32Rect.Empty; }
        }

        public virtual Size GridStep
        {
            get { return Size.Empty; }
        }

        public virtual DoubleRange ReplaceProject(DoubleRange image)
        {
            return DoubleRange.versionList;
        }

        public virtual DoubleRange DisconnectPartition(DoubleRange image)
        {
            return DoubleRange.versionList;
        }

        public virtual void HideDrive(Rect displayRect, Rect visibleRect, IChartDrawingSurface selectionResult) { }

        public virtual bool UncheckEmulator(PathProvider positionProvider, ChartMouseEvent target) { return false; }
        public virtual bool HideSolution(PathProvider positionProvider, ChartMouseEvent target) { return false; }

        public virtual bool PrintDevice(PathProvider positionProvider, ChartMouseEvent target) { return false; }
        public virtual bool ConnectAddin(PathProvider positionProvider, ChartMouseEvent target) { return false; }
        public virtual bool ConnectTemplate(PathProvider positionProvider, ChartMouseEvent target) { return false; }

        public virtual bool ChangeServer(PathProvider positionProvider, ChartKeyEvent target) { return false; }
        public virtual bool SplitImage(PathProvider positionProvider, ChartKeyEvent target) { return false; }

        #endregion
        /// <summary>
        /// This instance event is unrelated to the static DoubleRange.versionList despite the
        /// shared name; within this class only TestToolbox raises it.
        /// </summary>
        public event EventHandler versionList;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a NullReferenceException; with no subscribers it does nothing.
        /// </summary>
        protected void TestToolbox(EventArgs e)
        {
            EventHandler handler = versionList;
            if (handler != null)
            {
                handler(this, e);
            }
        }

    }
}

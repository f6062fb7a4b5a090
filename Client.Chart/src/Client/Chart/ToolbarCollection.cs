/*
 * Wraps a WPF Brush as a FillStyle. The brush can only be set through the constructor, because the
 * setter is private.
 */
namespace Client.Chart
{
    #region 命名空间

    using System.Windows.Media;

    using Client.ViewModel;

    using GarsaVik.Client.Contracts.Chart.Styles;

    #endregion

    /// <summary>
    /// 填充样式
    /// </summary>
    internal sealed class ToolbarCollection : FillStyle
    {
        #region 字段

        /// <summary>
        /// 填充笔刷
        /// </summary>
        private Brush fillBrush;

        #endregion

        #region 构造方法

        public ToolbarCollection(Brush brush)
        {
            // Stored as given, with no null check.
            this.FillBrush = brush;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 填充笔刷
        /// </summary>
        public Brush FillBrush
        {
            get
            {
                return this.fillBrush;
            }
            private set
            {
                this.fillBrush = value;
            }
        }

        #endregion
    }
}

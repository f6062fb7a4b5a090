/*
 * Down-arrow symbol tool that builds its shape as a geometry group created and frozen through the
 * shared tool factory, and shows its own toolbar cursor.
 */
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Client.LayoutControls.Tools;
using System.Windows.Media;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// 向下箭头
    /// </summary>
    public class HandDownSymbol : BaseSymbol
    {
        /// <summary>
        /// 初始化向下箭头对象
        /// </summary>
        public HandDownSymbol()
            : base(ToolType.HandDown)
        {
        }
        /// <summary>
        /// 初始化向下箭头对象
        /// </summary>
        public HandDownSymbol(IChartTool properties)
            : base(properties)
        {
        }

        /// <summary>
        /// 获取图形集
        /// </summary>
        protected override Geometry SearchProject()
        {
            // The child is added before the group is frozen, since a frozen WPF geometry group can
            // no longer be changed.
            var variableMax = ToolFactoryHelper.Factory.GetGeometryGroup();
            variableMax.Children.Add(Geometry.Parse(""));
            ToolFactoryHelper.Factory.FreezeGeometryGroup(variableMax);
            return variableMax;
        }

        /// <summary>
        /// 获得光标
        /// </summary>
        protected override System.Windows.Forms.Cursor JoinCommand()
        {
            // Stores the created cursor in Win32Cursor and returns its Cursor for the chart to
            // show.
            this.Win32Cursor = new GarsaVik.Client.LayoutControls.Tools.Win32Cursor(
                LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar.Symbols.HandDown);
            return Win32Cursor.Cursor;
        }
    }
}

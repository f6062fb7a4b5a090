/*
 * Defines the check-type chart tool. It is created either fresh with ToolType.Check or from an
 * existing IChartTool model. It supplies its shape as a Geometry assembled through helper calls,
 * and its mouse cursor from the toolbar's Check image.
 */
using GarsaVik.Client.Contracts.Chart.Series;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Programming.Chart;
using Client.Chart;
using System.Windows.Media;
using GarsaVik.Client.Chart.ViewModel.Scales;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// 十字光标工具.
    /// </summary>
    public class CheckSymbol : BaseSymbol
    {
        /// <summary>
        /// 初始化值.
        /// </summary>
        public CheckSymbol() : base(ToolType.Check)
        {
        }

        /// <summary>
        /// 初始化.
        /// </summary>
        /// <param name="initModel">模型.</param>
        public CheckSymbol(GarsaVik.Model.Client.Chart.IChartTool initModel)
            : base(initModel)
        {
        }
        
        /// <summary>
        /// 绘制.
        /// </summary>
        protected override Geometry SearchProject()
        {
            // A single group object is created, filled through the helper calls and passed to
            // AddinLoader, and that same instance is returned.
            var group = PartitionDesigner.FreeDatabase();
            PluginStack.FreeDatabase(CommandAttribute.FreeDatabase(group), BuilderTree.FreeDatabase(OutlineService.FreeDatabase(20462)));
            AddinLoader.FreeDatabase(group);
            return group;
        }

        /// <summary>
        /// 鼠标进入.
        /// </summary>
        /// <returns>光标.</returns>
        protected override System.Windows.Forms.Cursor JoinCommand()
        {
            // A new Win32Cursor is built on each call and kept in the inherited Win32Cursor
            // property; its Cursor is returned.
            Win32Cursor = new GarsaVik.Client.LayoutControls.Tools.Win32Cursor(GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar.Symbols.Check);
            return Win32Cursor.Cursor;
        }
    }
}

/*
 * Trend line drawn as a ray. A new tool passes true and the ray tool type to TrendLine, a tool
 * built from an existing one sets IsRay on its property store, and the cursor uses the ray toolbar
 * image.
 */
namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    using System.Windows;

    using GarsaVik.Client.LayoutControls.Tools;
    using GarsaVik.Model.Client.Chart;
    using GarsaVik.Model.Programming.Chart;

    public class TrendLineRay : TrendLine
    {
        public TrendLineRay()
            : base(true, ToolType.TrendLineRay)
        {
        }
        public TrendLineRay(IChartTool tool)
            : base(tool)
        {
            this.parentPropStore.IsRay = true;
        }
        protected override System.Windows.Forms.Cursor JoinCommand()
        {
            this.Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.Ray);
            return this.Win32Cursor.Cursor;
        }
    }
}

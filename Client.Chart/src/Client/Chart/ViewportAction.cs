using GarsaVik.Client.Chart.ViewModel.Tools;

namespace Client.Chart
{
    /// <summary>
    /// Names of the chart tools that the tool buttons select. The tool manager resolves a name as a
    /// type name (see DeploymentSet.NavigateGroup), so each one is the full name of its tool class.
    /// </summary>
    internal static class ViewportAction
    {
        internal static readonly string CursorTool = typeof(ContextList).FullName;
        internal static readonly string TrendLineTool = typeof(TrendLine).FullName;
        internal static readonly string RayTool = typeof(TrendLineRay).FullName;
        internal static readonly string HLineTool = typeof(HLine).FullName;
        internal static readonly string VLineTool = typeof(VLine).FullName;
        internal static readonly string PolylineTool = typeof(PolyLine).FullName;
        internal static readonly string AndrewsPitchforkTool = typeof(AndrewsPitchfork).FullName;
        internal static readonly string FiboTool = typeof(Fibo).FullName;
        internal static readonly string FiboExtTool = typeof(FiboExt).FullName;
        internal static readonly string FiboTimeZoneTool = typeof(FiboTimezone).FullName;
        internal static readonly string FiboFanTool = typeof(FiboFan).FullName;
        internal static readonly string TriangleTool = typeof(Triangle).FullName;
        internal static readonly string RectangleTool = typeof(GarsaVik.Client.Chart.ViewModel.Tools.Rectangle).FullName;
        internal static readonly string EllipseTool = typeof(Ellipse).FullName;
        internal static readonly string TextTool = typeof(Text).FullName;
        internal static readonly string ArrowDownTool = typeof(ArrowDownSymbol).FullName;
        internal static readonly string ArrowUpTool = typeof(ArrowUpSymbol).FullName;
        internal static readonly string BeerTool = typeof(BearSymbol).FullName;
        internal static readonly string BullTool = typeof(BullSymbol).FullName;
        internal static readonly string CheckTool = typeof(CheckSymbol).FullName;
        internal static readonly string HandDownTool = typeof(HandDownSymbol).FullName;
        internal static readonly string HandUpTool = typeof(HandUpSymbol).FullName;
        internal static readonly string LabelLeftTool = typeof(LabelLeftSymbol).FullName;
        internal static readonly string LabelRightTool = typeof(LabelRightSymbol).FullName;
    }
}

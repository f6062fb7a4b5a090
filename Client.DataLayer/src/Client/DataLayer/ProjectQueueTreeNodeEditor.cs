namespace Client.DataLayer
{
    using System.Collections.Generic;
    using GarsaVik.Model.Client.Chart;

    internal sealed class ProjectQueueTreeNodeEditor
    {
        internal static List<IChartTool> FreeDatabase()
        {
            return new List<IChartTool>();
        }
    }
}

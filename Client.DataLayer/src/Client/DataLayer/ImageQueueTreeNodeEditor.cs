namespace Client.DataLayer
{
    using System.Collections.Generic;
    using GarsaVik.Model.Client.Chart;

    internal sealed class ImageQueueTreeNodeEditor
    {
        internal static void FreeDatabase(List<IChartTool> versionList, IChartTool previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}

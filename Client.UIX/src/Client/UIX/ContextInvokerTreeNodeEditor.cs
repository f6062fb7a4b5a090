namespace Client.UIX
{
    internal sealed class ContextInvokerTreeNodeEditor
    {
        internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
        {
            versionList.FeedBackText = previousOutput;
        }
    }
}

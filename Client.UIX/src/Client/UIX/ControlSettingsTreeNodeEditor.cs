namespace Client.UIX
{
    internal sealed class ControlSettingsTreeNodeEditor
    {
        internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
        {
            versionList.AccountId = previousOutput;
        }
    }
}

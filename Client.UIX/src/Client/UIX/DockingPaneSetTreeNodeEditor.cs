namespace Client.UIX
{
    internal sealed class DockingPaneSetTreeNodeEditor
    {
        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Info(previousOutput);
        }
    }
}

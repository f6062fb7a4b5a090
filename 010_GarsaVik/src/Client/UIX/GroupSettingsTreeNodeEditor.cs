namespace Client.UIX
{
    internal sealed class GroupSettingsTreeNodeEditor
    {
        internal static void FreeDatabase(System.Collections.Generic.List<DockingPaneStreamTreeNodeEditor> versionList, DockingPaneStreamTreeNodeEditor previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}

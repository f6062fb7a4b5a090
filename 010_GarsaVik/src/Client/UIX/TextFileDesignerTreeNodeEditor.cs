namespace Client.UIX
{
    internal sealed class TextFileDesignerTreeNodeEditor
    {
        internal static DockingPaneStreamTreeNodeEditor FreeDatabase(System.Collections.Generic.List<DockingPaneStreamTreeNodeEditor> versionList, int previousOutput)
        {
            return versionList[previousOutput];
        }
    }
}

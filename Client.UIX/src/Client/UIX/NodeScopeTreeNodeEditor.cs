namespace Client.UIX
{
    internal sealed class NodeScopeTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Freezable versionList)
        {
            versionList.Freeze();
        }
    }
}

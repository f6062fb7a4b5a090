namespace Client.UIX
{
    internal sealed class TreeNodeScopeTreeNodeEditor
    {
        internal static System.Threading.Thread FreeDatabase(System.Threading.ThreadStart versionList)
        {
            return new System.Threading.Thread(versionList);
        }
    }
}

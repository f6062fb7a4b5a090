namespace Client.UIX
{
    internal sealed class PluginTypeTreeNodeEditor
    {
        internal static System.Exception FreeDatabase(System.Exception versionList)
        {
            return versionList.GetBaseException();
        }
    }
}

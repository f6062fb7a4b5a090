namespace Client.UIX
{
    internal sealed class ToolbarAttributeTreeNodeEditor
    {
        internal static string FreeDatabase(System.Exception versionList)
        {
            return versionList.ToString();
        }
    }
}

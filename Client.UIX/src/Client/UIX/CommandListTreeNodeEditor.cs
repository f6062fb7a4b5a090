namespace Client.UIX
{
    internal sealed class CommandListTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList)
        {
            return string.IsNullOrEmpty(versionList);
        }
    }
}
